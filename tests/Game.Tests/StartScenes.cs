using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The first scenes' objects (ci, Title, Loading_Scenes) built as the example builds them, a game-server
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

    /// <summary>The title scene, with the bundle in.</summary>
    protected static Title BuildTitle()
    {
        if (AssetBundleManager._assetBundle == null) AssetBundleManager._assetBundle = new AssetBundle();
        return Scenes.BuildTitle();
    }

    protected static Loading_script BuildLoading()
    {
        if (AssetBundleManager._assetBundle == null) AssetBundleManager._assetBundle = new AssetBundle();
        return Scenes.BuildLoading();
    }

    /// <summary>
    /// A match started as a player starts one: the main menu with slot 0's character, the play
    /// control, the mode (1: olympic) and the event's button. With no server set the login fails
    /// and the player plays alone. Ends when the event's scene is asked for.
    /// </summary>
    protected static void StartMatch(string eventButton, int mode = 0)
    {
        if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null)
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", DeadUrl());
        MenuSceneTest.Menu(0);
        // The managers as the title leaves them, signed in to the platform.
        Data_NetWork.instance.netmgmt = Util_Network.Get_Network_Mgmt();
        Data_NetWork.instance.ppmgmt = Util_Network.Get_PP_Mgmt();
        Data_NetWork.instance.ppmgmt.InitPmangPlus();
        EngineHost.RunFor(2.1f);
        ShopScene.Tap(GameObject.Find("00_btn_play"));
        if (mode == 1) ShopScene.Tap(GameObject.Find("ModeToggleBtn"));
        ShopScene.Tap(GameObject.Find(eventButton));
        if (!RunUntil(() => BaseGame.loadState != null)) throw new Exception("the match did not start");
    }

    protected static void BuildCi() { Scenes.BuildCi(); }

    protected static cm_sound BuildSound() { return Scenes.BuildSound(); }
}
