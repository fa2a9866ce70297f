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

	/// <summary>
	/// Asks whether the player on that line plays again. With the stamina a game costs
	/// (PopupMgmt.popup_pay) left in his slot, P_ID_PP_300's ok calls caller.PopupStaminaEnoughOk
	/// and its no caller.PopupStaminaUseNo; without, P_ID_PP_301 says so and its ok calls
	/// caller.PopupStaminaEmptyOk.
	/// </summary>
	public static void View_RetryPopup(int lineNumber, UnityEngine.MonoBehaviour caller)
	{
		string name = BaseGame.humanObj[lineNumber]._playerAttrs._playerName;
		PopupMgmt.setListData(POPUP_ID.P_ID_PP_300);
		if (GameSaveLoad.instance.Get_Data().stamina[BaseGame.slotIndex] >= PopupMgmt.popup_pay)
		{
			PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_300;
			PopupMgmt._text = string.Format(LanguageManager.GetText((int)CM_TEXT.POPUP, "4091"), name, PopupMgmt.popup_pay);
			PopupMgmt.AddButtonInputDelegate("ok", caller, "PopupStaminaEnoughOk");
			PopupMgmt.AddButtonInputDelegate("no", caller, "PopupStaminaUseNo");
		}
		else
		{
			PopupMgmt.setListData(POPUP_ID.P_ID_PP_301);
			PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_301;
			PopupMgmt._text = string.Format(LanguageManager.GetText((int)CM_TEXT.POPUP, "4092"), name);
			PopupMgmt.AddButtonInputDelegate("ok", caller, "PopupStaminaEmptyOk");
		}
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);
	}
}
