/*
 * Drives in-game flows of the event scenes on the engine host's simulated clock. It covers
 * scene-stage commands that fire after their wait, the popup delegate that lays out the
 * double-trap HUD and bottom info, state changes routed by the Starter on Game_Process to each
 * event's manager, and the messages that follow a process check. Each test builds only the named
 * objects the code looks up, advances time with RunFor or RunFrame, then reads panels, texts and
 * the log. A target object with no component taking a message leaves a "has no receiver" error in
 * the log, which the tests count as proof the message was sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InGameFlowTests : EventSceneTest
{
    /// <summary>
    /// Sets a fresh asset bundle on the loader, then builds the sound manager object with an
    /// AudioSource and cm_sound. Tests read the clips it played from the source's played list.
    /// </summary>
    static AudioSource Sound()
    {
        AssetBundleManager._assetBundle = new AssetBundle();
        AudioSource source = Make("Sound_mgmt").AddComponent<AudioSource>();
        source.gameObject.AddComponent<cm_sound>();
        return source;
    }

    /// <summary>
    /// Puts one player in the stay animation before the double-trap scene is built, so humanObj[0]
    /// exists for the tests that read it.
    /// </summary>
    static DtrapMain Dtrap()
    {
        Players(1, DtrapPlayerManager.ANI_STAY);
        return DoubleTrap();
    }

    [Fact]
    public void SceneCommandWaitsItsDelayThenTheDispatcherShowsTheBannerAndPlaysTheVoice()
    {
        AudioSource voice = Sound();
        var fonts = Make("game_font");
        Make("font_go", fonts);
        Make("font_2st", fonts);
        SceneStageManager stage = SceneStageManager.GetInstance();
        // The last argument is the wait before a command runs. Go, with 0.5 s, plays between 0.4 s
        // and 0.6 s, ahead of this ready command with 1 s, so push order does not set play order.
        stage.PushOneStageCommand(ESceneCommand.ShowUIImgFont, (int)EUICommandSubType.ImgFontUISetReady, 2f, 1f);
        stage.PushOneStageCommand(ESceneCommand.ShowUIImgFont, (int)EUICommandSubType.ImgFontUIGo, 0f, 0.5f);

        EngineHost.RunFor(0.4f);
        Assert.Empty(voice.played);
        EngineHost.RunFor(0.2f);
        Assert.Equal(new[] { "voice_go" }, voice.played);
        Assert.True(fonts.transform.Find("font_go").gameObject.active);
        EngineHost.RunFor(0.5f);
        Assert.Equal(new[] { "voice_go", "voice_second_trial" }, voice.played);
        Assert.True(fonts.transform.Find("font_2st").gameObject.active);
        // Showing the next banner turns the earlier one off.
        Assert.False(fonts.transform.Find("font_go").gameObject.active);

        // ShowUIGame does not take an image-font subtype, so its handler logs an error carrying
        // the subtype's value, 5 for ImgFontUIGo.
        stage.PushOneStageCommand(ESceneCommand.ShowUIGame, (int)EUICommandSubType.ImgFontUIGo, 0f, 0f);
        EngineHost.RunFrame(0.1f);
        Assert.Contains("Error: ======= Error - CommandShowUIGame - SubType : 5", EngineHost.Log);
    }

    [Fact]
    public void PopupDelegateBuildsTheDoubleTrapHudOnceAShowAndFillsTheBottomInfo()
    {
        BaseGame.gameIndex = 7;
        DtrapMain main = Dtrap();
        BaseChar shooter = BaseGame.humanObj[0]._playerAttrs;
        shooter._playerStats[(int)BASE_STATE.BAL, (int)BASE_VALUE.EXPNOW] = 60;
        shooter._playerName = "Mina";
        shooter._nationality = 1;
        Camera cam = GuiCamera();
        // The camera is moved off the origin, so the target's expected position only matches if it
        // is mapped through this camera's ScreenToWorldPoint.
        cam.transform.position = new Vector3(10f, 0f, 0f);
        Transform target = GameObject.Find("UI_Dtrap_Main_Prefab").transform.Find("target");
        var info = Make("UI_Bottom_Info_Prefab");
        info.AddComponent<UIPanel>();
        Make("name", info).AddComponent<SpriteText>();
        Make("nation", info).AddComponent<SpriteText>();
        var ui = new UIPopupDelegate { _dtrapMain = main };

        ui.openMainUIMgmt();
        // 40 px left of and above the centre; sized by BAL 60: 60 * 0.0125 + 0.75.
        Assert.Equal(cam.ScreenToWorldPoint(new Vector3(440f, 360f, 0f)), target.position);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1f), target.localScale);
        // The layout runs once per show. A second open with no hide leaves the reset scale as it
        // is, and after hideMainUIMgmt the next open scales the target again.
        target.localScale = Vector3.one;
        ui.openMainUIMgmt();
        Assert.Equal(Vector3.one, target.localScale);
        ui.hideMainUIMgmt();
        ui.openMainUIMgmt();
        Assert.Equal(new Vector3(1.5f, 1.5f, 1f), target.localScale);

        ui.openBottomInfoUI();
        Assert.Equal("Mina", info.transform.Find("name").GetComponent<SpriteText>().Text);
        Assert.Equal("USA", info.transform.Find("nation").GetComponent<SpriteText>().Text);
    }

    [Fact]
    public void ChangeStateSentToGameProcessReachesEachEventsManagerAndItsUi()
    {
        GameObject platform = Make("honor_platform");
        GuiCamera();
        GameObject arc = ArcHud();
        var kayak = Make("UI_Kayak_Main_Prefab");
        kayak.AddComponent<UIPanel>();
        Make("record", kayak).AddComponent<SpriteText>();
        foreach (string panel in new[] { "UI_Rankers_Prefab", "UI_PlayerList_Result_Prefab", "UI_Player_ability_Prefab" }) Make(panel);
        // Each game index is paired with the HUD its event shows. Double trap builds its own HUD,
        // so its entry is null and the panel is found by name after the first frame.
        foreach (var (game, hud) in new[] { (7, null), (6, kayak), (8, arc) })
        {
            BaseGame.gameIndex = game;
            // Each event's main finds the platform of its scene and starts its match in its own event.
            platform.active = true;
            if (game == 7) Dtrap(); else if (game == 6) Make("KayakStarter").AddComponent<KayakMain>(); else Make("ArcStarter").AddComponent<ArcMain>();
            GameObject process = Make("Game_Process");
            process.AddComponent<Starter>();
            EngineHost.RunFrame(0.01f);
            GameObject shown = hud ?? GameObject.Find("UI_Dtrap_Main_Prefab");
            Assert.True(shown.GetComponent<UIPanel>().IsShowing);
            // AWARDS_INIT keeps the honor platform on; ABILITY_INIT and then RETRYWAIT turn it off
            // and bring the HUD back, in all three events.
            process.SendMessage("Change_state", GAME_STATE.AWARDS_INIT);
            Assert.True(platform.active);
            process.SendMessage("Change_state", GAME_STATE.ABILITY_INIT);
            process.SendMessage("Change_state", GAME_STATE.RETRYWAIT);
            Assert.False(platform.active);
            Assert.True(shown.GetComponent<UIPanel>().IsShowing);
            process.SendMessage("SetGGameState", GGameState.ROUND_GO);
        }
        // The awards bring the top five, the abilities their view; a restart brings the HUD back.
        foreach (string sent in new[] { "setRankData has no receiver! (UI_Rankers_Prefab)", "initAbilityData has no receiver! (UI_Player_ability_Prefab)" })
            Assert.Equal(3, EngineHost.Log.Count(l => l == "Error: SendMessage " + sent));
        Assert.Equal("3", arc.transform.Find("arrow_cnt").GetComponent<SpriteText>().Text);
        Assert.Equal("0.00", kayak.transform.Find("record").GetComponent<SpriteText>().Text);
        // Only the kayak takes a state straight from the router.
        Assert.Contains("[KayakManager] ROUND_GO", EngineHost.Log);
        Assert.DoesNotContain("[ArcManager] ROUND_GO", EngineHost.Log);
    }

    [Fact]
    public void ProcessCheckShowsAPendingRewardFirstThenTheMissionElseTheTotalResult()
    {
        StartMatch("ArcheryModeBtn");
        Application.LoadLevel(BaseGame.loadState);
        ArcHud();
        Make("UI_PlayerList_Result_Prefab");
        Make("ArcStarter").AddComponent<ArcMain>();
        GameObject process = Make("Game_Process");
        process.AddComponent<Starter>();
        Make("UI_RewardsPopup_Prefab");
        EngineHost.RunFrame(0.01f);
        // True once the named method has been sent to the rewards popup, read from its "has no
        // receiver" log line.
        System.Func<string, bool> sent = method => EngineHost.Log.Contains("Error: SendMessage " + method + " has no receiver! (UI_RewardsPopup_Prefab)");

        // A pending reward in slot 2 goes before the mission. It is sent after about a second (not
        // by 0.9 s, yes by 1.1 s), and the mission message is not sent with it.
        BaseGame.isSetReward[2] = 1;
        BaseQuest.instance().mission_id = 1000;
        process.SendMessage("Change_state", GAME_STATE.PROCESS_CHECK);
        EngineHost.RunFor(0.9f);
        Assert.False(sent("Set_RewardStarType"));
        EngineHost.RunFor(0.2f);
        Assert.True(sent("Set_RewardStarType"));
        Assert.False(sent("Set_MissionSuccessReward"));

        // With no pending reward and the mission id still set, the mission message goes at once,
        // with no clock run.
        BaseGame.isSetReward[2] = 0;
        process.SendMessage("Change_state", GAME_STATE.PROCESS_CHECK);
        Assert.True(sent("Set_MissionSuccessReward"));

        // With neither a reward nor a mission, the total result list is sent between 1.9 s and 2.1
        // s after the check.
        BaseQuest.instance().mission_id = 0;
        process.SendMessage("Change_state", GAME_STATE.PROCESS_CHECK);
        const string results = "Error: SendMessage setListData has no receiver! (UI_PlayerList_Result_Prefab)";
        EngineHost.RunFor(1.9f);
        Assert.DoesNotContain(results, EngineHost.Log);
        EngineHost.RunFor(0.2f);
        Assert.Contains(results, EngineHost.Log);
    }
}
