/*
 * Checks the quest, bad-word and trophy logic against the tables NmbManager loads: bad-word
 * lookup, quest completion lookup, rewards chosen by mission, adding and removing quests and goals
 * by id, the platform grade from trophy goals, and the mission tray. FreshTables throws away the
 * manager's singleton so the next access reloads the tables, which shows whether a completed quest
 * was saved.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class QuestTests : EngineTest
{
    static void FreshTables()
    {
        // Clearing the private static _instance makes instance() build a new manager that reads
        // the tables again.
        typeof(NmbManager).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        NmbManager.instance();
    }

    [Fact]
    public void BadWordsAreCaughtInEitherLanguage()
    {
        Assert.True(NmbManager.IsNGWord("You IDIOT"));
        Assert.True(NmbManager.IsNGWord("넌 바보야"));
        Assert.False(NmbManager.IsNGWord("Good race"));
        // An empty string is not matched by any bad word.
        Assert.False(NmbManager.IsNGWord(""));
    }

    [Fact]
    public void CompletedQuestIsFoundAndItsRewardsFollowTheMission()
    {
        BaseQuest quest = BaseQuest.instance();
        Assert.Equal(1001, quest.FindQuestComplete(1001).quest_id);
        Assert.Equal(1, quest.FindQuestComplete(1001).val);
        // An id missing from the completion list gives null, not an empty entry.
        Assert.Null(quest.FindQuestComplete(2000));

        quest.mission_id = 1001;
        quest.gameIndex = 0;
        // For mission 1001 in game 0 the first reward is worth 20, the game mode becomes 1 and the
        // second reward is a national slot.
        quest.SetNowReward(1001);
        Assert.Equal(20, quest.GetFirstInfo().val);
        Assert.Equal(1, quest.gameMode);
        Assert.Equal(GAMESLOT_TYPE.NATIONAL, quest.GetSecondInfo().type);

        quest.AddGoal(7);
        // Adding a goal does not make IsQuest true until the goals request is set.
        Assert.False(NmbManager.IsQuest());
        quest.SetGoalsRequest(true);
        Assert.True(NmbManager.IsQuest());

        // Completion is saved and comes back with the tables: the retry reward then applies.
        quest.SendUpdateQuestComplete(1001);
        FreshTables();
        Assert.Equal(1, NmbManager.FindQuestId(1001).Goal);
        // Only the completed quest 1001 comes back with Goal 1; quest 1000 stays at 0.
        Assert.Equal(0, NmbManager.FindQuestId(1000).Goal);
        quest.SetNowReward(1001);
        Assert.Equal(5, quest.GetFirstInfo().val);

        // An id the table lacks is logged and gives no reward.
        quest.SetNowReward(2000);
        // The assertion matches the logged line character for character, so the message and this
        // string must change together.
        Assert.Contains("Error: mision_.id is error : mission_.Id0 quest.id=2000", EngineHost.Log);
        Assert.False(NmbManager.IsSecondAward(2000));
    }

    [Fact]
    public void QuestsAndGoalsAreRemovedByTheirId()
    {
        BaseQuest quest = BaseQuest.instance();
        quest.AddQuest(1002);
        quest.AddQuest(1000);
        // DelQuest removes by id: 1000 was added second, and 1002 is left at index 0.
        quest.DelQuest(1000);
        Assert.Equal(1002, quest.req_quests[0].id);
        Assert.Equal(1, quest.GetCountQuest());
        quest.AddGoal(5);
        quest.AddGoal(0);
        // DelGoal(0) removes the goal whose id is 0, not the goal at index 0, so the goal with id
        // 5 remains.
        quest.DelGoal(0);
        Assert.Equal(5, quest.GetGoals()[0].id);
        Assert.Equal(1, quest.GetCountGoal());
    }

    [Fact]
    public void TrophyPointsWonGradeThePlatform()
    {
        Assert.Equal(0, BaseTrophy.instance().GetPlatformGrade());
        ((CommonVariables.CTROPHY)NmbManager.GetTrophy().m_Container[2]).Goal = 1;
        Assert.Equal(1, BaseTrophy.instance().GetPlatformGrade());
        // These rows belong to the loaded table, so setting every Goal to 1 changes what
        // GetPlatformGrade reads and gives 3.
        foreach (CommonVariables.CTROPHY t in NmbManager.GetTrophy().m_Container) t.Goal = 1;
        Assert.Equal(3, BaseTrophy.instance().GetPlatformGrade());
    }

    [Fact]
    public void MissionTrayShowsTheMissionPlayed()
    {
        var tray = new GameObject("TrayMissionMgmt");
        tray.AddComponent<UIPanel>();
        new GameObject("MissionText").AddComponent<SpriteText>().transform.parent = tray.transform;
        tray.AddComponent<TrayMission>();
        BaseQuest.instance().ShowMission(true);
        // With no mission set, ShowMission(true) leaves the tray hidden.
        Assert.False(tray.GetComponent<UIPanel>().IsShowing); // no mission, no tray
        BaseQuest.instance().mission_id = 1001;
        BaseQuest.instance().ShowMission(true);
        Assert.True(tray.GetComponent<UIPanel>().IsShowing);
        // The text comes from mission 1001's entry, written into the MissionText child found under
        // the tray.
        Assert.Equal("Win the 100 m", tray.transform.Find("MissionText").GetComponent<SpriteText>().Text);
    }
}
