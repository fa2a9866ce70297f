using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The first scenes' objects (ci, Title, Loading_Scenes) as the example makes them, a game-server
/// stand-in for the test, and frames run until a condition holds (HTTP needs real time).
/// </summary>
public abstract class StartTest : EngineTest
{
    protected GameServer Server;

    protected StartTest()
    {
        AssetBundleManager._assetBundle = null;
    }

    /// <summary>Starts the server (on port, or a free one) and points the game and the device at it.</summary>
    protected void StartServer(int port = 0)
    {
        Server = new GameServer(port);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
        Environment.SetEnvironmentVariable("BUNDLE_URL", Server.Url + "/bundle");
    }

    /// <summary>A URL on this machine where nothing listens.</summary>
    protected static string DeadUrl()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return "http://127.0.0.1:" + port;
    }

    public override void Dispose()
    {
        Server?.Dispose();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        Environment.SetEnvironmentVariable("BUNDLE_URL", null);
        base.Dispose();
    }

    protected static bool RunUntil(Func<bool> done, float seconds = 20f)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.Now > end) return false;
            EngineHost.RunFrame(1f / 30f);
            Thread.Sleep(1);
        }
        return true;
    }

    protected static void Tap(string parent, string button)
    {
        GameObject.Find(parent).transform.Find(button).GetComponent<UIButton>().OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
    }

    protected static bool Showing(string panel)
    {
        UIPanel p = GameObject.Find(panel).GetComponent<UIPanel>();
        return p.IsShowing && !p.Transitions[0].IsRunning();
    }

    protected static string TextOf(string parent, string child)
    {
        return GameObject.Find(parent).transform.Find(child).GetComponent<SpriteText>().Text;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    protected static void BuildCi()
    {
        Add<SpriteText>("DownloadLabel");
        Add<Renderer>("pp_ci_text");
        Add<AssetBundleManager>("AssetBundleManager");
        Add<Download>("Download");
    }

    protected static cm_sound BuildSound()
    {
        return Add<AudioSource>("Sound_mgmt").gameObject.AddComponent<cm_sound>();
    }

    /// <summary>The title scene, with the bundle in.</summary>
    protected static Title BuildTitle()
    {
        if (AssetBundleManager._assetBundle == null) AssetBundleManager._assetBundle = new AssetBundle();
        Add<Renderer>("title_bg");
        Make("MaterialHolder");
        Add<OlympicsIAPAndroid>("OlympicsIAPAndroid");
        BuildSound();
        foreach (string panel in new[] { "title_logo_panel", "title_line1_panel", "title_line2_panel", "title_line3_panel",
            "title_line4_panel", "title_line5_panel", "title_loading_panel", "title_fade_panel" })
            Add<UIPanel>(panel);
        cm_pause_popup language = Add<UIPanel>("UI_Language_popup").gameObject.AddComponent<cm_pause_popup>();
        UIButton ok = Add<UIButton>("ok", language.gameObject);
        ok.scriptWithMethodToInvoke = language;
        ok.methodToInvoke = "set_btn_ok";
        GameObject firstGift = Add<UIPanel>("gift_first_popup").gameObject;
        Add<UIButton>("ok", firstGift);
        Add<SpriteText>("pay_text", firstGift);
        GameObject giftList = Add<UIPanel>("gift_list_poup").gameObject;
        giftList.AddComponent<cm_giftlist_popup>();
        Add<UIButton>("ok", giftList);
        Add<SpriteText>("name_text", giftList);
        Add<SpriteText>("pay_text", giftList);
        return Add<Title>("Title");
    }

    protected static Loading_script BuildLoading()
    {
        if (AssetBundleManager._assetBundle == null) AssetBundleManager._assetBundle = new AssetBundle();
        Add<Renderer>("00_BackGround");
        Loading_script loading = Add<Loading_script>("Loading");
        loading._tipLabel = Add<SpriteText>("tip_label").gameObject;
        return loading;
    }
}
