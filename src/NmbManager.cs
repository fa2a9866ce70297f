using UnityEngine;

/// <summary>
/// Holds the .nmb tables (bad words, trophies, missions) read from Resources/nmb_file once, by
/// instance(), with the saved progress (PPData) put back on them; the static calls read them.
/// </summary>
public class NmbManager
{
	static NmbManager _instance = null;

	protected NMB_Reader.CNMB_NGWORD _ngWord = null;
	protected NMB_Reader.CNMB_TROPHY _trophy = null;
	protected NMB_Reader.CNMB_MISSION _mission = null;

	public static void instance()
	{
		if (_instance != null)
			return;

		_instance = new NmbManager();
		_instance._ngWord = LoadTable(new NMB_Reader.CNMB_NGWORD(), "nmb_file/NGWORD");
		_instance._trophy = LoadTable(new NMB_Reader.CNMB_TROPHY(), "nmb_file/trophy");
		_instance._mission = LoadTable(new NMB_Reader.CNMB_MISSION(), "nmb_file/mission");
		PPData.instance().LoadData();
	}

	/// <summary>
	/// The table read from that file, or null (logged) when it is missing or not readable.
	/// </summary>
	static T LoadTable<T>(T table, string path) where T : NMB_Reader.CNMB
	{
		TextAsset txt = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if (txt == null || !table.Open_Bytes(txt.bytes))
		{
			Debug.LogError("NmbManager - " + path + " not loaded");
			return null;
		}
		return table;
	}

	public static NMB_Reader.CNMB_MISSION GetMission()
	{
		instance();
		return _instance._mission;
	}

	public static NMB_Reader.CNMB_TROPHY GetTrophy()
	{
		instance();
		return _instance._trophy;
	}

	/// <summary>
	/// True when the text holds a word of the bad-word table, in either language, whatever its case.
	/// </summary>
	public static bool IsNGWord(string text)
	{
		instance();
		if (_instance._ngWord == null || string.IsNullOrEmpty(text))
			return false;

		string lower = text.ToLowerInvariant();
		foreach (CommonVariables.CNGWORD word in _instance._ngWord.m_Container)
		{
			if (word.Korean.Length > 0 && lower.Contains(word.Korean.ToLowerInvariant()))
				return true;
			if (word.English.Length > 0 && lower.Contains(word.English.ToLowerInvariant()))
				return true;
		}
		return false;
	}

	/// <summary>
	/// The mission of that id, or an empty row (id 0) when there is none: callers compare the id.
	/// </summary>
	public static CommonVariables.CMISSION FindQuestId(int id)
	{
		NMB_Reader.CNMB_MISSION mission = GetMission();
		if (mission == null)
			return new CommonVariables.CMISSION();
		foreach (CommonVariables.CMISSION data in mission.m_Container)
		{
			if (data.Id == id)
				return data;
		}
		return new CommonVariables.CMISSION();
	}

	/// <summary>
	/// True when the mission gives a second award (a game slot) besides its stars.
	/// </summary>
	public static bool IsSecondAward(int id)
	{
		return GetCompleteUserScript(id) != 0;
	}

	/// <summary>
	/// The mission's second award (tier times 10), 0 for none or an unknown mission.
	/// </summary>
	public static int GetCompleteUserScript(int id)
	{
		CommonVariables.CMISSION mission = FindQuestId(id);
		return mission.Id == id ? mission.DataCompleteUserScript : 0;
	}

	/// <summary>
	/// True when the mission being played (BaseQuest.mission_id) is in the table and every one of
	/// its goals was met in the game.
	/// </summary>
	public static bool IsQuest()
	{
		BaseQuest quest = BaseQuest.instance();
		if (FindQuestId(quest.mission_id).Id != quest.mission_id)
			return false;
		foreach (RequestInfo goal in quest.GetGoals())
		{
			if (!goal.isRequest)
				return false;
		}
		return true;
	}
}
