/*
 * Mission state kept in one shared BaseQuest returned by instance(): the current mission id and
 * game settings, goal and quest request lists, pending rewards, and the rewards for the mission
 * being played. Reward entries are built from the mission NmbManager finds by id, using
 * first-clear or retry values depending on its Goal flag. SetNowReward fills _now_reward, and
 * GetFirstInfo and GetSecondInfo read back its first and second entries. SendUpdateQuestComplete
 * sets a mission's Goal to 1 and saves through PPData. The lists exist only after Init, which
 * instance() runs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An id with a flag. AddQuest and AddGoal create entries with the flag false, and SetGoalsRequest
/// sets the flag on every goal.
/// </summary>
public class RequestInfo {
    public int id;
    public bool isRequest;

    public RequestInfo()
    {
        id = 0;
        isRequest = false;
    }
}

/// <summary>
/// complete_user_script holds a number as text; GetSecondInfo parses it back.
/// </summary>
public class RewardInfo {
    public int quest_id;
    public int item_id;
    public int val;
    public string complete_user_script;

    public RewardInfo()
    {
        item_id = 0;
        quest_id = 0;
        val = 0;
        complete_user_script = string.Empty;
    }
}

public class QuestFirstInfo {
    public REWORD_TYPE type;
    public int val;

    public QuestFirstInfo()
    {
        type = REWORD_TYPE.STAR;
        val = 0;
    }
}

public class QuestSecondInfo {
    public GAMESLOT_TYPE type;
    public CM_GAMEINDEX index;
    public string complete_user_script;

    public QuestSecondInfo()
    {
        type = GAMESLOT_TYPE.ROCK;
        index = CM_GAMEINDEX.RUN100;
        complete_user_script = string.Empty;
    }
}

public class BaseQuest
{
    static BaseQuest _instance = null;

    /// <summary>
    /// -1 after clear and 0 after Init_Mission. isMissionMode and Check_ExistenceMission both treat
    /// any value of 0 or below as "no mission".
    /// </summary>
    public int mission_id = -1;

    public int                      gameIndex;
    public int                      gameMode;
    public int                      dataType;
    public int                      stamina_cost;

    public string                   desc;
    public List<RewardInfo>         complete;
    public List<RequestInfo>        req_goals;
    public List<RequestInfo>        req_quests;
    public List<RewardInfo>         reward_lists;
    public List<RewardInfo>         _now_reward;

    public BaseQuest()
    { }

    public void DisplayInfo()
    {
        Debug.Log("--------- Quest Info -----------");
        Debug.Log("mission_id\t\t=" + mission_id);
        Debug.Log("gameIndex\t\t=" + gameIndex);
        Debug.Log("gameMode\t\t=" + gameMode);
        Debug.Log("dataType\t\t\t=" + dataType);
        Debug.Log("stamina_cost\t=" + stamina_cost);
        Debug.Log("desc           \t \t=" + desc);
        Debug.Log("-----------------------------------");
    }

    /// <summary>
    /// Creates the shared object and runs Init on the first call; later calls return the same
    /// object. A BaseQuest made with new has null lists until Init runs.
    /// </summary>
    public static BaseQuest instance()
    {
        if (_instance == null)
        {
            _instance = new BaseQuest();
            _instance.Init();
        }

        return _instance;
    }

    /// <summary>
    /// complete is not recreated here, so a second Init call appends another 45 entries;
    /// FindQuestComplete keeps returning the first match for an id.
    /// </summary>
    public void Init()
    {
        clear();

        req_goals = new List<RequestInfo>();
        ClearGoals();

        req_quests = new List<RequestInfo>();
        ClearQuest();

        reward_lists = new List<RewardInfo>();
        ClearReward();

        _now_reward = new List<RewardInfo>();
        ClearNowReward();
        
        Templist(); 
    }
    
    public bool isMissionMode()
    {
        if(mission_id <= 0)
            return false;
        return true;
    }

    public void clear()
    {
        mission_id = -1;
        gameMode = 0;
        gameIndex = 0;
        dataType = -1;
    }

    /// <summary>
    /// Returns the stored entry of the id; null means the id is not in the list.
    /// </summary>
    public RewardInfo FindQuestComplete(int quest_id_)
    { 
        for(int i = 0 ; i < complete.Count ; i ++ )
        {
            if(complete[i].quest_id == quest_id_)
                return complete[i];
        }

        return null;
    } 

    /// <summary>
    /// Searches the mission table for mission_id. Returns null if the table is not loaded or no
    /// entry matches.
    /// </summary>
    public CommonVariables.CMISSION GetData()
    { 
        NMB_Reader.CNMB_MISSION pNMBMission = NmbManager.GetMission();
        if(pNMBMission == null) return null;

        foreach (CommonVariables.CMISSION mission_data in pNMBMission.m_Container) 
        {
            if(mission_data.Id == mission_id)
                return mission_data;
        }

        return null;
    }

    public void SetDataTypeToString(string type_)
    {
        if(type_.Equals(string.Empty) == true)
            return;
    }

    public void ClearGoals()
    {
        req_goals.Clear();
    }

    public void ClearQuest()
    {
        req_quests.Clear();
    }

    public void ClearReward()
    {
        reward_lists.Clear();
    }

    public void ClearNowReward()
    {
        _now_reward.Clear();
    }

    public List<RequestInfo> GetGoals()
    {
        return req_goals;
    }

    public void SetGoalsRequest(bool isRequest)
    {
        foreach (RequestInfo reqInfo in req_goals)
        {
            reqInfo.isRequest = isRequest;
        }
    }

    public void AddQuest(int id_)
    {
        RequestInfo add_quest_info = new RequestInfo();
        add_quest_info.id = id_;
        add_quest_info.isRequest = false;

        req_quests.Add(add_quest_info);
    }

    public void DelQuest(int id_)
    {
        for(int i = 0 ; i < req_quests.Count ; i ++)
        {
            if(id_ == req_quests[i].id)
                req_quests.RemoveAt(i);
        }
    }

    public int GetCountQuest()
    {
        return req_quests.Count;
    }

    public void AddGoal(int id_)
    {
        RequestInfo add_goal_info = new RequestInfo();
        add_goal_info.id = id_;
        add_goal_info.isRequest = false;

        req_goals.Add(add_goal_info);
    }

    public void ClearGoal()
    {
        req_goals.Clear();
    }

    public void DelGoal(int id_)
    {
        for(int i = 0 ; i < req_goals.Count ; i ++)
        {
            if(id_ == req_goals[i].id)
                req_goals.RemoveAt(i);
        }
    }

    public int GetCountGoal()
    {
        return req_goals.Count;
    }
    
    /// <summary>
    /// A Goal of 0 picks the first-clear item and amount; any other value picks the retry ones. An
    /// id mismatch is only logged, and the entry is still added under the found mission's id.
    /// </summary>
    public void AddReward(int id_)
    {
        RewardInfo add_reward_info = new RewardInfo();

        CommonVariables.CMISSION mission = NmbManager.FindQuestId(id_);

        if (id_ != mission.Id)
        {
            Debug.LogError("mision_.id is error : mission_.Id" + mission.Id + " quest.id=" + id_);
        }

        add_reward_info.quest_id = mission.Id;
        if (mission.Goal == 0)
        {
            add_reward_info.item_id = mission.DataSucessitemFirst;
            add_reward_info.val = mission.DataSucesssFirst;
        }
        else
        {
            add_reward_info.item_id = mission.DataSucessitemRetry;
            add_reward_info.val = mission.DataSucesssRetry;
        }

        if (reward_lists == null)
            reward_lists = new List<RewardInfo>();
        reward_lists.Add(add_reward_info);

    }

    /// <summary>
    /// Replaces the current rewards. On an id mismatch it returns with the list left empty.
    /// Otherwise it adds the main reward, sets gameMode to 0 only when DataMode is exactly
    /// "training mode" (1 otherwise), and adds a second entry only when a second award exists and
    /// its script number is above 0.
    /// </summary>
    public void SetNowReward(int id_)
    {
        Debug.Log("SetNowReward" );
        _now_reward.Clear();

        CommonVariables.CMISSION mission = NmbManager.FindQuestId(id_);

        if (id_ != mission.Id)
        {
            Debug.LogError("mision_.id is error : mission_.Id" + mission.Id + " quest.id=" + id_);
            return ;
        }

        RewardInfo add_reward_info = new RewardInfo();

        add_reward_info.quest_id = mission.Id;
        if (mission.Goal == 0)
        {
            add_reward_info.item_id = mission.DataSucessitemFirst;
            add_reward_info.val = mission.DataSucesssFirst;
        }
        else
        {
            add_reward_info.item_id = mission.DataSucessitemRetry;
            add_reward_info.val = mission.DataSucesssRetry;
        }

        if (reward_lists == null)
            reward_lists = new List<RewardInfo>();

        _now_reward.Add(add_reward_info);

		if(mission.DataMode.Equals("training mode")) gameMode = 0;
		else gameMode = 1;

        if (NmbManager.IsSecondAward(mission.Id))
        {
            int user_script = NmbManager.GetCompleteUserScript(mission.Id);
            if (user_script <= 0)
                return ;

            RewardInfo add_reward_info2nd = new RewardInfo();
            add_reward_info2nd.quest_id = mission.Id;
            add_reward_info2nd.item_id = 0;
            add_reward_info2nd.val = gameIndex;
            // The second entry stores the current gameIndex in val and the script number as
            // decimal text. For example, 23 becomes "23", which GetSecondInfo turns into slot type
            // 2.
            add_reward_info2nd.complete_user_script = string.Empty + user_script;

            _now_reward.Add(add_reward_info2nd);
        }
    }
    
	public void Clear_Mission()
	{
		ClearGoal();
	}

	/// <summary>
	/// Sets the id to 0, which still counts as no mission, then empties the goals.
	/// </summary>
	public void Init_Mission() {
		mission_id = 0;

		Clear_Mission();
	}

	public bool Check_ExistenceMission()
	{
		if (mission_id <= 0) 
			return false;
		return true;
	}

	/// <summary>
	/// Does nothing without a mission, or if the named tray object or its TrayMission component is
	/// missing; otherwise it starts or ends the tray's movement.
	/// </summary>
	public void ShowMission( bool isShow)
	{
		if (Check_ExistenceMission() == false)
			return;

		GameObject go = GameObject.Find("TrayMissionMgmt");
		if (!go) return;

		TrayMission trayMission = go.GetComponent<TrayMission>();
		if (!trayMission) return;
        
		if (isShow)
		{
			trayMission.StartMoving();
		}
		else
		{
			trayMission.EndMoving();
		}
	}        

    /// <summary>
    /// Adds 45 entries with ids 1000 to 1044. val is 1 when i % 5 is 0 or 1, and 0 otherwise: 1000
    /// and 1001 get 1, 1002 to 1004 get 0, and 1005 gets 1 again.
    /// </summary>
    public void Templist()
    {
        if(complete == null)
            complete = new List<RewardInfo>();

        for(int i = 0 ; i < 45 ; i ++ )
        {
            RewardInfo comp = new RewardInfo();
            comp.quest_id = 1000 + i ;

            if(i % 5 < 2)
            {
                 comp.val = 1 ;
            }
            else
            {
                 comp.val = 0;
            }
            complete.Add(comp);
        }
    }


    public List<RewardInfo> GetNowRewards()
    {
        return _now_reward;
    }


    /// <summary>
    /// The type is always STAR; only the amount comes from the first current reward.
    /// </summary>
    public QuestFirstInfo GetFirstInfo()
    {
        if(_now_reward.Count < 1 )
            return null;
        
        QuestFirstInfo ret = new QuestFirstInfo();
        RewardInfo now_reward_ = _now_reward[0];

        ret.type = REWORD_TYPE.STAR;
        ret.val = now_reward_.val;

        return ret;
    }

    /// <summary>
    /// Integer division by 10 gives the slot type, and the stored gameIndex becomes the game index.
    /// int.Parse needs digit text, which the second entry made by SetNowReward always has.
    /// </summary>
    public QuestSecondInfo GetSecondInfo()
    {
        if(_now_reward.Count < 2 )
            return null;
        
        QuestSecondInfo ret = new QuestSecondInfo();
        RewardInfo second_reward = _now_reward[1];
        int user_script = int.Parse(second_reward.complete_user_script);

        ret.type = (GAMESLOT_TYPE)(user_script / 10);
        ret.index = (CM_GAMEINDEX)second_reward.val;

        return ret;
    }

    /// <summary>
    /// The table position is the id minus 1000, so id 1005 uses position 5. A mission whose Goal is
    /// already 1 returns without saving; otherwise Goal is set to 1 and the data is saved.
    /// </summary>
    public void SendUpdateQuestComplete(int id_)
    {
        NMB_Reader.CNMB_MISSION pNMBMission = NmbManager.GetMission();

        if(pNMBMission == null) return;

        if( ((CommonVariables.CMISSION)pNMBMission.m_Container[id_ - 1000 ]).Goal == 1)
            return;
    
		((CommonVariables.CMISSION)pNMBMission.m_Container[id_ - 1000 ]).Goal = 1;

        PPData.instance().SaveData();
    }
}
