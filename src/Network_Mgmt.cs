using System.Collections;
using UnityEngine;

/// <summary>
/// Talks to the game server. Each request ends by setting netstate to what it was and
/// net_process to how it went; the screens poll the two.
///
/// A request is one call of Post: its NET_STATE, its name (the path under
/// Util_Setting.Get_ServerUrl(), sent as a form POST through WWW), its form fields (Session_Form
/// gives the signed-in member's, for requests that need the session) and a reply handler. Post sets
/// netstate at once with net_process NULL; when the reply is in, the handler reads it through
/// NWParser, keeps what it holds in Data_NetWork and says whether it succeeded, and net_process
/// becomes SUCCESS or FAIL (FAIL too when the server can't be reached). The login is the auto
/// login: it runs as LOGIN and ends in AUTO_SUCCESS or AUTO_FAIL. retrycount counts how many
/// times in a row a request has been sent again after failing.
/// </summary>
public class Network_Mgmt : MonoBehaviour
{
	private delegate bool ReplyHandler(string reply);

	public NET_STATE netstate = NET_STATE.NULL;
	public NET_PROCESS net_process = NET_PROCESS.NULL;
	public int retrycount;

	private NET_STATE m_failedState = NET_STATE.NULL;
	private NWParser m_parser = new NWParser();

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
	/// True when the member is signed in to the game server. Otherwise starts the auto login with
	/// the platform account (Data_NetWork.pp_id) and gives false.
	/// </summary>
	public bool Check_AutoLogin()
	{
		if (!string.IsNullOrEmpty(Data_NetWork.instance.auth_token))
			return true;

		WWWForm form = new WWWForm();
		form.AddField("pp_id", Data_NetWork.instance.pp_id.ToString());
		Post(NET_STATE.LOGIN, "login", form, Reply_Login);
		return false;
	}

	public void Request_GiftLists_Get()
	{
		Post(NET_STATE.GIFTLISTS_GET, "giftlist", Session_Form(), Reply_GiftLists);
	}

	/// <summary>
	/// Sends the result of a game: its game id, record, place (1 first), the character's record
	/// (base64), its name and its nation's code.
	/// </summary>
	public void Request_GameLog_Add(long gameId, int record, int rank, string logData, string name, int nationality)
	{
		WWWForm form = Session_Form();
		form.AddField("game_id", gameId.ToString());
		form.AddField("record", record);
		form.AddField("rank", rank);
		form.AddField("log_data", logData);
		form.AddField("name", name);
		form.AddField("local_cd", Util.Get_NationName((byte)nationality));
		Post(NET_STATE.GAMELOG_ADD, "gamelog_add", form, Reply_Result);
	}

	/// <summary>
	/// A reply that carries no data: its result code says how it went.
	/// </summary>
	private bool Reply_Result(string reply)
	{
		return NWParser.Check_ResultSuccess(reply, "result_msg");
	}

	private bool Reply_Login(string reply)
	{
		logData data = m_parser.parseLoginFromJsonString(reply);
		if (data == null)
			return false;

		Data_NetWork.instance.member_id = data.member_id;
		Data_NetWork.instance.pp_id = data.pp_id;
		Data_NetWork.instance.auth_token = data.token;
		return true;
	}

	private bool Reply_GiftLists(string reply)
	{
		var gifts = m_parser.parseRewardListFromJsonString(reply);
		if (gifts == null)
			return false;

		Data_NetWork.instance.giftList = gifts;
		return true;
	}

	/// <summary>
	/// The fields that name the signed-in member.
	/// </summary>
	private WWWForm Session_Form()
	{
		WWWForm form = new WWWForm();
		form.AddField("member_id", Data_NetWork.instance.member_id.ToString());
		form.AddField("token", Data_NetWork.instance.auth_token);
		return form;
	}

	private void Post(NET_STATE state, string request, WWWForm form, ReplyHandler handler)
	{
		retrycount = (m_failedState == state) ? retrycount + 1 : 0;
		set_netprocess(state, NET_PROCESS.NULL);
		StartCoroutine(Send(state, request, form, handler));
	}

	private IEnumerator Send(NET_STATE state, string request, WWWForm form, ReplyHandler handler)
	{
		WWW www = new WWW(Util_Setting.Get_ServerUrl() + "/" + request, form);
		yield return www;

		if (www.error != null)
			Debug.LogWarning("Network_Mgmt " + request + ": " + www.error);
		bool success = www.error == null && handler(www.text);
		m_failedState = success ? NET_STATE.NULL : state;
		Popup_Util.Hide_NetWorkPopup();

		if (state == NET_STATE.LOGIN)
			set_netprocess(success ? NET_STATE.AUTO_SUCCESS : NET_STATE.AUTO_FAIL, NET_PROCESS.NULL);
		else
			set_netprocess(state, success ? NET_PROCESS.SUCCESS : NET_PROCESS.FAIL);
	}

	/// <summary>
	/// This week's national board (nations by their medals), kept in
	/// Data_NetWork.nationalRankingList.
	/// </summary>
	public void Request_Week_Nation_GET()
	{
		Post(NET_STATE.WEEK_NATION_GET, "week_nation_get", Session_Form(), Reply_Week_Nation);
	}

	/// <summary>
	/// This week's board of one nation's players, with the member's own entry, kept in
	/// Data_NetWork.chrRakingList.
	/// </summary>
	public void Request_Week_ChrNation_GET(string localCd)
	{
		WWWForm form = Session_Form();
		form.AddField("local_cd", localCd);
		Post(NET_STATE.WEEK_CHRNATION_GET, "week_chrnation_get", form, Reply_Week_ChrNation);
	}

	private bool Reply_Week_Nation(string reply)
	{
		var list = m_parser.parseWeeklyLbNewFromJsonString(reply);
		if (list == null)
			return false;

		Data_NetWork.instance.nationalRankingList = list;
		return true;
	}

	private bool Reply_Week_ChrNation(string reply)
	{
		WeeklyLbResultNew result = m_parser.parseWeeklyLbResultNewFromJsonString(reply);
		if (result == null || result.ranks == null)
			return false;

		Data_NetWork.instance.chrRakingList = result;
		return true;
	}
	/// <summary>
	/// The other players of a game (gameId as the game log's): each one's character, base64, into
	/// Data_NetWork.ChrData, and the list, with their records, in Data_NetWork.competitorList.
	/// </summary>
	public void Request_Competitors_Get(long gameId)
	{
		WWWForm form = Session_Form();
		form.AddField("game_id", gameId.ToString());
		Post(NET_STATE.COMPETITORS_GET, "competitors_get", form, Reply_Competitors);
	}

	private bool Reply_Competitors(string reply)
	{
		var list = m_parser.parseCompetitorsListFromJsonString(reply);
		if (list == null)
			return false;

		Data_NetWork.instance.initLogData();
		for (int i = 0; i < list.Count && i < Data_NetWork.instance.ChrData.Length; ++i)
			Data_NetWork.instance.ChrData[i] = list[i].character_str;
		Data_NetWork.instance.competitorList = list;
		return true;
	}

	/// <summary>
	/// Keeps the player's character record (a cm_logSystem's BufChrString) in the server's storage.
	/// </summary>
	public void Request_Storage_Save(string data)
	{
		WWWForm form = Session_Form();
		form.AddField("data", data);
		Post(NET_STATE.STORAGE_SAVE, "storage_save", form, Reply_Result);
	}
}
