using System;
using UnityEngine;
using Xunit;

public class TitleTests : StartTest
{
    static bool LeftTitle() { return EngineHost.RequestedScene == "Loading_Scenes"; }

    [Fact]
    public void FirstLaunchAppliesThePlayerLanguageAndShowsTheFirstGift()
    {
        StartServer();
        // With a PlayerLanguage preference of "fr", FRA is applied and the language popup is
        // skipped.
        PlayerPrefs.SetString("PlayerLanguage", "fr");
        GameSaveLoad.instance.Get_Data().star = 12;
        BuildTitle();
        Assert.True(RunUntil(() => Showing("gift_first_popup")));
        Assert.False(Showing("UI_Language_popup"));
        Assert.Equal("12", TextOf("gift_first_popup", "pay_text"));
        Assert.Equal(CM_LANGUAGE.FRA, Util_Language.instance.m_defaultLanguage);
        // The data is reloaded so the checks below read what was saved, not what is held in
        // memory.
        GameSaveLoad.instance.Load();
        Assert.Equal((int)CM_LANGUAGE.FRA, GameSaveLoad.instance.Get_Data().language);
        Assert.False(GameSaveLoad.instance.Get_Data().firstGame);

        Tap("gift_first_popup", "ok");
        Assert.True(RunUntil(LeftTitle));
        Assert.Equal("AddCharacter", BaseGame.loadState);
        // Signed in to the platform, then to the game server with that account.
        Assert.NotEqual(0L, Data_NetWork.instance.pp_id);
        Assert.NotEmpty(Data_NetWork.instance.auth_token);
    }

    [Fact]
    public void WithoutPlayerLanguageThePopupWaitsForOk()
    {
        StartServer();
        // Without a PlayerLanguage preference, the saved language is kept and the language popup
        // waits for OK.
        GameSaveLoad.instance.Get_Data().language = (int)CM_LANGUAGE.DEU;
        BuildTitle();
        Assert.True(RunUntil(() => Showing("UI_Language_popup")));
        // A full second passes, yet the gift popup still waits on OK in the language popup.
        EngineHost.RunFor(1f);
        Assert.False(Showing("gift_first_popup"));

        Tap("UI_Language_popup", "ok");
        Assert.True(RunUntil(() => Showing("gift_first_popup")));
        Assert.Equal(CM_LANGUAGE.DEU, Util_Language.instance.m_defaultLanguage);
    }

    [Fact]
    public void ServerGiftIsShownAndAddedThenMainMenu()
    {
        StartServer();
        Server.AddGift("Welcome back", 30);
        // Not a first launch and one slot created, so after the gift the title leads to menu_main
        // rather than AddCharacter.
        GameSaveLoad.instance.Get_Data().firstGame = false;
        GameSaveLoad.instance.Get_Data().slotCreateCount = 1;
        BuildTitle();
        Assert.True(RunUntil(() => Showing("gift_list_poup")));
        Assert.Equal("Welcome back", TextOf("gift_list_poup", "name_text"));
        Assert.Equal("30", TextOf("gift_list_poup", "pay_text"));
        Assert.False(LeftTitle());

        Tap("gift_list_poup", "ok");
        Assert.True(RunUntil(LeftTitle));
        Assert.Equal("menu_main", BaseGame.loadState);
        GameSaveLoad.instance.Load();
        // After loading, the saved data holds 30 stars.
        Assert.Equal(30, GameSaveLoad.instance.Get_Data().star);
    }

    [Fact]
    public void NoServerStillReachesTheNextScene()
    {
        // No server listens at this address, so login fails and the title still moves on.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", DeadUrl());
        GameSaveLoad.instance.Get_Data().firstGame = false;
        BuildTitle();
        Assert.True(RunUntil(LeftTitle));
        Assert.Equal("AddCharacter", BaseGame.loadState);
        // Tried at the login step, and once more at the gift step.
        Assert.Equal(2, EngineHost.Log.FindAll(l => l.StartsWith("Warning: Network_Mgmt login")).Count);
    }

    [Fact]
    public void RefusedGiftListIsRetriedOnceThenGivenUp()
    {
        StartServer();
        GameSaveLoad.instance.Get_Data().firstGame = false;
        // A session the server does not know: the gift list is refused.
        Data_NetWork.instance.auth_token = "stale";
        BuildTitle();
        Assert.True(RunUntil(LeftTitle));
        Assert.Equal(1, Data_NetWork.instance.netmgmt.retrycount);
        Assert.Equal("INVALID_AUTH_TOKEN", Data_NetWork.instance.errorMsg);
    }
}
