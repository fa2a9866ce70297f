/*
 * Drives finished races through the results screen and checks what each result sends, saves and
 * shows, and where each button leads. Each test sets up a race with Race and ends it with
 * RaceEnds. It then waits for the results panel before tapping anything. The base class supplies
 * the test game server, whose Logs and Storage the assertions read, and the engine host, whose
 * clock and log the timed steps depend on. A podium finish sends the result and shows only a next
 * button. A fourth place shows menu and replay instead, and replay costs one stamina through the
 * P_ID_PP_300 confirm popup.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests : ResultTest
{
    [Fact]
    public void PodiumRaceUploadsLogStorageAndPlatformThenShowsTheRowsAndNextGoesOn()
    {
        // The server has to be listening before the race ends, because the result is sent at that
        // point. Without a server the retry popup of the failed-server test appears instead.
        StartServer();
        Race("FreestyleModeBtn", 1, 6400, 6234, 6500, 0);
        RaceEnds();
        Assert.True(ResultsShown());

        // Exactly one game log is expected: game id 1, the record, rank 1, the player's name and
        // the locale code.
        GameServer.GameLog log = Assert.Single(Server.Logs);
        Assert.Equal((1L, 6234, 1, "Mina", "USA"), (log.game_id, log.record, log.rank, log.name, log.local_cd));
        // The saved character is the player's char_write output in base 64. The same text must
        // reach the server's storage under the log's member id, and also the local pp_storage file
        // named after the event, the pp id and the player.
        string chr = Util_Network.EncodeTo64(BaseGame.humanObj[Me]._playerAttrs.char_write());
        Assert.Equal(chr, Server.Storage[log.member_id]);
        Assert.Equal(chr, File.ReadAllText(Path.Combine(DataDir, "pp_storage", "FREESTYLE_" + Data_NetWork.instance.pp_id + "_Mina")));
        // Slot 0's saved record for event index 4 becomes the new best.
        Assert.Equal(6234, Util.Get_MyChrData(0)._my_record[4]);

        Assert.Equal(new[] { "Mina", "Ana", "Yuki", "Alexan." }, Enumerable.Range(1, 4).Select(p => Row(p, "04_PlayerName").GetComponent<SpriteText>().Text));
        Assert.Equal(new[] { "USA", "KOR", "CHN", "JPN" }, Enumerable.Range(1, 4).Select(p => Row(p, "02_nation").GetComponent<SpriteText>().Text));
        // Records are in hundredths of a second, so 6234 shows as 1:02.34. The fourth row shows
        // 0.00.
        Assert.Equal(new[] { "1:02.34", "1:04.00", "1:05.00", "0.00" }, Enumerable.Range(1, 4).Select(p => Row(p, "06_record").GetComponent<SpriteText>().Text));
        // Row states 3, 2, 2, 0 separate the winner, the other podium places and fourth place.
        Assert.Equal(new[] { 3, 2, 2, 0 }, Enumerable.Range(1, 4).Select(p => Row(p).GetComponent<UIStateToggleBtn>().ShownState));
        UIStateToggleBtn[] rewards = Enumerable.Range(1, 4).Select(p => Row(p, "07_OrReward").GetComponent<UIStateToggleBtn>()).ToArray();
        // The winner gets the world-record mark and second and third get medals. Fourth place's
        // reward is hidden.
        Assert.Equal(new[] { "wr", "medal", "medal" }, rewards.Take(3).Select(r => r.StateName));
        Assert.True(rewards[3].IsHidden());
        // Gold 3, and one each for the world record, the olympic record and the personal best.
        Assert.Equal("6", GameObject.Find("00_star_text").GetComponent<SpriteText>().Text);
        Assert.Equal(6, GameSaveLoad.instance.Get_Data().star);
        Assert.True(Shown("11_btn_next") && !Shown("11_btn_menu") && !Shown("11_btn_replay"));

        TapResult("11_btn_next");
        // The two half-second steps pin the timing. Within 0.5 s of tapping next the GUI camera is
        // off. By 1 s the stage is in scene state 11, the camera fade is at full alpha and the
        // results panel is hidden.
        EngineHost.RunFor(0.5f);
        Assert.False(iTweenCameraMgmt.GetInstance().GetGuiCamera().enabled);
        EngineHost.RunFor(0.5f);
        Assert.Equal(11, SceneStageManager.GetInstance().SceneState);
        Assert.Equal(1f, iTween.GetAlpha(GameObject.Find("CameraFade")));
        Assert.False(GameObject.Find("UI_PlayerList_Result_Prefab").GetComponent<UIPanel>().IsShowing);
        // State 11 brings on the awards under the UI camera; after their wait comes the ability view, whose replay plays the race again.
        Assert.True(iTweenCameraMgmt.GetInstance().GetGuiCamera().enabled);
        // The engine log is expected to hold this line once the rank data goes to
        // UI_Rankers_Prefab.
        Assert.Contains("Error: SendMessage setRankData has no receiver! (UI_Rankers_Prefab)", EngineHost.Log);
        // After 1.5 s more the ability view is still hidden, so RunUntil waits for it to appear.
        EngineHost.RunFor(1.5f);
        Assert.False(GameObject.Find("UI_Player_ability_Prefab").GetComponent<UIPanel>().IsShowing);
        Assert.True(RunUntil(() => Showing("UI_Player_ability_Prefab")));
        Assert.Contains("Error: SendMessage stop_moveAni has no receiver! (UI_Rankers_Prefab)", EngineHost.Log);
        Assert.Equal("Mina", TextOf("UI_Player_ability_Prefab", "name_text"));
        // Replay from the ability view goes through the same stamina confirm popup. It leaves 4
        // stamina and loads the swimming level on the next frame.
        Tap("UI_Player_ability_Prefab", "11_btn_replay");
        Tap("P_ID_PP_300", "ok");
        EngineHost.RunFrame(0.1f);
        Assert.Equal("Swimming", BaseGame.loadState);
        Assert.Equal(4, GameSaveLoad.instance.Get_Data().stamina[0]);
        // No message sent to the ability view or to the top-point panel may be logged as
        // unreceived.
        Assert.DoesNotContain(EngineHost.Log, l => l.Contains("(UI_Player_ability_Prefab)") || l.Contains("(UI_Toppoint_Prefab)"));
    }

    [Fact]
    public void TrainingRaceNextBringsTheAbilityViewUnderTheUiCamera()
    {
        // A mode 0 race with no server started still reaches the ability view under the UI camera,
        // and its menu button leads back to menu_main.
        Race("FreestyleModeBtn", 0, 6400, 6234, 6500, 0);
        RaceEnds();
        Assert.True(ResultsShown());
        TapResult("11_btn_next");
        Assert.True(RunUntil(() => Showing("UI_Player_ability_Prefab")));
        Assert.True(iTweenCameraMgmt.GetInstance().GetGuiCamera().enabled);
        Tap("UI_Player_ability_Prefab", "11_btn_menu");
        Assert.True(RunUntil(() => BaseGame.loadState == "menu_main"));
    }

    [Fact]
    public void FailedServerShowsTheRetryPopupAndOkTriesAgainThenMenuLeaves()
    {
        // DeadUrl gives an address where nothing is listening, so pointing GAME_SERVER_URL at it
        // makes the send fail.
        string url = DeadUrl();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        // Fourth, but a personal best: the result is still sent.
        Race("FreestyleModeBtn", 1, 6000, 6600, 6100, 6200);
        RaceEnds();
        // The failed send shows the retry popup P_ID_PP_600 and keeps the results hidden.
        Assert.True(RunUntil(() => GameObject.Find("P_ID_PP_600") && Showing("P_ID_PP_600")));
        Assert.False(Showing("UI_PlayerList_Result_Prefab"));

        // The server starts on the port of that same URL, so the retry from OK reaches it.
        StartServer(new Uri(url).Port);
        Tap("P_ID_PP_600", "ok");
        Assert.True(ResultsShown());
        // There is one log and one storage entry: the failed try left nothing, and OK sent the
        // result once.
        Assert.Single(Server.Logs);
        Assert.Single(Server.Storage);
        // A fourth place gets menu and replay but no next button.
        Assert.True(!Shown("11_btn_next") && Shown("11_btn_menu") && Shown("11_btn_replay"));

        TapResult("11_btn_menu");
        // The menu button leaves between 0.4 s and 0.6 s after the tap.
        EngineHost.RunFor(0.4f);
        Assert.NotEqual("menu_main", BaseGame.loadState);
        EngineHost.RunFor(0.2f);
        Assert.Equal("menu_main", BaseGame.loadState);
    }

    [Fact]
    public void ReplayAsksForStaminaAndSpendsItToRestart()
    {
        // Fourth and no personal best: nothing is sent.
        Race("FreestyleModeBtn", 1, 6000, 6600, 6100, 6200);
        // A saved best of 6500 means the 6600 record is no personal best. So nothing is sent and
        // the star count below is 0.
        BaseGame.humanObj[Me]._playerAttrs._my_record[4] = 6500;
        GameSaveData save = GameSaveLoad.instance.Get_Data();
        // The save object is kept so its stamina can be changed between taps.
        save.stamina[0] = 0;
        RaceEnds();
        Assert.True(ResultsShown());
        Assert.Equal("0", GameObject.Find("00_star_text").GetComponent<SpriteText>().Text);

        TapResult("11_btn_replay");
        EngineHost.RunFor(0.3f);
        // With no stamina, replay shows P_ID_PP_301, and its OK opens the stamina popup instead of
        // restarting.
        Assert.True(Showing("P_ID_PP_301"));
        Tap("P_ID_PP_301", "ok");
        Assert.True(RunUntil(() => Showing("11_stamina_poup")));

        save.stamina[0] = 5;
        TapResult("11_btn_replay");
        // Declining leaves stamina at 5. Accepting spends exactly one, taking 5 to 4, sets
        // BaseGame.isStaminainGame and loads the swimming level on the next frame.
        Tap("P_ID_PP_300", "no");
        TapResult("11_btn_replay");
        Tap("P_ID_PP_300", "ok");
        Assert.Equal(4, save.stamina[0]);
        Assert.True(BaseGame.isStaminainGame);
        EngineHost.RunFrame(0.1f);
        Assert.Equal("Swimming", BaseGame.loadState);
    }

    [Fact]
    public void DoubleTrapPlaysUnderItsHudThenTakesThePlacesShowsTheResultsAndReplays()
    {
        // Fourth and no personal best: the results show without the server.
        Race("DoubleModeBtn", 1, 9, 0, 4, 3);
        BaseGame.humanObj[Me]._playerAttrs._my_record[7] = 5;
        BaseGame.humanObj[Me]._playerAttrs._playerStats[(int)BASE_STATE.MND, (int)BASE_VALUE.NUM] = 1000; // no cool time
        foreach (playerObject player in BaseGame.humanObj) player._body.AddComponent<Animation>();
        GameObject platform = Make("honor_platform");
        // The game state is fetched before the starter exists, so the waits below can watch its
        // state and set counter from the first frame.
        DtrapGameState state = EventSceneTest.DoubleTrap().getManager().getGameState();
        Make("Game_Process").AddComponent<Starter>();

        // Play begins at ROUND_SHOT. 0.6 s later the event HUD is showing and the honour platform
        // is still inactive.
        Assert.True(RunUntil(() => state.state == GGameState.ROUND_SHOT));
        EngineHost.RunFor(0.6f);
        Assert.True(Showing("UI_Dtrap_Main_Prefab"));
        Assert.False(platform.active);
        // Two aims end the first set: nowSet moves to 1 and the second set's label becomes active.
        EventSceneTest.TapAim();
        EventSceneTest.TapAim();
        Assert.True(RunUntil(() => state.nowSet == 1));
        Assert.True(GameObject.Find("font_set2").active);

        // After the sets the results replace the HUD. The player's fourth-place row shows the
        // plain score 2.
        Assert.True(ResultsShown());
        Assert.False(Showing("UI_Dtrap_Main_Prefab"));
        Assert.Equal("2", Row(4, "06_record").GetComponent<SpriteText>().Text);

        TapResult("11_btn_replay");
        Tap("P_ID_PP_300", "ok");
        // Replay leaves two RESTART lines in the manager's log. After that the results hide and
        // the HUD returns.
        Assert.Equal(2, EngineHost.Log.Count(l => l == "[DtrapManager] RESTART"));
        Assert.True(RunUntil(() => !Showing("UI_PlayerList_Result_Prefab") && Showing("UI_Dtrap_Main_Prefab")));
    }
}
