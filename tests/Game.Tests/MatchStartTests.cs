/*
 * Plays whole matches against the test server. Other members sign in, store a character and post a
 * game log, so the player's match lines up with them. A double-trap match is played to its results
 * with one shot, and the results lead to the ability view, whose menu button ends the match and
 * whose replay restarts it. Each start spends one stamina point, and with none left a pick opens
 * the stamina popup and starts nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchStartTests : ResultTest
{
    /// <summary>Other members' devices: each signed in, kept its character in the storage and sent a log of the game.</summary>
    static void Rivals(params (string name, int record)[] rivals)
    {
        Network_Mgmt net = Util_Network.Get_Network_Mgmt();
        foreach (var rival in rivals)
        {
            // Each rival gets a pp_id built from its record and an empty token, so Check_AutoLogin
            // signs it in afresh; rival records must therefore differ.
            Data_NetWork.instance.pp_id = 9000 + rival.record;
            Data_NetWork.instance.auth_token = string.Empty;
            net.Check_AutoLogin();
            Assert.True(RunUntil(() => net.netstate == NET_STATE.AUTO_SUCCESS));
            net.Request_Storage_Save(Util_Network.EncodeTo64(new BaseChar { _playerName = rival.name }.char_write()));
            Assert.True(RunUntil(() => net.net_process == NET_PROCESS.SUCCESS));
            // The posted record is the figure the result row shows for that rival.
            net.Request_GameLog_Add(0, rival.record, 1, "", rival.name, 0);
            Assert.True(RunUntil(() => net.net_process == NET_PROCESS.SUCCESS));
        }
        // Emptied again so the player's own session signs in anew.
        Data_NetWork.instance.auth_token = string.Empty;
    }

    /// <summary>The double-trap scene of the match started, played to its results with one shot.</summary>
    static void PlayDoubleTrap()
    {
        Application.LoadLevel("DoubleTrap");
        ResultScene(BaseGame.playerMaxCout);
        DtrapGameState state = EventSceneTest.DoubleTrap().getManager().getGameState();
        Make("Game_Process").AddComponent<Starter>();
        // Waits for the round to reach the shot, then gives the aim 0.6 s before the tap that ends
        // the match.
        Assert.True(RunUntil(() => state.state == GGameState.ROUND_SHOT));
        EngineHost.RunFor(0.6f);
        EventSceneTest.TapAim();
        Assert.True(ResultsShown());
    }

    [Fact]
    public void TrainingDoubleTrapLinesUpWithOtherMembersAndAfterItsResultsTheAbilityViewGoesBackToTheMenu()
    {
        StartServer();
        Rivals(("Ana", 15), ("Yuki", 12), ("Alexandrina", 9));
        StartMatch("DoubleModeBtn", 0);
        Assert.Equal("DoubleTrap", BaseGame.loadState);
        Assert.Equal(19, GameSaveLoad.instance.Get_Data().stamina[0]);
        Assert.Equal(new[] { "Ana", "Yuki", "Alexandrina" }, new[] { 1, 2, 3 }.Select(i => BaseGame.humanObj[i]._playerAttrs._playerName));

        PlayDoubleTrap();
        // Rows 1 to 3 carry the rivals' records and row 4 the player's one shot.
        Assert.Equal(new[] { "15", "12", "9", "1" }, new[] { 1, 2, 3, 4 }.Select(p => Row(p, "06_record").GetComponent<SpriteText>().Text));

        // Training goes on to the ability view of the player's character, whose menu leaves.
        Assert.True(Shown("11_btn_next") && !Shown("11_btn_menu"));
        TapResult("11_btn_next");
        Assert.True(RunUntil(() => Showing("UI_Player_ability_Prefab")));
        BaseChar me = Util.Get_MyChrData(0);
        Assert.Equal(me._playerName, TextOf("UI_Player_ability_Prefab", "name_text"));
        Assert.Equal(me._playerStats[(int)BASE_STATE.STR, (int)BASE_VALUE.NUM].ToString(), TextOf("UI_Player_ability_Prefab", "str_text"));
        Tap("UI_Player_ability_Prefab", "11_btn_menu");
        Assert.Equal("menu_main", BaseGame.loadState);
        // No message to the ability view lacked a receiver, so each one sent there was handled.
        Assert.DoesNotContain(EngineHost.Log, l => l.Contains("(UI_Player_ability_Prefab)"));
    }

    [Fact]
    public void OlympicDoubleTrapWinnerGoesFromTheAwardsToTheAbilityViewWhoseReplayRestartsTheMatch()
    {
        StartServer();
        StartMatch("DoubleModeBtn", 1);
        PlayDoubleTrap();
        Assert.True(Shown("11_btn_next") && !Shown("11_btn_replay"));
        TapResult("11_btn_next");
        Assert.True(RunUntil(() => Showing("UI_Player_ability_Prefab")));
        // The olympic path goes through the awards, whose rank data send shows in the log.
        Assert.Contains("Error: SendMessage setRankData has no receiver! (UI_Rankers_Prefab)", EngineHost.Log);

        Tap("UI_Player_ability_Prefab", "11_btn_replay");
        // Replay needs the popup's ok before the double-trap manager restarts and a second stamina
        // point is spent.
        Tap("P_ID_PP_300", "ok");
        Assert.Contains("[DtrapManager] RESTART", EngineHost.Log);
        Assert.True(RunUntil(() => !GameObject.Find("UI_Player_ability_Prefab").GetComponent<UIPanel>().IsShowing && Showing("UI_Dtrap_Main_Prefab")));
        Assert.Equal(18, GameSaveLoad.instance.Get_Data().stamina[0]);
    }

    [Fact]
    public void PickWithNoStaminaOpensTheStaminaPopupAndStartsNothing()
    {
        MenuSceneTest.Menu(0);
        GameSaveLoad.instance.Get_Data().stamina[0] = 0;
        EngineHost.RunFor(2.1f);
        ShopScene.Tap(GameObject.Find("00_btn_play"));
        EngineHost.RunFor(1f);
        Assert.Equal(CM_MENU.GAME_SELECT, BaseMenu.menuIndex);
        Assert.True(Showing("menu_modeSelect_panel"));

        ShopScene.Tap(GameObject.Find("DoubleModeBtn"));
        EngineHost.RunFor(1f);
        Assert.True(Showing("11_stamina_poup"));
        // loadState stays null and gameIndex stays 0: no match was set up.
        Assert.Null(BaseGame.loadState);
        Assert.Equal(0, BaseGame.gameIndex);
        Assert.Equal(0, GameSaveLoad.instance.Get_Data().stamina[0]);
    }
}
