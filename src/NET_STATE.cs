/// <summary>
/// The request Network_Mgmt last finished (or the auto-login's outcome).
/// </summary>
public enum NET_STATE
{
	NULL,
	LOGIN,
	AUTO_SUCCESS,
	AUTO_FAIL,
	GAMELOG_ADD,
	GIFTLISTS_GET,
	WEEK_NATION_GET,
	WEEK_CHRNATION_GET,
	STORAGE_SAVE,
	COMPETITORS_GET,
}
