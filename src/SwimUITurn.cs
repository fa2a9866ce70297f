/*
 * Runs a timed turn prompt. Enabling control shows a click button and brings the panel forward.
 * When that transition ends, two progress bars fill over one second in FixedUpdate, and then a
 * one-second dismiss phase follows. A press while the turn is open is graded Awesome, Good or Miss
 * from the bar's unfilled part, minus a player acceleration stat. With no press, a Miss is
 * recorded 0.2 s into the dismiss phase. The grade is shown, pushed as a stage command and handed
 * to the player character, and control switches off when dismissal ends.
 */
using UnityEngine;

public class SwimUITurn : MonoBehaviour
{
  // 턴 입력 대기시간
  protected const float _accrueTimeWait = 0.2f;

  // 턴 프로그래스 바 갯수
  protected const int _progressBarTotal = 2;

  /// <summary>
  /// Guards SetControlEnable, so a repeated call with the current value does nothing.
  /// </summary>
  protected bool _controlEnabled;

  protected UIPanel _uiTurnPanel;
  protected UIButton _clickButton;
  protected UIStateToggleBtn _resultState;
  protected TurnProgressBar[]	_uiProgressBars;

  // 클릭 이펙트 애니메이션
  protected Animation _clickAnimation;
  // 클릭 이펙트 파티클
  protected ParticleSystem _clickParticle;

  // 현재 버튼 판단이 끝난 상태
  protected bool _turnClickButtonCompleted;

  /// <summary>
  /// One counter serves both phases: _progressTime above zero means the fill phase and _dismissTime
  /// above zero the dismiss phase. FixedUpdate checks dismiss first.
  /// </summary>
  protected float _accrueTime;
  protected float _progressTime;
  protected float _dismissTime;

  // 제어가 가능한지 여부.
  public bool IsControlEnabled
  {
    get { return _controlEnabled; }
  }


  private void Start()
  {
    // Found by object name. Start must run before SetControlEnable, because Reset uses all of
    // these references.
    _uiTurnPanel = CommonMisc.GetComponent<UIPanel>("UITurnPanel");
    _clickButton = CommonMisc.GetComponent<UIButton>("TurnClickButton");
    _resultState = CommonMisc.GetComponent<UIStateToggleBtn>("TurnClickResult");

    // The end of the BringInForward transition calls ShowTransitionCompleted, which starts the
    // fill phase.
    CommonMisc.AddTransitionEndDelegate(_uiTurnPanel, UIPanelManager.SHOW_MODE.BringInForward, new EZTransition.OnTransitionEndDelegate(ShowTransitionCompleted));
    _clickButton.AddInputDelegate(TurnClickButtonInput);

    // 버튼 숨김
    _clickButton.Hide(true);
    _resultState.Hide(true);

    // 프로그래스 바 세팅
    {
      _uiProgressBars = new TurnProgressBar[]
                        {
                          new TurnProgressBar(this, ETouchControlPos.LControl, "LProgress"),
                          new TurnProgressBar(this, ETouchControlPos.RControl, "RProgress")
                        };
    }

    // 이펙트 세팅
    {
      _clickAnimation = CommonMisc.GetComponent<Animation>(_resultState.gameObject, "ef_sw_ui_bubble_02");
      _clickParticle = CommonMisc.GetComponent<ParticleSystem>(_clickAnimation.gameObject, "bubble_pt");
    }
  }

  private void OnDestroy()
  {
    _uiTurnPanel = null;
    _clickButton = null;
    _resultState = null;
    _clickParticle = null;
    _clickAnimation = null;

    // The loop bound is the constant, so the array must keep exactly _progressBarTotal entries.
    for(int i=0; i < _progressBarTotal; ++i)
    {
      _uiProgressBars[i].Destroy();
      _uiProgressBars[i] = null;
    }

    _uiProgressBars = null;
  }

  private void Update()
  {
  }

  private void FixedUpdate()
  {
    // 종료 대기.
    if(_dismissTime > 0.0f)
    {
      _accrueTime += Time.fixedDeltaTime;


      // 짧은 시간 이후 Miss 판정입니다.
      if(_accrueTime >= _accrueTimeWait && _turnClickButtonCompleted == false)
        // 터치가 없는 상태로 무조건 실패 처리입니다.
        // 턴 제거 이전에 실패하는 실수를 방지하기 위해 미리 wait 시간 넘어가면 처리합니다.
        ProcessTurnClickButton(false);

      // With a 0.02 s step, a 1.0 dismiss time ends after about 50 steps. SetControlEnable(false)
      // then resets the UI and sends the panel back.
      if(_accrueTime >= _dismissTime)
      {
        _accrueTime = 0.0f;
        _dismissTime = 0.0f;

        SetControlEnable(false);
      }
    }
    // 프로그래스 바 표시
    else if(_progressTime > 0.0f)
    {
      _accrueTime += Time.fixedDeltaTime;

      float value = 0.0f;

      // 완료
      if(_accrueTime >= _progressTime)
      {
        // Switching to dismiss zeroes _accrueTime and _progressTime, so the next step takes the
        // dismiss branch. Value is forced to 1 so the bars show full.
        SetDismissTime(1.0f);

        value = 1.0f;
      }
      else
      {
        // For example, 0.5 s into a 1.0 s fill gives 0.5.
        value = _accrueTime / _progressTime;
      }

      value = Mathf.Clamp01(value); // 범위 지정

      // 프로그래스 바에 값 표시
      for(int i=0; i < _progressBarTotal; ++i)
        _uiProgressBars[i].UpdateProgress(value);
    }
  }

  /// <summary>
  /// PC용 제어 가능한 시점 생성.
  /// </summary>
  /// <param name="enable"></param>
  public void SetControlEnable(bool enable)
  {
    if(enable == _controlEnabled)
      return;

    // Runs only on a real change. It clears timers, hides the button and result, empties the bars
    // and stops effects before the new state applies.
    Reset();

    _controlEnabled = enable;

    if(enable)
    {
      // Cleared so that this turn can be graded once, by a press or by the Miss timeout.
      _turnClickButtonCompleted = false;

      _clickButton.Hide(false);

      _clickButton.SetControlState(UIButton.CONTROL_STATE.NORMAL, true);

      CommonMisc.TransitionStart(_uiTurnPanel, UIPanelManager.SHOW_MODE.BringInForward);
    }
    else
    {
      CommonMisc.TransitionStart(_uiTurnPanel, UIPanelManager.SHOW_MODE.DismissBack);
    }
  }

  protected void SendUITurnClickResult(EClickTiming clickTiming)
  {
    // Any timing other than Awesome or Good, Miss included, keeps the miss image font.
    var imgFontSubType = (int)EUICommandSubType.ImgFontUIMiss;
    switch(clickTiming)
    {
      case EClickTiming.Awesome:
        imgFontSubType = (int)EUICommandSubType.ImgFontUIAwesome;
        break;
      case EClickTiming.Good:
        imgFontSubType = (int)EUICommandSubType.ImgFontUIGood;
        break;
    }

    SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIImgFont, imgFontSubType, 0, 0);

    // 플레이어에게 전파하기 위한 방안
    SwimCharControl playerChar = (SwimCharControl) SwimCharMgmt.GetInstance().PlayerUserAsset.CharControl;
    // The result goes both to the stage as a ShowUIImgFont command and directly to the player
    // character.
    playerChar.SetUiTurnClickResult(clickTiming);
  }

  protected void Reset()
  {
    _accrueTime = 0.0f;
    _progressTime = 0.0f;
    _dismissTime = 0.0f;

    _clickButton.Hide(true);
    _resultState.Hide(true);

    for(int i=0; i < _progressBarTotal; ++i)
      _uiProgressBars[i].Reset();

    // 클릭 이펙트 초기화
    _clickAnimation.Stop();
    _clickParticle.Clear(true);
    _clickParticle.Stop();
  }

  protected void SetDismissTime(float time)
  {
    // 직접 진입.
    _accrueTime = 0.0f;
    // Each setter zeroes the other phase's timer, so only one phase runs at a time.
    _progressTime = 0.0f;
    _dismissTime = time;
  }

  protected void SetProgressTime(float time)
  {
    // 직접 진입.
    _accrueTime = 0.0f;
    _progressTime = time;
    _dismissTime = 0.0f;
  }

  protected void TurnClickButtonInput(ref POINTER_INFO ptr)
  {
    // Only press events grade; other pointer events are ignored.
    if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
      ProcessTurnClickButton(true);
  }

  protected void ShowTransitionCompleted(EZTransition transition)
  {
    // Transitions of other panels are ignored, so only the turn panel starts the fill.
    if(transition.MainSubject.name != "UITurnPanel")
      return;

    // 강제 체크
    if(transition.IsRunning() == false)
    {
      // 턴 준비
      SetProgressTime(1.0f);

      // 이펙트 시작
      for(int i=0; i < _progressBarTotal; ++i)
      {
        // Restarts the bubble at each bar's moving marker from empty.
        _uiProgressBars[i].MovePosParticle.Clear(true);
        _uiProgressBars[i].MovePosParticle.Play();
      }
    }
  }

  protected void ProcessTurnClickButton(bool isTurnClick)
  {
    // One grade per turn: a press after the timeout, or the timeout after a press, does nothing.
    if(_turnClickButtonCompleted)
      return;
    
    _turnClickButtonCompleted = true;

    // 버튼 Disable 처리.
    _clickButton.SetControlState(UIButton.CONTROL_STATE.DISABLED, true);

    var turnClickResult = EClickTiming.Miss;
    
    // 턴 판정.
    if(isTurnClick)
    {
      SwimCharAsset playerAsset = (SwimCharAsset) SwimCharMgmt.GetInstance().PlayerUserAsset;
      // The stat is scaled by 0.0001, so a stat of 500 gives 0.05 of extra tolerance.
      var accValue = playerAsset.GetPlayerAbility(BASE_STATE.ACC, BASE_VALUE.NUM) * 0.0001f;

      // 프로그래스 바 위치의 % 체크.
      // 프로그래스 바의 최대값은 1이므로 중간에 값을 보정.
      var turnRate = 1.0f - _uiProgressBars[0].ProgressBar.Value;

      // 프로그래스 바 위치
      // 0.0000 작을수록 타이밍이 좋음.
      turnRate = Mathf.Max(0.0f, turnRate - accValue);

      // Only bar 0 is read; both bars get the same value. At fill 0.92 with accValue 0.05,
      // turnRate is 0.08 - 0.05 = 0.03, giving Awesome. With no stat it is 0.08, giving Good. At
      // fill 0.8 it is 0.2, giving Miss.
      if(turnRate <= 0.05f)
      {
        // Awesome , 0% ~ 5% 까지의 성공
        turnClickResult = EClickTiming.Awesome;
      }
      else if(turnRate <= 0.1f)
      {
        // Good , 5% ~ 10% 까지의 성공
        turnClickResult = EClickTiming.Good;
      }

      _clickAnimation.Play();
      _clickParticle.Clear(true);
      _clickParticle.Play();

      // 진동을 건다.
      Util.Play_Vibrate();
    }

    SendUITurnClickResult(turnClickResult);

    // The toggle state index is the enum's integer value, so the result toggle's states must
    // follow EClickTiming's order.
    _resultState.Hide(false);
    _resultState.SetToggleState((int)turnClickResult);

    // 턴 사운드를 재생합니다.
    JoinGameUIMgmt.GetInstance().UiSoundMgmt.Play_Sound(CM_SOUND.SFX_SWIM_TURN,false);
  }


  /// <summary>
  /// Wraps one UIProgressBar with four bubble particles, found under children named 1 to 4, and a
  /// Pos marker carrying its own particle.
  /// </summary>
  protected class TurnProgressBar
  {
    public const int    MaxParticle = 4;

    protected SwimUITurn  _owner;

    protected ETouchControlPos _controlPosType;

    public UIProgressBar  ProgressBar;
    public ParticleSystem[] BarParticles;
    public GameObject MovePosObj;
    public ParticleSystem MovePosParticle;

    public TurnProgressBar(SwimUITurn owner, ETouchControlPos controlPosType, string progressName)
    {
      _owner = owner;
      _controlPosType = controlPosType;

      ProgressBar = CommonMisc.GetComponent<UIProgressBar>(progressName);

      // 파티클
      {
        BarParticles = new ParticleSystem[MaxParticle];

        for(int i = 0; i < MaxParticle; ++i)
        {
          var objName = (i + 1).ToString();
          GameObject parentObj = CommonMisc.GetGameObject(ProgressBar.gameObject, objName);
          BarParticles[i] = CommonMisc.GetComponent<ParticleSystem>(parentObj, "ef_sw_ui_bubble"); // 기포 파티클
        }

        MovePosObj = CommonMisc.GetGameObject(ProgressBar.gameObject, "Pos");
        MovePosParticle = ObjectTools.findChild(MovePosObj, "ef_sw_ui_bubble_01").GetComponent<ParticleSystem>();
      }

    }

    public void Destroy()
    {
      _owner = null;
      ProgressBar = null;

      for(int i=0; i < MaxParticle; ++i)
        BarParticles[i] = null;
      BarParticles = null;

      MovePosObj = null;
      MovePosParticle = null;
    }

    public void Reset()
    {
      ProgressBar.Value = 0.0f;
      for(int i=0; i < MaxParticle; ++i)
      {
        BarParticles[i].Clear(true);
        BarParticles[i].Stop();
      }
      MovePosObjUpdate(0.0f);
      MovePosParticle.Clear(true);
      MovePosParticle.Stop();
    }

    public void UpdateProgress(float value)
    {
      ProgressBar.Value = value;
      // The marker x is bar width times fill, in local space; a width of 200 at 0.5 gives 100.
      var xPos = ProgressBar.width * ProgressBar.Value;
      MovePosObjUpdate(xPos);

      // 프로그래스 바 위치 파티클 활성화
      var particleIndex = (int)(ProgressBar.Value / 0.25f); // 25% 마다 보임
      // A value of 1.0 would give index 4, so it is clamped to the last particle. Particles up to
      // the index start only if not already playing, so running ones are not restarted.
      particleIndex = Mathf.Min(particleIndex, 3);
      for(int i=0; i <= particleIndex; ++i)
      {
        if(BarParticles[i].isPlaying == false)
        {
          BarParticles[i].Clear(true);
          BarParticles[i].Play();
        }
      }
    }

    /// <summary>
    /// Only x changes; y and z keep their local values.
    /// </summary>
    protected void MovePosObjUpdate(float xPos)
    {
      Transform trans = MovePosObj.transform;
      Vector3 pos = trans.localPosition;
      pos.x = xPos;
      trans.localPosition = pos;
    }
  }
}
