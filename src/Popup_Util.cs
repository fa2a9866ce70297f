using UnityEngine;

/// <summary>
/// The network popups every screen shares: a wait popup while a request runs (it goes when the
/// request ends) and an error popup whose ok is answered by the screen's Popup_NetDelayDelegate.
/// </summary>
public static class Popup_Util
{
	public static void View_NetWorkPopup()
	{
		PopupMgmt.setListData(POPUP_ID.P_ID_PP_601);
		PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_601;
		PopupMgmt._text = LanguageManager.GetText((int)CM_TEXT.POPUP, "4061");
		PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_601, false);
	}

	/// <summary>
	/// Takes the wait popup down when it is up; Network_Mgmt calls it as each request ends.
	/// </summary>
	public static void Hide_NetWorkPopup()
	{
		GameObject popup = GameObject.Find(POPUP_ID.P_ID_PP_601.ToString());
		if (popup != null && popup.GetComponent<UIPanel>().IsShowing)
			PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_601, true);
	}

	/// <summary>
	/// Takes the wait popup down and shows the error; its ok calls caller.Popup_NetDelayDelegate.
	/// </summary>
	public static void View_NetWorkErrorPopup(MonoBehaviour caller)
	{
		Hide_NetWorkPopup();
		PopupMgmt.setListData(POPUP_ID.P_ID_PP_602);
		PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_602;
		PopupMgmt._text = LanguageManager.GetText((int)CM_TEXT.POPUP, "4062");
		PopupMgmt.AddButtonInputDelegate("ok", caller, "Popup_NetDelayDelegate");
		PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_602, false);
	}
}
