using UnityEngine;

/// <summary>
/// Guide hint base. Subclasses fill _guideBtnNames in Initialize, and Start finds one button per
/// name. At most one button is tracked as current.
/// </summary>
public abstract class UIGuide : MonoBehaviour
{
  /// <summary>
  /// UI 가이드 메시지 Object명.
  /// </summary>
  protected string[] _guideBtnNames;

  /// <summary>
  /// UI 가이드 버튼.
  /// </summary>
  protected UIButton[] _guideBtnArray;

  /// <summary>
  /// 현재 보여지고 있는 UI 가이드 버튼.
  /// </summary>
  protected UIButton _currentGuideBtn;

  /// <summary>
  /// 초기화.
  /// 가이드 버튼 숫자는 TouchControlPosType과 동일하게.
  /// </summary>
  protected abstract void Initialize();

  /// <summary>
  /// 현재 가이드 버튼을 끄고 초기화.
  /// </summary>
  public void Reset()
  {
    if(_currentGuideBtn != null)
      CommonMisc.TransitionStart(_currentGuideBtn, UIButton.CONTROL_STATE.NORMAL);

    _currentGuideBtn = null;
  }

  /// <summary>
  /// Transition 종료 시 현재 가이드 버튼 해제.
  /// </summary>
  /// <param name="transition"></param>
  public void DismissTransitionCompleted(EZTransition transition)
  {
    // The current button is released only when its own transition has finished; other buttons'
    // transitions leave it set.
    if(transition.IsRunning() == false &&
       _currentGuideBtn != null &&
       transition.MainSubject.name == _currentGuideBtn.name)
      _currentGuideBtn = null;
  }

  /// <summary>
  /// 튜토리얼 진행중에는 가이드 못보게.
  /// 튜토리얼 종료하면 나타나게끔 한다.
  /// </summary>
  protected bool IsAllowGuideUI()
  {
    // While the saved isguide flag is false, any shown hint is turned off and guide calls do
    // nothing.
    if(GameSaveLoad.instance.Get_Data().isguide == false)
    {
      if(_currentGuideBtn != null)
      {
        CommonMisc.TransitionStart(_currentGuideBtn, UIButton.CONTROL_STATE.NORMAL);
        _currentGuideBtn = null;
      }
      return false;
    }
    return true;
  }

  #region ==================== Public Function

  /// <summary>
  /// UI 가이드.
  /// </summary>
  /// <param name="type"> 가이드 버튼 타입 ( TouchControlPosType ) </param>
  /// <param name="isVisible"> 보임 여부 </param>
  public void ShowGuideUI(int type, bool isVisible)
  {
    // 튜토리얼 진행중에는 가이드 못보게
    if(IsAllowGuideUI() == false)
      return;

    // type indexes the name order, e.g. 2 is "SwimTurn" in UISwimGuide. An out-of-range type
    // throws.
    UIButton guideBtn = _guideBtnArray[type];

    // 보여줌.
    if(isVisible)
    {
      // 현재 가이드 버튼 끔.
      if(_currentGuideBtn != null)
        CommonMisc.TransitionStart(_currentGuideBtn, UIButton.CONTROL_STATE.NORMAL);

      // 새로운 가이드 버튼 켬.
      CommonMisc.TransitionStart(guideBtn, UIButton.CONTROL_STATE.ACTIVE);

      // 현재 가이드 버튼 갱신.
      _currentGuideBtn = guideBtn;
    }
    // 숨김.
    else
    {
      // 현재 가이드 버튼이면 끔.
      if(_currentGuideBtn == guideBtn)
      {
        CommonMisc.TransitionStart(guideBtn, UIButton.CONTROL_STATE.NORMAL);
        _currentGuideBtn = null;
      }
    }
  }

  /// <summary>
  /// 현재 가이드 버튼만 보임 처리합니다.
  /// </summary>
  /// <param name="isVisible"></param>
  public void SetVisibleCurrentGuide(bool isVisible)
  {
    // 튜토리얼 진행중에는 가이드 못보게
    if(IsAllowGuideUI() == false)
      return;

    // The reference is kept, so the same hint can be shown again later.
    if(_currentGuideBtn != null)
    {
      if(isVisible)
      {
        CommonMisc.TransitionStart(_currentGuideBtn, UIButton.CONTROL_STATE.ACTIVE);
      }
      else
      {
        CommonMisc.TransitionStart(_currentGuideBtn, UIButton.CONTROL_STATE.NORMAL);
      }
    }
  }
  #endregion
  #region ==================== MonoBehaviour Function

  private void OnDestroy()
  {
    _guideBtnNames = null;
    _guideBtnArray = null;
    _currentGuideBtn = null;
  }

  private void Start()
  {
    // Runs before the lookup, so subclasses must set the names here.
    Initialize();

    // 초기화가 자식 클래스에서 이루어지므로, 초기화 여부 체크
    if(_guideBtnNames == null || _guideBtnNames.Length <= 0)
    {
      // With no names, _guideBtnArray stays null.
      Debug.LogError("======= UIGuide Initialize ERROR");
      return;
    }

    //--------------------------------------------------------------------------
    // 버튼 세팅
    //--------------------------------------------------------------------------
    _guideBtnArray = new UIButton[_guideBtnNames.Length];
    for(int i = 0; i < _guideBtnNames.Length; ++i)
    {
      string guideObjName = _guideBtnNames[i];
      _guideBtnArray[i] = CommonMisc.GetComponent<UIButton>(guideObjName);
    }
  }

  #endregion
}

public class UIPolejumpGuide : UIGuide
{
  protected override void Initialize()
  {
    _guideBtnNames = new string[] { "PolejumpRun", "PolejumpTap", "PolejumpRelease" };
  }
}

public class UISwimGuide : UIGuide
{
  protected override void Initialize()
  {
    _guideBtnNames = new string[] { "SwimReady", "SwimGo", "SwimTurn", "Freestyle", "Butterfly" };
  }
}
