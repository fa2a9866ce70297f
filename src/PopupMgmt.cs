using UnityEngine;

/// <summary>
/// The game's popups. Each POPUP_ID has its own object, named after the id, that PopupMgmt finds
/// or creates: a panel with a "text" and the buttons of its kind ("ok", "cancel", "no"). A caller
/// prepares one with setListData, sets _text, wires its buttons with AddButtonInputDelegate and
/// brings it in or out with startMoveList. OpenNoticePopup shows a text of the popup pack with an
/// ok that closes it and calls the finish delegate.
/// </summary>
public class PopupMgmt
{
	public delegate void FinishDelegate();

	/// <summary>The popup that is up (set by the caller).</summary>
	public static POPUP_ID _slectpopup = POPUP_ID.P_ID_PP_100;
	/// <summary>The text the next startMoveList shows.</summary>
	public static string _text = string.Empty;
	/// <summary>What the popup prepared last asks to pay (the stamina of P_ID_PP_300), else 0.</summary>
	public static int popup_pay = 0;

	static POPUP_ID s_listPopup = POPUP_ID.P_ID_PP_100;

	static PopupMgmt _instance = null;
	public static PopupMgmt Instance
	{
		get
		{
			if (_instance == null)
				_instance = new PopupMgmt();
			return _instance;
		}
	}

	protected FinishDelegate _finishDelegate = null;

	static string[] ButtonNames(POPUP_ID id)
	{
		switch (id)
		{
		case POPUP_ID.P_ID_PP_102: return new string[] { "ok", "cancel" };
		case POPUP_ID.P_ID_PP_300:
		case POPUP_ID.P_ID_PP_600: return new string[] { "ok", "no" };
		case POPUP_ID.P_ID_PP_601: return new string[0];
		default: return new string[] { "ok" };
		}
	}

	/// <summary>
	/// The popup's object: the one in the scene, or a new one with its text and buttons.
	/// </summary>
	public static GameObject GetPopup(POPUP_ID id)
	{
		GameObject popup = GameObject.Find(id.ToString());
		if (popup != null)
			return popup;

		popup = new GameObject(id.ToString());
		popup.AddComponent<UIPanel>();
		new GameObject("text").AddComponent<SpriteText>().transform.parent = popup.transform;
		foreach (string buttonName in ButtonNames(id))
		{
			new GameObject(buttonName).AddComponent<UIButton>().transform.parent = popup.transform;
		}
		return popup;
	}

	/// <summary>
	/// Readies a popup for a new use: its buttons lose their old wiring, and popup_pay is what it
	/// asks to pay.
	/// </summary>
	public static void setListData(POPUP_ID id)
	{
		s_listPopup = id;
		GameObject popup = GetPopup(id);
		foreach (UIButton button in popup.GetComponentsInChildren<UIButton>())
		{
			button.SetInputDelegate(null);
			button.scriptWithMethodToInvoke = null;
			button.methodToInvoke = string.Empty;
		}

		popup_pay = 0;
		if (id == POPUP_ID.P_ID_PP_300)
		{
			// A mission costs its own stamina; any other game one.
			popup_pay = BaseQuest.instance().isMissionMode() ? BaseQuest.instance().stamina_cost : 1;
		}
	}

	/// <summary>
	/// A tap on that button of the popup prepared last calls the method on the target.
	/// </summary>
	public static void AddButtonInputDelegate(string buttonName, MonoBehaviour target, string methodName)
	{
		UIButton button = CommonMisc.GetComponent<UIButton>(GetPopup(s_listPopup), buttonName);
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = methodName;
		button.whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	}

	/// <summary>
	/// Brings the popup in showing _text, or (isClose) takes it out.
	/// </summary>
	public static void startMoveList(POPUP_ID id, bool isClose)
	{
		GameObject popup = GetPopup(id);
		if (isClose)
		{
			popup.GetComponent<UIPanel>().Dismiss();
			return;
		}
		CommonMisc.GetComponent<SpriteText>(popup, "text").Text = _text;
		popup.GetComponent<UIPanel>().BringIn();
	}

	public void SetFinishDelegate(FinishDelegate del)
	{
		_finishDelegate = del;
	}

	/// <summary>
	/// Shows the popup pack's text of that key; its ok closes it and calls the finish delegate.
	/// </summary>
	public void OpenNoticePopup(string textKey)
	{
		setListData(POPUP_ID.P_ID_PP_100);
		GameObject popup = GetPopup(POPUP_ID.P_ID_PP_100);
		CommonMisc.GetComponent<UIButton>(popup, "ok").SetInputDelegate(NoticeOkInput);
		Util_Language.instance.Set_spriteText(CommonMisc.GetComponent<SpriteText>(popup, "text"), CM_TEXT.POPUP, textKey);
		popup.GetComponent<UIPanel>().BringIn();
	}

	void NoticeOkInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
			return;
		startMoveList(POPUP_ID.P_ID_PP_100, true);
		if (_finishDelegate != null)
			_finishDelegate();
	}
}
