/// <summary>
/// The popups PopupMgmt shows; each has its own object and buttons (see PopupMgmt).
/// </summary>
public enum POPUP_ID
{
	/// <summary>A notice: ok.</summary>
	P_ID_PP_100,
	/// <summary>A question: ok, cancel.</summary>
	P_ID_PP_102,
	/// <summary>Play on for stamina (PopupMgmt.popup_pay): ok, no.</summary>
	P_ID_PP_300,
	/// <summary>Not enough stamina: ok.</summary>
	P_ID_PP_301,
	/// <summary>A network error to retry: ok, no.</summary>
	P_ID_PP_600,
	/// <summary>Waiting for the network: no buttons.</summary>
	P_ID_PP_601,
	/// <summary>A network error: ok.</summary>
	P_ID_PP_602,
}
