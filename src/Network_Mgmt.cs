using UnityEngine;

/// <summary>
/// Talks to the game server. Each request ends by setting netstate to what it was and
/// net_process to how it went; the screens poll the two.
/// </summary>
public class Network_Mgmt : MonoBehaviour
{
	public NET_STATE netstate = NET_STATE.NULL;
	public NET_PROCESS net_process = NET_PROCESS.NULL;
	public int retrycount;

	public void set_netprocess(NET_PROCESS process)
	{
		net_process = process;
	}

	public void set_netprocess(NET_STATE state, NET_PROCESS process)
	{
		netstate = state;
		net_process = process;
	}

	public NET_PROCESS get_netprocess()
	{
		return net_process;
	}

	/// <summary>
	/// True when the session holds a member id and an auth token (the login went through).
	/// </summary>
	public bool Check_AutoLogin()
	{
		return Data_NetWork.instance.member_id > 0 && !string.IsNullOrEmpty(Data_NetWork.instance.auth_token);
	}
}
