/*
 * Two touch buttons, left and right, each show a particle burst where they are touched and, when
 * that same touch is released, write a fixed result of 1.0 for their side to the player
 * character's control. Button input enters through LInputDelegate or RInputDelegate, and
 * InputDelegate drops it while control is disabled; otherwise it goes to the PjumpControlItem for
 * that side, or to both items for RELEASE_OFF. ShowControlUI is the outside entry point: it resets
 * the items and the character's stored result, then switches the enabled state, which also slides
 * the control panel in or out. IsControlPushState reports whether both buttons are held at once.
 * Start builds the items, so it must run before any input or Update reaches them.
 */
using UnityEngine;

public class PjumpUIControl : MonoBehaviour {

    //---------------------------------------------------------------------------
    // Keys
    //---------------------------------------------------------------------------
    protected bool _controlEnabled;
    protected UIPanel _uiControlPanel;
    /// <summary>
    /// Indexed by (int)ETouchControlPos, both in InputDelegate and in IsValidTouchPush, so lookups
    /// rely on LControl and RControl casting to 0 and 1.
    /// </summary>
    protected PjumpControlItem[] _uiPjumpControlItem;

    //---------------------------------------------------------------------------
    protected bool _isDebugPushKeyL = false;
    protected bool _isDebugPushKeyR = false;

    //---------------------------------------------------------------------------
    void Start() {
        _uiControlPanel = CommonMisc.GetComponent<UIPanel>("UIControlPanel");
        // Order must follow the enum: the left item at index 0 and the right item at index 1,
        // because callers index the array with the enum cast to int.
        _uiPjumpControlItem = new PjumpControlItem[2]{
            new PjumpControlItem(this, ETouchControlPos.LControl, "LButton"),
            new PjumpControlItem(this, ETouchControlPos.RControl, "RButton"),
        };
    }

    public bool IsControlEnabled {
        get { return _controlEnabled; }
    }

    /// <summary>
    /// Each item releases its own particle references before the array is dropped; this assumes
    /// Start has run and filled the array.
    /// </summary>
    void OnDestroy() {
        _uiControlPanel = null;
        for (int i = 0; i < 2; ++i) {
            _uiPjumpControlItem[i].Destroy();
            _uiPjumpControlItem[i] = null;
        }
        _uiPjumpControlItem = null;
    }

    /// <summary>
    /// Passes the frame time to every item, and each item hands it on to its particle pool.
    /// </summary>
    void Update() {
        for (int i = 0; i < 2; ++i) {
            _uiPjumpControlItem[i].UpdateControlItem(Time.deltaTime);
        }
    }

    /// <summary>
    /// Pjumpの操作に使用するUIコントロール.
    /// </summary>
    protected class PjumpControlItem {
        /// <summary>
        /// ボタン.
        /// </summary>
        public UIButton ControlButton;
        /// <summary>
        /// パーティクル.
        /// </summary>
        public ControlParticle ControlParticle;
        /// <summary>
        /// プッシュ状態フラグ.
        /// </summary>
        public bool IsTouchPushState;
        /// <summary>
        /// タッチID.
        /// </summary>
        public int TouchID = -1;

        /// <summary>
        /// Receives the release result through SendUISpeedControlResult; _controlPosType is the
        /// side sent along with it.
        /// </summary>
        protected PjumpUIControl _owner;
        protected ETouchControlPos _controlPosType;

        /// <summary>
        /// 作成.
        /// </summary>
        /// <param name='owner'>所有者.</param>
        /// <param name='controlPosType'>コントロール種類.</param>
        /// <param name='controlName'>操作するUIの名前.</param>
        public PjumpControlItem(PjumpUIControl owner, ETouchControlPos controlPosType, string controlName) {
            _owner = owner;
            _controlPosType = controlPosType;
            ControlButton = CommonMisc.GetComponent<UIButton>(controlName);
            // Started explicitly here, during the owner's Start, before the input delegate is
            // attached.
            ControlButton.Start();
            // The button reports to the owner's side-specific delegate rather than to this item,
            // so the owner's enabled check runs before the item sees any event.
            if (controlPosType == ETouchControlPos.LControl)
                ControlButton.AddInputDelegate(owner.LInputDelegate);
            else
                ControlButton.AddInputDelegate(owner.RInputDelegate);

            ControlParticle = new ControlParticle();
            // The particle pool is looked up under the same named object as the button.
            ControlParticle.Initialize(controlName);
        }

        /// <summary>
        /// 破棄.
        /// </summary>
        public void Destroy() {
            _owner = null;
            ControlButton = null;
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
            // Returns the item to idle: particles are stopped, the push flag is cleared and the
            // touch slot is freed.
            ControlParticle.Reset();
            IsTouchPushState = false;
            TouchID = -1;
        }

        /// <summary>
        /// 入力通知コールバック.
        /// </summary>
        /// <param name='ptr'>通知オブジェクト.</param>
        public void InputDelegate(ref POINTER_INFO ptr) {
            // PRESS and DRAG both count as touch-down, but InputTouchDown ignores calls while a
            // touch is held, so a continuing drag does not restart the effect. TAP runs down and
            // up together, so a quick tap still sends a result. RELEASE_OFF, a release away from
            // the button, also ends the touch.
            switch(ptr.evt) {
            case POINTER_INFO.INPUT_EVENT.PRESS:
            case POINTER_INFO.INPUT_EVENT.DRAG: InputTouchDown(ref ptr);	break;
            case POINTER_INFO.INPUT_EVENT.TAP: InputTouchDown(ref ptr); InputTouchUp(ref ptr); break;
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF: InputTouchUp(ref ptr); break;
            }
        }
        protected void InputTouchDown(ref POINTER_INFO ptr) {
            // TouchID of -1 means free; only the first touch is captured, and a second finger on
            // the same button is ignored until the first one lifts.
            if (TouchID == -1) {
                TouchID = ptr.id;
                Vector3 pos = ptr.devicePos;
                // BeginPosition passes this to ScreenToWorldPoint, which takes z as the distance
                // in front of the GUI camera, so the effect appears 12 units from that camera.
                pos.z = 12.0f;
                ControlParticle.BeginPosition(pos);

                IsTouchPushState = true;
            }
        }
        protected void InputTouchUp(ref POINTER_INFO ptr) {
            // Only the touch that claimed the item can end it; when RELEASE_OFF is sent to both
            // items, the one not holding this id does nothing.
            if (TouchID == ptr.id) {
                // The result is sent before the touch state is cleared.
                _owner.SendUISpeedControlResult(_controlPosType);

                TouchID = -1;
                IsTouchPushState = false;
            }
        }
    }

    /// <summary>
    /// パーティクルを操作するクラス.
    /// </summary>
    protected class ControlParticle {
        /// <summary>
        /// Three particle systems are used in turn, so a new press plays the next one while the
        /// effects of earlier presses can keep running.
        /// </summary>
        public const int MaxParticle = 3;

        public ParticleSystem[] PjumpParticles;
        public int CurrentIndex;

        public void Initialize(string findRootName) {
            PjumpParticles = new ParticleSystem[MaxParticle];
            CurrentIndex = 0;

            // Expects children named "1", "2" and "3" under the root, each with a
            // "particle_button" child that holds the ParticleSystem.
            GameObject ctrl = GameObject.Find(findRootName);
            for (int i = 0; i < MaxParticle; ++i) {
                string childName = (i+1).ToString();
                GameObject pt = CommonMisc.GetGameObject(ctrl.gameObject , childName);
                PjumpParticles[i] = ObjectTools.findChild(pt, "particle_button").GetComponent<ParticleSystem>();
            }
        }
        public void Destroy() {
            for (int i = 0; i < MaxParticle; ++i) {
                PjumpParticles[i] = null;
            }
            PjumpParticles = null;
        }
        public void UpdateParticle(float deltaTime) {
        }
        public void Reset() {
            for (int i = 0; i < MaxParticle; ++i) {
                // Clear(true) also clears child particle systems before every system in the pool
                // is stopped.
                PjumpParticles[i].Clear(true);
                PjumpParticles[i].Stop();
            }
            CurrentIndex = 0;
        }

        public void BeginPosition(Vector3 touchPosition) {
            // The index advances before use, so after Initialize or Reset (index 0) the first
            // press plays slot 1, then 2, then 0: at 2, 2+1 >= 3 wraps it to 0.
            if (CurrentIndex+1 >= MaxParticle)
                CurrentIndex = 0;
            else
                CurrentIndex++;

            Vector3 setpos = iTweenCameraMgmt.GetInstance().GetGuiCamera().ScreenToWorldPoint(touchPosition);
            PjumpParticles[CurrentIndex].transform.position = setpos;

            // Clearing before Play restarts the effect from empty if this slot was still emitting.
            PjumpParticles[CurrentIndex].Clear(true);
            PjumpParticles[CurrentIndex].Play();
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
    /// While disabled, every event is dropped, including releases. RELEASE_OFF goes to both items
    /// so that whichever one owns the touch id can end it.
    /// </summary>
    protected void InputDelegate(ref POINTER_INFO ptr, ETouchControlPos controlPosType) {
        if (!_controlEnabled) return;
        switch (ptr.evt) {
        case POINTER_INFO.INPUT_EVENT.PRESS:
        case POINTER_INFO.INPUT_EVENT.RELEASE:
        case POINTER_INFO.INPUT_EVENT.TAP:
        case POINTER_INFO.INPUT_EVENT.DRAG:
            _uiPjumpControlItem[(int)controlPosType].InputDelegate(ref ptr);
            break;
        case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
            for (int i = 0; i < 2; ++i) {
                _uiPjumpControlItem[i].InputDelegate(ref ptr);
            }
            break;
        }
    }

    //---------------------------------------------------------------------------
    protected void ResetControl() {
        // Clears the character's stored result as well as the local touch state, so no stale press
        // survives a state change.
        CharManager.GetInstance().PlayerUserAsset.CharControl.ClearUISpeedControlResult();

        for (int i = 0; i < 2; ++i) {
            _uiPjumpControlItem[i].Reset();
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
        // The int is cast to ETouchControlState and any other value is ignored; every handled
        // state resets first, and Reset and EnableFalse behave the same here.
        switch((ETouchControlState)type) {
            case ETouchControlState.Reset:
                ResetControl();
                SetControlEnable(false);
                break;
            case ETouchControlState.EnableTrue:
                ResetControl();
                SetControlEnable(true);
                break;
            case ETouchControlState.EnableFalse:
                ResetControl();
                SetControlEnable(false);
                break;
        }
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// ボタンを押している間かどうか? (挙動チェック用)
    /// </summary>
    /// <returns><c>true</c>, if control push state was ised, <c>false</c> otherwise.</returns>
    //---------------------------------------------------------------------------
    public bool IsControlPushState() {
        // Max stands for both buttons, so this is true only while both sides are held.
        if (!IsControlEnabled) return false;
        return IsValidTouchPush(ETouchControlPos.Max);
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// 操作結果を送信する.
    /// </summary>
    /// <param name='controlType'>コントロール種類.</param>
    //---------------------------------------------------------------------------
    public void SendUISpeedControlResult(ETouchControlPos controlType) {
        CharControl charControl = CharManager.GetInstance().PlayerUserAsset.CharControl;
        // Always writes 1.0; only the side varies, not the strength.
        charControl.WriteUISpeedControlResult(controlType, 1.0f);
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// 入力操作可能状態のセット.
    /// </summary>
    /// <param name='enable'>入力操作を許可するかどうか.</param>
    //---------------------------------------------------------------------------
    protected void SetControlEnable(bool enable) {
        // Returns early when the state is unchanged, so a repeated call neither clears the result
        // again nor restarts the panel transition.
        if (IsControlEnabled == enable) return;

        _controlEnabled = enable;
        CharManager.GetInstance().PlayerUserAsset.CharControl.ClearUISpeedControlResult();

        if(enable) {
            CommonMisc.TransitionStart(_uiControlPanel, UIPanelManager.SHOW_MODE.BringInForward);
        } else {
            CommonMisc.TransitionStart(_uiControlPanel, UIPanelManager.SHOW_MODE.DismissBack);
        }
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// 有効状態にあるタッチボタンかどうか.
    /// </summary>
    /// <returns><c>true</c>, if valid touch push was ised, <c>false</c> otherwise.</returns>
    /// <param name='touchPos'>タッチボタンの種類(どちらor合体).</param>
    //---------------------------------------------------------------------------
    protected bool IsValidTouchPush(ETouchControlPos touchPos) {
        // Anything at or below Invalid or above Max is rejected; Max itself means both buttons.
        if (touchPos <= ETouchControlPos.Invalid || touchPos > ETouchControlPos.Max) return false;

        if (touchPos == ETouchControlPos.Max) {
            for (int i = 0; i < 2; ++i) {
                // One side not held is enough to fail the combined check.
                if (!_uiPjumpControlItem[i].IsTouchPushState) return false;
            }
        } else {
            // For a single side, the enum value is used directly as the array index.
            if (!_uiPjumpControlItem[(int)touchPos].IsTouchPushState) return false;
        }

        return true;
    }
}
