/// <summary>
/// How the request named by Network_Mgmt.netstate ended; NULL while none has.
/// </summary>
public enum NET_PROCESS
{
	NULL,
	SUCCESS,
	FAIL,
}
