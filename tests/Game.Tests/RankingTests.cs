/*
 * Builds the ranking menu's named objects in a bare scene, fills the server with game logs through
 * the same login and log requests the results screen makes, then opens the menu and reads back the
 * board texts, flags, prefabs used and panel states. Row and Prefab build the rows the menu fills,
 * BuildRanking wires the menu and its four prefabs, SendLog logs in as each member in turn, and
 * OpenRanking opens the menu the way the main menu does. The social and top-five tests use Match
 * to set the static game state those components read at a race's end.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static ShopScene;

/// <summary>
/// The world ranking (menu_ranking on the game server stand-in), the social share and the top-five
/// board, with the scene objects they look up.
/// </summary>
public class RankingTests : StartTest
{
    /// <summary>
    /// The flag toggles use these codes as their states, so a flag's StateName reads as the
    /// nation's code; index 1, USA, is the player's own nationality.
    /// </summary>
    static readonly string[] Nations = { "KOR", "USA", "CHN" };
    /// <summary>
    /// Read in this order by RowTexts, after the number and name: gold, silver, bronze, total.
    /// </summary>
    static readonly string[] Medals = { "05_gold_text", "06_silver_text", "07_bronze_text", "08_total_text" };

    /// <summary>A board row: a button holding its number, flag, name and medal texts.</summary>
    static GameObject Row(GameObject row, string nameText, bool flag)
    {
        Ui<SpriteText>("01_num_text", row);
        // Only national rows carry a flag; character rows are built with flag false.
        if (flag) Ui<UIStateToggleBtn>("02_flags", row).GetComponent<UIStateToggleBtn>().states = Nations;
        Ui<SpriteText>(nameText, row);
        foreach (string m in Medals) Ui<SpriteText>(m, row);
        return row;
    }

    static GameObject Prefab(string name, string nameText, bool flag)
    {
        GameObject prefab = Make(name);
        // Each prefab holds its row under ranking_item_button, the child the national test taps.
        Row(Ui<UIButton>("ranking_item_button", prefab), nameText, flag);
        return prefab;
    }

    /// <summary>The ranking menu's objects, the sound and the main menu's object; the player's character (slot 0) is American.</summary>
    static void BuildRanking()
    {
        // A fresh asset bundle and the sound objects are made before anything that may load from
        // them.
        AssetBundleManager._assetBundle = new AssetBundle();
        BuildSound();
        // menu_cmd is the object that receives GoHome after the error popup's OK.
        Make("menu_cmd");
        Data_NetWork.instance.netmgmt = Util_Network.Get_Network_Mgmt();
        Data_NetWork.instance.ppmgmt = Util_Network.Get_PP_Mgmt();
        // English popup texts are loaded, and the no-data and network error messages asserted
        // below are read from them.
        Util_Language.instance.Init_Localization_Text(CM_TEXT.POPUP, CM_LANGUAGE.ENG);
        GameSaveLoad.instance.Get_Data().slotname[0] = "c0";
        // The character saved under slot 0's name has nationality 1, so the viewer's own nation is
        // USA.
        Util.Save_playerData("c0", new BaseChar { _nationality = 1 });

        GameObject nation = Ui<UIPanel>("00_national_rank");
        GameObject top = Make("00_topbar", nation);
        Ui<SpriteText>("01_week_text", top);
        // The week toggle's states are the week numbers "01" to "05"; its StateName is checked
        // against the week of the month.
        Ui<UIStateToggleBtn>("02_week_toggle", top).GetComponent<UIStateToggleBtn>().states = new[] { "01", "02", "03", "04", "05" };
        GameObject middle = Make("01_middlebar", nation);
        // The national panel's bottom bar is a full row with a flag, filled with the viewer's own
        // nation.
        Row(Ui<UIButton>("02_buttonbar", nation), "04_national_text", true);
        Ui<SpriteText>("00_message_text", Make("03_nodata", nation));
        Ui<UISlider>("02_nationalscrollbar");
        Ui<UISlider>("02_chrscrollbar");
        GameObject chr = Ui<UIPanel>("01_chracter_rank");
        top = Make("00_topbar", chr);
        Ui<UIButton>("00_back_img", top);
        Ui<UIStateToggleBtn>("01_flags", top).GetComponent<UIStateToggleBtn>().states = Nations;
        Ui<SpriteText>("02_national_text", top);
        Row(Make("02_buttonbar", chr), "04_chr_text", false);

        var ranking = Make("menu_ranking").AddComponent<menu_ranking>();
        ranking.national_list = Ui<UIScrollList>("national_list", middle).GetComponent<UIScrollList>();
        // The character list is added to an object that already has a BoxCollider.
        ranking.chr_list = Ui<BoxCollider>("chr_list", chr).AddComponent<UIScrollList>();
        ranking.ranking_national_my = Prefab("ranking_national_my", "04_national_text", true);
        ranking.ranking_national_other = Prefab("ranking_national_other", "04_national_text", true);
        ranking.ranking_chr_my = Prefab("ranking_chr_my", "04_chr_text", false);
        // The my and other prefabs decide which rows show as the viewer's; clones carry the name
        // plus "(Clone)", which the tests assert.
        ranking.ranking_chr_other = Prefab("ranking_chr_other", "04_chr_text", false);
        // One frame at 30 fps lets the menu find its objects before it is opened.
        EngineHost.RunFrame(1f / 30f);
    }

    /// <summary>A member (platform id) logs in and sends a game's result, as the results screen does.</summary>
    void SendLog(long ppId, string name, int nationality, int rank)
    {
        Network_Mgmt net = Util_Network.Get_Network_Mgmt();
        // Clearing the token makes Check_AutoLogin log in again as the pp_id just set, so each
        // call sends a log for a different member.
        Data_NetWork.instance.auth_token = "";
        Data_NetWork.instance.pp_id = ppId;
        net.Check_AutoLogin();
        Assert.True(RunUntil(() => net.netstate == NET_STATE.AUTO_SUCCESS));
        net.Request_GameLog_Add(1, 1000, rank, "", name, nationality);
        // Each request is awaited, so the logs reach the server in the order they are sent.
        Assert.True(RunUntil(() => net.net_process == NET_PROCESS.SUCCESS));
    }

    /// <summary>The ranking menu opened as the main menu opens it.</summary>
    static void OpenRanking()
    {
        BaseMenu.menuIndex = CM_MENU.RANKING;
        GameObject.Find("menu_ranking").SendMessage("Set_RankingStep");
        // The network popup is shown while the menu waits for its answer; the national test checks
        // it is hidden once the board is showing.
        Popup_Util.View_NetWorkPopup();
    }

    static string[] RowTexts(GameObject row, string nameText)
    {
        // Reads num, name, gold, silver, bronze and total, in that order, from a row.
        return new[] { "01_num_text", nameText }.Concat(Medals).Select(n => Child(row, n).GetComponent<SpriteText>().Text).ToArray();
    }

    [Fact]
    public void NationalBoardShowsTheWeeksMedalsAndATapShowsThatNationsPlayers()
    {
        StartServer();
        BuildRanking();
        SendLog(1, "Kim", 0, 1);
        SendLog(2, "Park", 0, 1);
        SendLog(2, "Park", 0, 2);
        SendLog(3, "Li", 2, 3);
        SendLog(4, "Bob", 1, 1);
        SendLog(4, "Bob", 1, 2);
        SendLog(4, "Bob", 1, 2);
        // A log 8 days old is always before this week's Monday, which is at most 6 days back, so
        // Li's gold is left out and CHN shows 0 gold.
        Server.Logs.Add(new GameServer.GameLog { member_id = 3, name = "Li", local_cd = "CHN", rank = 1, time = DateTime.Now.AddDays(-8) });
        OpenRanking();
        Assert.True(RunUntil(() => Showing("00_national_rank")));
        Assert.False(GameObject.Find("P_ID_PP_601").GetComponent<UIPanel>().IsShowing);

        // Days since Monday: Sunday is 0, so (0 + 6) % 7 = 6 days back; Monday gives 0.
        DateTime monday = DateTime.Now.Date.AddDays(-(((int)DateTime.Now.DayOfWeek + 6) % 7));
        Assert.Equal(monday.ToString("yyyy.MM"), TextOf("00_topbar", "01_week_text"));
        // A Monday on the 15th gives (15 − 1) / 7 + 1 = 3, shown as "03".
        Assert.Equal(((monday.Day - 1) / 7 + 1).ToString("00"), Child(GameObject.Find("00_topbar"), "02_week_toggle").GetComponent<UIStateToggleBtn>().StateName);
        UIScrollList list = GameObject.Find("national_list").GetComponent<UIScrollList>();
        Assert.Equal(3, list.Count);
        // KOR has golds from Kim and Park, Park's silver, and 3 medals in all; it is ranked above
        // USA's 1 gold and 2 silvers.
        Assert.Equal(new[] { "1", "KOR", "2", "1", "0", "3" }, RowTexts(list.GetItem(0).gameObject, "04_national_text"));
        Assert.Equal(new[] { "2", "USA", "1", "2", "0", "3" }, RowTexts(list.GetItem(1).gameObject, "04_national_text"));
        Assert.Equal(new[] { "3", "CHN", "0", "0", "1", "1" }, RowTexts(list.GetItem(2).gameObject, "04_national_text"));
        // The last login was member 4 (Bob, USA), so the USA row uses the my prefab.
        Assert.Equal("ranking_national_my(Clone)", list.GetItem(1).gameObject.name);
        GameObject bar = Child(GameObject.Find("00_national_rank"), "02_buttonbar");
        Assert.Equal(new[] { "2", "USA", "1", "2", "0", "3" }, RowTexts(bar, "04_national_text"));
        Assert.Equal("USA", Child(bar, "02_flags").GetComponent<UIStateToggleBtn>().StateName);
        Assert.False(Child(GameObject.Find("00_national_rank"), "03_nodata").active);
        // With three nations in the list, the national scroll bar is hidden.
        Assert.True(GameObject.Find("02_nationalscrollbar").GetComponent<UISlider>().IsHidden());

        // KOR: the viewer (member 4) has no entry there, so its bar is hidden and the list shows six rows.
        ShopScene.Tap(Child(list.GetItem(0).gameObject, "ranking_item_button"));
        Assert.True(RunUntil(() => Showing("01_chracter_rank") && !GameObject.Find("00_national_rank").GetComponent<UIPanel>().IsShowing));
        GameObject chr = GameObject.Find("01_chracter_rank");
        UIScrollList players = GameObject.Find("chr_list").GetComponent<UIScrollList>();
        Assert.Equal("KOR", Child(chr, "02_national_text").GetComponent<SpriteText>().Text);
        // Park ranks above Kim: both have one gold, and Park adds a silver.
        Assert.Equal(new[] { "1", "Park", "1", "1", "0", "2" }, RowTexts(players.GetItem(0).gameObject, "04_chr_text"));
        Assert.Equal(new[] { "2", "Kim", "1", "0", "0", "1" }, RowTexts(players.GetItem(1).gameObject, "04_chr_text"));
        Assert.False(Child(chr, "02_buttonbar").active);
        Assert.Equal(12f, players.viewableArea.y);

        // Back, then the own nation through the bottom bar: the viewer's row is marked and his entry fills the bar.
        ShopScene.Tap(Child(chr, "00_back_img"));
        Assert.True(RunUntil(() => Showing("00_national_rank")));
        // Tapping the bottom bar opens the viewer's own nation without finding its row in the
        // list.
        ShopScene.Tap(bar);
        Assert.True(RunUntil(() => Showing("01_chracter_rank")));
        Assert.Equal("ranking_chr_my(Clone)", players.GetItem(0).gameObject.name);
        Assert.Equal(new[] { "1", "Bob", "1", "2", "0", "3" }, RowTexts(Child(chr, "02_buttonbar"), "04_chr_text"));
        Assert.Equal(10f, players.viewableArea.y);
    }

    [Fact]
    public void AnEmptyWeekShowsTheNoDataPanel()
    {
        StartServer();
        BuildRanking();
        SendLog(1, "Kim", 0, 1);
        // The only log is moved 8 days back, which puts it before this week's Monday and leaves
        // the week empty.
        Server.Logs[0].time = DateTime.Now.AddDays(-8);
        OpenRanking();
        Assert.True(RunUntil(() => Showing("00_national_rank")));
        GameObject panel = GameObject.Find("00_national_rank");
        Assert.True(Child(panel, "03_nodata").active);
        // With no data, both the list area and the bottom bar are hidden along with the no-data
        // panel's opposite.
        Assert.False(Child(panel, "01_middlebar").active);
        Assert.False(Child(panel, "02_buttonbar").active);
        Assert.Equal("No ranking yet this week.", TextOf("03_nodata", "00_message_text"));
    }

    [Fact]
    public void AStoppedServerGivesTheErrorPopupAfterOneResendAndItsOkGoesHome()
    {
        StartServer();
        BuildRanking();
        SendLog(1, "Kim", 0, 1);
        // The server is stopped after the login and log have succeeded, so only the ranking
        // request fails.
        Server.Dispose();
        OpenRanking();
        Assert.True(RunUntil(() => GameObject.Find("P_ID_PP_602") != null && Showing("P_ID_PP_602")));
        // The error popup comes after one resend, which retrycount shows.
        Assert.Equal(1, Data_NetWork.instance.netmgmt.retrycount);
        Assert.Equal("The network is not answering. Please try again later.", TextOf("P_ID_PP_602", "text"));
        Tap("P_ID_PP_602", "ok");
        // The scene has no receiver for GoHome on menu_cmd, so this logged error is what shows
        // that OK sent it.
        Assert.Contains("Error: SendMessage GoHome has no receiver! (menu_cmd)", EngineHost.Log);
    }

    /// <summary>A finished match: the players' names, nations (by line) and records; line 0 is the player's own unless given.</summary>
    static void Match(int gameIndex, string[] names, int[] records, int myLine = 0)
    {
        // These statics are what the social and top-five components read at the end of a race.
        BaseGame.gameIndex = gameIndex;
        BaseGame.playerMaxCout = names.Length;
        BaseGame.myLineNumber = myLine;
        BaseGame.humanObj = names.Select((n, i) => new playerObject { _playerAttrs = new BaseChar { _playerName = n, _nationality = (byte)i } }).ToArray();
        BaseGame.baseValues = records.Select(r => new BaseValues { record = r }).ToArray();
    }

    [Fact]
    public void AGoldIsSharedToEachSocialStandIn()
    {
        FacebookAndroid.Reset();
        TwitterAndroid.Reset();
        Util_Language.instance.Init_Localization_Text(CM_TEXT.POPUP, CM_LANGUAGE.ENG);
        // A record of 987 is shown as 9.87 seconds in both posts.
        Match(0, new[] { "Kim" }, new[] { 987 });
        BaseGame.gameMode = 1;
        GameObject root = Make("social");
        foreach (string b in new[] { "10_btn_facebook", "11_btn_twitter", "12_img_socialback" }) Ui<UIButton>(b, root);
        var social = root.AddComponent<menu_social>();
        social._FacebookEventListener = Make("FacebookEventListener");
        social._FacebookManager = Make("FacebookManager");
        social._TwitterAndroidEventListener = Make("TwitterAndroidEventListener");
        social._TwitterAndroidManager = Make("TwitterAndroidManager");
        EngineHost.RunFrame(1f / 30f);
        social.View_SocialButton(true);
        // Showing the social buttons makes a copy of the Twitter manager object, named with
        // "(Clone)".
        Assert.NotNull(GameObject.Find("TwitterAndroidManager(Clone)"));

        ShopScene.Tap(Child(root, "10_btn_facebook"));
        Assert.True(RunUntil(() => FacebookAndroid.dialogs.Count == 1));
        var post = FacebookAndroid.dialogs[0].parameters;
        Assert.Equal("stream.publish", FacebookAndroid.dialogs[0].type);
        Assert.Equal("Gold medal!", post["name"]);
        Assert.Equal("Kim (KOR) | Gold medal | 100m 9.87 s", post["caption"]);
        Assert.Equal(Util_Setting.Get_ShotUrl(), post["link"]);
        Assert.EndsWith("/image/social_gold.png", post["picture"]);

        ShopScene.Tap(Child(root, "11_btn_twitter"));
        // The wait also needs the network popup hidden, so the post must have finished.
        Assert.True(RunUntil(() => TwitterAndroid.posts.Count == 1 && !GameObject.Find("P_ID_PP_601").GetComponent<UIPanel>().IsShowing));
        Assert.Equal("Kim (KOR) | Gold medal | 100m 9.87s " + Util_Setting.Get_ShotUrl() + " #Evnoria_Official_Mobile_Game", TwitterAndroid.posts[0]);
    }

    [Fact]
    public void TopFiveBoardRanksARaceMarksTheOwnerAndCutsLongNames()
    {
        GameObject board = Ui<UIPanel>("UI_Rankers_Prefab");
        for (int i = 1; i <= 5; i++)
        {
            GameObject row = Ui<UIPanel>("rank" + i, board);
            Ui<UIStateToggleBtn>("num", row);
            Ui<SpriteText>("Name", row);
            Ui<SpriteText>("score", row);
            Ui<UIStateToggleBtn>("noN", row).GetComponent<UIStateToggleBtn>().states = new[] { "owner", "other" };
        }
        board.AddComponent<cm_rankers>();
        Match(0, new[] { "Bob", "Alexander", "Kim", "Li", "Park" }, new[] { 1010, 995, 987, 1002, 0 }, 2);

        // setRankData fills the rows and start_moveAni shows them; both are called by name on the
        // board object.
        ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "setRankData");
        ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "start_moveAni");
        EngineHost.RunFor(0.5f, 1f / 30f);
        string[] rows = Enumerable.Range(1, 5).Select(i => TextOf("rank" + i, "Name") + " " + TextOf("rank" + i, "score") + " "
            + Child(GameObject.Find("rank" + i), "noN").GetComponent<UIStateToggleBtn>().StateName).ToArray();
        // Records sort upward with 0 last and shown as "-": 987, 995, 1002, 1010, then Park;
        // "Alexander" is cut to "Alexan.".
        Assert.Equal(new[] { "Kim 9.87 owner", "Alexan. 9.95 other", "Li 10.02 other", "Bob 10.10 other", "Park - other" }, rows);
        // The place toggle counts from 0, so fifth place is state 4.
        Assert.Equal(4, Child(GameObject.Find("rank5"), "num").GetComponent<UIStateToggleBtn>().StateNum);
        Assert.True(Showing("UI_Rankers_Prefab") && Showing("rank5"));

        ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "stop_moveAni");
        EngineHost.RunFor(0.5f, 1f / 30f);
        // Half a second after stop_moveAni, the rows are hidden again.
        Assert.False(GameObject.Find("rank1").GetComponent<UIPanel>().IsShowing);
    }
}
