using System.Linq;
using UnityEngine;
using Xunit;

public class InGameFlowTests : EventSceneTest
{
    static AudioSource Sound()
    {
        AssetBundleManager._assetBundle = new AssetBundle();
        AudioSource source = Make("Sound_mgmt").AddComponent<AudioSource>();
        source.gameObject.AddComponent<cm_sound>();
        return source;
    }

    static DtrapMain Dtrap()
    {
        Players(1, DtrapPlayerManager.ANI_STAY);
        var fonts = Make("game_font");
        Make("font_ready", fonts);
        Make("font_go", fonts);
        return Make("DtrapStarter").AddComponent<DtrapMain>();
    }

    [Fact]
    public void SceneCommandWaitsItsDelayThenTheDispatcherShowsTheBannerAndPlaysTheVoice()
    {
        AudioSource voice = Sound();
        var fonts = Make("game_font");
        Make("font_go", fonts);
        Make("font_2st", fonts);
        SceneStageManager stage = SceneStageManager.GetInstance();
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
        Assert.False(fonts.transform.Find("font_go").gameObject.active);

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
        cam.transform.position = new Vector3(10f, 0f, 0f);
        var hud = Make("UI_Dtrap_Main_Prefab");
        hud.AddComponent<UIPanel>();
        Transform target = Make("target", hud).transform;
        var info = Make("UI_Bottom_Info_Prefab");
        info.AddComponent<UIPanel>();
        Make("name", info).AddComponent<SpriteText>();
        Make("nation", info).AddComponent<SpriteText>();
        var ui = new UIPopupDelegate { _dtrapMain = main };

        ui.openMainUIMgmt();
        // 40 px left of and above the centre; sized by BAL 60: 60 * 0.0125 + 0.75.
        Assert.Equal(cam.ScreenToWorldPoint(new Vector3(440f, 360f, 0f)), target.position);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1f), target.localScale);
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
    public void ChangeStateSentToGameProcessReachesEachEventsManager()
    {
        Dtrap();
        foreach (var (game, starter) in new[] { (6, "KayakStarter"), (7, "DtrapStarter"), (8, "ArcStarter") })
        {
            BaseGame.gameIndex = game;
            if (game == 6) Make(starter).AddComponent<KayakMain>();
            if (game == 8) Make(starter).AddComponent<ArcMain>();
            GameObject process = Make("Game_Process");
            process.AddComponent<Starter>();
            EngineHost.RunFrame(0.01f);
            process.SendMessage("Change_state", GAME_STATE.AWARDS_INIT);
            process.SendMessage("Change_state", GAME_STATE.ABILITY_INIT);
            process.SendMessage("Change_state", GAME_STATE.RETRYWAIT);
            process.SendMessage("SetGGameState", GGameState.ROUND_GO);
        }
        foreach (string manager in new[] { "[KayakManager] ", "[DtrapManager] ", "[ArcManager] " })
            foreach (string state in new[] { "AWARDS_INIT", "ABILITY_INIT", "RESTART" })
                Assert.Contains(manager + state, EngineHost.Log);
        // Only the kayak takes a state straight from the router.
        Assert.Contains("[KayakManager] ROUND_GO", EngineHost.Log);
        Assert.DoesNotContain("[ArcManager] ROUND_GO", EngineHost.Log);
    }

    [Fact]
    public void ProcessCheckShowsAPendingRewardFirstThenTheMissionElseTheTotalResult()
    {
        BaseGame.gameIndex = 8;
        Make("ArcStarter").AddComponent<ArcMain>();
        GameObject process = Make("Game_Process");
        process.AddComponent<Starter>();
        Make("UI_RewardsPopup_Prefab");
        EngineHost.RunFrame(0.01f);
        System.Func<string, bool> sent = method => EngineHost.Log.Contains("Error: SendMessage " + method + " has no receiver! (UI_RewardsPopup_Prefab)");

        BaseGame.isSetReward[2] = 1;
        BaseQuest.instance().mission_id = 1000;
        process.SendMessage("Change_state", GAME_STATE.PROCESS_CHECK);
        EngineHost.RunFor(0.9f);
        Assert.False(sent("Set_RewardStarType"));
        EngineHost.RunFor(0.2f);
        Assert.True(sent("Set_RewardStarType"));
        Assert.False(sent("Set_MissionSuccessReward"));

        BaseGame.isSetReward[2] = 0;
        process.SendMessage("Change_state", GAME_STATE.PROCESS_CHECK);
        Assert.True(sent("Set_MissionSuccessReward"));

        BaseQuest.instance().mission_id = 0;
        process.SendMessage("Change_state", GAME_STATE.PROCESS_CHECK);
        EngineHost.RunFor(1.9f);
        Assert.DoesNotContain("[ArcManager] TOTAL_RESULT", EngineHost.Log);
        EngineHost.RunFor(0.2f);
        Assert.Contains("[ArcManager] TOTAL_RESULT", EngineHost.Log);
    }
}
