/*
 * Two sliders, left and right, are dragged by the player; on release, each writes its slider
 * value, raised to at least 0.1, to the player character as the result for its side, then snaps
 * back to zero. A particle follows each drag: on press, one of three pooled particles starts at
 * the knob's x, then moves toward the farthest x reached at 32 units per second, and once
 * released, finished and back on target, it returns to x 0 and is stopped. SetControlEnable brings
 * the panel in, but the sliders are switched on only by ShowTransitionCompleted when that
 * transition ends; disabling turns them off at once. ShowControlUI also switches a SwimUITurn
 * object for the turn states, and IsControlReadyPushState reports whether both sliders are at
 * least half full.
 */
using UnityEngine;

public class SwimUIControl : MonoBehaviour {
    //---------------------------------------------------------------------------
    // Keys
    //---------------------------------------------------------------------------
    public GameObject ReadyParticle;
    protected bool _controlEnabled;
    protected UIPanel _uiControlPanel;
    protected SwimControlItem[] _uiSwimControlItem;
    protected SwimUITurn _swimUITurnObj;

    //---------------------------------------------------------------------------
    protected bool _isDebugPushKeyL = false;
    protected bool _isDebugPushKeyR = false;

    //---------------------------------------------------------------------------
    void Start() {
        // The panel must be found before the transition-end delegate can be registered on it.
        _uiControlPanel = CommonMisc.GetComponent<UIPanel>("UIControlPanel");
        // 表示トランジション終了通知イベントを作成.
        CommonMisc.AddTransitionEndDelegate(_uiControlPanel, UIPanelManager.SHOW_MODE.BringInForward, ShowTransitionCompleted);

        // Order must follow the enum, left at index 0 and right at index 1, because callers index
        // the array with the enum cast to int.
        _uiSwimControlItem = new SwimControlItem[2]{
            new SwimControlItem(this, ETouchControlPos.LControl, "LSlider"),
            new SwimControlItem(this, ETouchControlPos.RControl, "RSlider"),
        };

        // Toggled only from ShowControlUI, for the Reset and ShowTurnClick states.
        _swimUITurnObj = CommonMisc.GetComponent<SwimUITurn>("SwimUITurn");
    }

    public bool IsControlEnabled {
        get { return _controlEnabled; }
    }

    void OnDestroy() {
        _uiControlPanel = null;
        for (int i = 0; i < 2; ++i) {
            _uiSwimControlItem[i].Destroy();
            _uiSwimControlItem[i] = null;
        }
        _uiSwimControlItem = null;
        _swimUITurnObj = null;
    }

    void Update() {
        //------------------------------------------------------------
        // タッチ(スライダー)で動かしてる時のみ有効.
        //------------------------------------------------------------
        for (int i = 0; i < 2; ++i) {
            // Particle movement in the items is scaled by this frame time.
            _uiSwimControlItem[i].UpdateControlItem(Time.deltaTime);
        }
    }

    /// <summary>
    /// Swimの操作に使用するUIコントロール.
    /// </summary>
    protected class SwimControlItem {
        public UISlider Slider;     // スライダー(見た目用)
        /// <summary>
        /// The knob's localPosition.x is the point that the particle trail follows.
        /// </summary>
        public GameObject SliderKnob;
        public ControlParticle ControlParticle;
        /// <summary>
        /// -1 means no touch has claimed this slider.
        /// </summary>
        public int TouchID = -1;

        protected SwimUIControl _owner;
        protected ETouchControlPos _controlPosType;

        /// <summary>
        /// 作成.
        /// </summary>
        /// <param name='owner'>所有者.</param>
        /// <param name='controlPosType'>コントロール種類.</param>
        /// <param name='sliderName'>操作するUIの名前.</param>
        public SwimControlItem(SwimUIControl owner, ETouchControlPos controlPosType, string sliderName) {
            _owner = owner;
            _controlPosType = controlPosType;
            Slider = CommonMisc.GetComponent<UISlider>(sliderName);
            Slider.Start();
            if (controlPosType == ETouchControlPos.LControl)
                Slider.SetInputDelegate(owner.LInputDelegate);
            else
                Slider.SetInputDelegate(owner.RInputDelegate);
            
            // The knob is found as a child named after the slider, for example "LSlider - Knob".
            string childName = sliderName + " - Knob";
            SliderKnob = CommonMisc.GetGameObject(Slider.gameObject, childName);

            ControlParticle = new ControlParticle();
            ControlParticle.Initialize(sliderName);
        }

        /// <summary>
        /// 破棄.
        /// </summary>
        public void Destroy() {
            _owner = null;
            Slider = null;
            SliderKnob = null;
            ControlParticle.Destroy();
            ControlParticle = null;
        }

        /// <summary>
        /// アップデート.
        /// </summary>
        /// <param name='deltaTime'>フレーム間隔秒数.</param>
        public void UpdateControlItem(float deltaTime) {
            ControlParticle.UpdateParticle(deltaTime);
        }

        /// <summary>
        /// リセットする.
        /// </summary>
        public void Reset() {
            // Frees the touch, empties the slider, puts the knob back at zero and stops all
            // particles.
            TouchID = -1;
            Slider.Value = 0.0f;
            SliderKnob.transform.localPosition = Vector3.zero;
            ControlParticle.Reset();
        }

        /// <summary>
        /// コントロールの有効化切り替え.
        /// </summary>
        /// <param name='enable'>有効化フラグ.</param>
        public void ControlEnable(bool enable) {
            // Switches whether the slider itself reacts to input; the owner's enabled flag is
            // checked separately.
            Slider.controlIsEnabled = enable;
        }

        /// <summary>
        /// スライダーが最大値かどうか.
        /// </summary>
        /// <returns><c>true</c>, if is slider max was issed, <c>false</c> otherwise.</returns>
        public bool IsSliderMax() {
            // True once the value reaches 1.0 or more.
            if (Slider.Value >= 1.0f) return true;
            return false;
        }

        /// <summary>
        /// 入力通知コールバック.
        /// </summary>
        /// <param name='ptr'>通知オブジェクト.</param>
        public void InputDelegate(ref POINTER_INFO ptr) {
            // Unlike a press, DRAG only moves, so a drag that never began with a PRESS or TAP on
            // this slider cannot claim it.
            switch(ptr.evt) {
            case POINTER_INFO.INPUT_EVENT.PRESS: InputTouchDown(ref ptr);	break;
            case POINTER_INFO.INPUT_EVENT.TAP: InputTouchDown(ref ptr); InputTouchUp(ref ptr); break;
            case POINTER_INFO.INPUT_EVENT.DRAG: InputTouchMove(ref ptr); break;
            case POINTER_INFO.INPUT_EVENT.RELEASE: 
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF: InputTouchUp(ref ptr); break;
            }
        }
        protected void InputTouchDown(ref POINTER_INFO ptr) {
            if (TouchID == -1) {
                TouchID = ptr.id;
                // The trail starts from wherever the knob is at press time.
                ControlParticle.BeginPosition(SliderKnob.transform.localPosition);
            }
        }
        protected void InputTouchMove(ref POINTER_INFO ptr) {
            if (TouchID == ptr.id) {
                // Only the touch that claimed the slider moves the trail.
                ControlParticle.MovePosition(SliderKnob.transform.localPosition);
            }
        }
        protected void InputTouchUp(ref POINTER_INFO ptr) {
            if (TouchID == ptr.id) {
                // The result is sent before Value is reset; in the other order it would always be
                // 0 and then be raised to the 0.1 floor.
                ControlParticle.EndPosition(SliderKnob.transform.localPosition);
                _owner.SendUISpeedControlResult(_controlPosType, Slider.Value);
                Slider.Value = 0.0f;
                SliderKnob.transform.localPosition = Vector3.zero;
                TouchID = -1;
            }
        }
    }

    /// <summary>
    /// パーティクルを操作するクラス.
    /// </summary>
    protected class ControlParticle {
        /// <summary>
        /// Three trail particles are used in turn, so a released trail can keep fading while the
        /// next press starts another.
        /// </summary>
        public const int MaxParticle = 3;

        public GameObject[] ParticleObjs;
        public ParticleSystem[] SwimParticles;
        /// <summary>
        /// Set false by EndPosition once the touch is released; UpdateParticle then recycles the
        /// slot after it reaches its target and its system has finished, and sets it back to true.
        /// </summary>
        public bool[] IsParticleMoves;
        /// <summary>
        /// Target x for each particle; it only grows during a drag and drops back to 0 when the
        /// slot is recycled.
        /// </summary>
        public float[] ParticleTargets;
        public int CurrentIndex;

        public void Initialize(string findRootName) {
            ParticleObjs = new GameObject[MaxParticle];
            SwimParticles = new ParticleSystem[MaxParticle];
            ParticleTargets = new float[MaxParticle];
            // All start true, so idle particles are never picked up for recycling.
            IsParticleMoves = new bool[MaxParticle]{ true, true, true };
            CurrentIndex = 0;

            GameObject ctrl = GameObject.Find(findRootName);
            for (int i = 0; i < MaxParticle; ++i) {
                string childName = (i+1).ToString();
                ParticleObjs[i] = CommonMisc.GetGameObject(ctrl.gameObject , childName);
                SwimParticles[i] = ObjectTools.findChild(ParticleObjs[i], "sw_con_point_01").GetComponent<ParticleSystem>();
            }
        }
        public void Destroy() {
            for (int i = 0; i < MaxParticle; ++i) {
                SwimParticles[i] = null;
                ParticleObjs[i] = null;
            }
            ParticleObjs = null;
            SwimParticles = null;
            ParticleTargets = null;
            IsParticleMoves = null;
        }
        public void UpdateParticle(float deltaTime) {
            for (int i = 0; i < MaxParticle; ++i) {
                Transform trans = ParticleObjs[i].transform;
                // Moves toward the target at most 32 units per second; at deltaTime 0.02 the step
                // is 0.64, so from x 9.8 toward target 10 the difference of 0.2 is smaller and the
                // particle lands exactly on the target, which makes the equality test pass on the
                // next frame.
                if (trans.localPosition.x != ParticleTargets[i]) {
                    float diff = ParticleTargets[i] - trans.localPosition.x;
                    float distance = 32.0f * deltaTime;
                    float move = (Mathf.Abs(diff) > distance) ? distance : diff;
                    SetPosition(i, trans.localPosition.x + move);
                } else {
                    // A particle that is on target, released and no longer alive goes back to x 0,
                    // is cleared and stopped, and is marked true so it is handled only once.
                    if (!IsParticleMoves[i] && !SwimParticles[i].IsAlive()) {
                        ParticleTargets[i] = 0.0f;
                        IsParticleMoves[i] = true;
                        SetPosition(i, 0.0f);
                        SwimParticles[i].Clear(true);
                        SwimParticles[i].Stop();
                    }
                }
            }
        }
        /// <summary>
        /// Returns every slot to x 0 with a zero target and stops it, so nothing is left waiting to
        /// be recycled.
        /// </summary>
        public void Reset() {
            for (int i = 0; i < MaxParticle; ++i) {
                ParticleTargets[i] = 0.0f;
                IsParticleMoves[i] = true;
                SetPosition(i, 0.0f);
                SwimParticles[i].Clear(true);
                SwimParticles[i].Stop();
            }
            CurrentIndex = 0;
        }

        public void BeginPosition(Vector3 localPosition) {
            // Same wrap as the button pool: from index 0 the order is 1, 2, 0, and so on.
            if (CurrentIndex+1 >= MaxParticle)
                CurrentIndex = 0;
            else
                CurrentIndex++;

            SwimParticles[CurrentIndex].Clear(true);
            SwimParticles[CurrentIndex].Play();

            // Position and target are both set so the particle does not slide over from its old
            // spot, and marking it true cancels any recycling still pending for a reused slot.
            SetPosition(CurrentIndex, localPosition.x);
            ParticleTargets[CurrentIndex] = localPosition.x;
            IsParticleMoves[CurrentIndex] = true;
        }
        public void MovePosition(Vector3 localPosition) {
            // The target only grows: after the knob reaches 40, moving it back to 30 is ignored,
            // so the trail stays at the farthest point reached.
            if (localPosition.x <= ParticleTargets[CurrentIndex]) return;
            ParticleTargets[CurrentIndex] = localPosition.x;
        }
        public void EndPosition(Vector3 localPosition) {
            // The final knob position is applied before the slot is marked released.
            MovePosition(localPosition);
            IsParticleMoves[CurrentIndex] = false;
        }

        /// <summary>
        /// Only x is changed; y and z keep their values.
        /// </summary>
        protected void SetPosition(int index, float xPos) {
            Transform trans = ParticleObjs[index].transform;
            Vector3 pos = trans.localPosition;
            pos.x = xPos;
            trans.localPosition = pos;
        }
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// UIに対して入力通知が来る関数群.
    /// </summary>
    //---------------------------------------------------------------------------
    public void LInputDelegate(ref POINTER_INFO ptr) { InputDelegate(ref ptr, ETouchControlPos.LControl); }
    public void RInputDelegate(ref POINTER_INFO ptr) { InputDelegate(ref ptr, ETouchControlPos.RControl); }
    /// <summary>
    /// While disabled, every event is dropped. RELEASE_OFF goes to both sliders so the one holding
    /// the touch id can end it.
    /// </summary>
    protected void InputDelegate(ref POINTER_INFO ptr, ETouchControlPos controlPosType) {
        if (!_controlEnabled) return;
        switch (ptr.evt) {
        case POINTER_INFO.INPUT_EVENT.PRESS:
        case POINTER_INFO.INPUT_EVENT.RELEASE:
        case POINTER_INFO.INPUT_EVENT.TAP:
        case POINTER_INFO.INPUT_EVENT.DRAG:
            _uiSwimControlItem[(int)controlPosType].InputDelegate(ref ptr);
            break;
        case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
            for (int i = 0; i < 2; ++i) {
                _uiSwimControlItem[i].InputDelegate(ref ptr);
            }
            break;
        }
    }

    //---------------------------------------------------------------------------
    protected void ResetControl() {
        // Clears the character's stored result along with both sliders and their trails.
        CharManager.GetInstance().PlayerUserAsset.CharControl.ClearUISpeedControlResult();

        for (int i = 0; i < 2; ++i) {
            _uiSwimControlItem[i].Reset();
        }

        _isDebugPushKeyL = false;
        _isDebugPushKeyR = false;
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// 状態が切り替わったことをキャラクターと自身のUI側に伝える関数.
    /// </summary>
    /// <param name='type'>ETouchControlState.リセットやON/OFF等.</param>
    //---------------------------------------------------------------------------
    public void ShowControlUI(int type) {
        // Resetting happens inside SetControlEnable here. Reset and ShowTurnClick both disable the
        // sliders and differ only in turning the turn object off or on; EnableFalse leaves the
        // turn object as it is.
        switch((ETouchControlState)type) {
            case ETouchControlState.Reset:
                SetControlEnable(false);
                _swimUITurnObj.SetControlEnable(false);
                break;
            case ETouchControlState.EnableTrue:
                SetControlEnable(true);
                break;
            case ETouchControlState.EnableFalse:
                SetControlEnable(false);
                break;
            case ETouchControlState.ShowTurnClick:
                SetControlEnable(false);
                _swimUITurnObj.SetControlEnable(true);
                break;
        }
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// ボタンを押している間かどうか? (挙動チェック用)
    /// </summary>
    /// <returns><c>true</c>, if control push state was ised, <c>false</c> otherwise.</returns>
    //---------------------------------------------------------------------------
    public bool IsControlReadyPushState() {
        if (!IsControlEnabled) return false;
        // True only when both sliders are at 0.5 or more, because a value equal to the threshold
        // passes.
        return IsValidTouchDrag(ETouchControlPos.Max, 0.5f);
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// 操作結果を送信する.
    /// </summary>
    /// <param name='controlType'>コントロール種類.</param>
    /// <param name='validValue'>スライダーの最大値 0.0-1.0.</param>
    //---------------------------------------------------------------------------
    public void SendUISpeedControlResult(ETouchControlPos controlType, float validValue) {
        // Raised to a floor of 0.1: a release at 0.03, or a tap at 0, still sends 0.1, so every
        // release of a claimed touch sends a non-zero result.
        if (validValue < 0.1f) validValue = 0.1f;
        CharControl charControl = CharManager.GetInstance().PlayerUserAsset.CharControl;
        charControl.WriteUISpeedControlResult(controlType, validValue);
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// 入力操作可能状態のセット.
    /// </summary>
    /// <param name='enable'>入力操作を許可するかどうか.</param>
    //---------------------------------------------------------------------------
    protected void SetControlEnable(bool enable) {
        // Runs before the early return, so even a call that leaves the state unchanged clears the
        // result and snaps both sliders back.
        ResetControl();

        if (IsControlEnabled == enable) return;

        _controlEnabled = enable;
        CharManager.GetInstance().PlayerUserAsset.CharControl.ClearUISpeedControlResult();

        // Enabling does not switch the sliders on; ShowTransitionCompleted does that once the
        // panel has finished coming in. Disabling switches them off before the dismiss transition
        // starts.
        if(enable) {
            CommonMisc.TransitionStart(_uiControlPanel, UIPanelManager.SHOW_MODE.BringInForward);
        } else {
            for (int i = 0; i < 2; ++i) {
                _uiSwimControlItem[i].ControlEnable(false);
            }
            CommonMisc.TransitionStart(_uiControlPanel, UIPanelManager.SHOW_MODE.DismissBack);
        }
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// UIの表示トランジションが完了したら操作有効化を行う.
    /// </summary>
    /// <param name='transition'>Transition (操作有効化はトランジション完了後に行うためのワークアラウンド的な関数).</param>
    //---------------------------------------------------------------------------
    protected void ShowTransitionCompleted(EZTransition transition) {
        // Acts only at the end of this panel's transition, and only if control is still enabled,
        // so sliders disabled during the transition stay off; ResetControl runs inside the loop
        // and resets both items each time.
        if (transition.MainSubject.name == "UIControlPanel" && !transition.IsRunning() && IsControlEnabled) {
            for (int i = 0; i < 2; ++i) {
                _uiSwimControlItem[i].ControlEnable(true);
                ResetControl();
            }
        }
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// ゲージが有効値分ドラッグしている状態かどうか.
    /// </summary>
    /// <returns><c>true</c>, if valid touch drag was ised, <c>false</c> otherwise.</returns>
    /// <param name='touchPos'>タッチボタンの種類(どちらor合体).</param>
    /// <param name='sliderValue'>ゲージの量. 0.0-1.0.</param>
    //---------------------------------------------------------------------------
    protected bool IsValidTouchDrag(ETouchControlPos touchPos, float sliderValue) {
        // Anything at or below Invalid or above Max is rejected; Max means both sliders.
        if (touchPos <= ETouchControlPos.Invalid || touchPos > ETouchControlPos.Max) return false;

        if (touchPos == ETouchControlPos.Max) {
            for (int i = 0; i < 2; ++i) {
                // Each slider must hold at least the given amount; one slider below it fails the
                // combined check.
                if (sliderValue > _uiSwimControlItem[i].Slider.Value) return false;
            }
        } else {
            // For a single side, the enum value is used directly as the array index.
            if (sliderValue > _uiSwimControlItem[(int)touchPos].Slider.Value) return false;
        }

        return true;
    }
}
