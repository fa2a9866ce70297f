/*
 * Drives the download scene end to end with the StartTest helpers. On a first launch against a
 * local server it checks the plug-in connect, the loaded bundle and the saved URL and flags, then
 * the switch to Title. A relaunch with the server gone must reach Title from the saved URL and the
 * cached bundle without the plug-in. A download from a dead URL must show "Update failed." and a
 * Retry button, and Retry must succeed once a server listens on that port.
 */
using System;
using UnityEngine;
using Xunit;

public class DownloadTests : StartTest
{
    static void StartDownload()
    {
        // One 0.1 s frame runs before the message, so the built scene has updated once before
        // StartDownload reaches the Download object by name.
        EngineHost.RunFrame(0.1f);
        GameObject.Find("Download").SendMessage("StartDownload");
    }

    [Fact]
    public void FirstLaunchFetchesTheDeviceUrlAndTheNextLoadsFromTheCache()
    {
        StartServer();
        BuildCi();
        Renderer ppText = GameObject.Find("pp_ci_text").renderer;
        StartDownload();
        Assert.True(RunUntil(() => EngineHost.RequestedScene == "Title"));
        Assert.Contains("[device] AndroidPlugin.Connect", EngineHost.Log);
        Assert.NotNull(AssetBundleManager._assetBundle);
        Assert.False(ppText.enabled);
        Assert.Equal(Server.Url + "/bundle", PlayerPrefs.GetString("Download Url"));
        Assert.Equal(1, PlayerPrefs.GetInt("Is Downloaded"));
        Assert.True(GameSaveLoad.instance.Get_Data().downloadExtData);

        // Second launch, server gone: the saved URL and the cached bundle, no plug-in.
        Server.Dispose();
        // The engine is reset and the static bundle cleared, so a non-null bundle after this pass
        // can only come from the second launch.
        EngineHost.Reset();
        AssetBundleManager._assetBundle = null;
        BuildCi();
        StartDownload();
        Assert.True(RunUntil(() => EngineHost.RequestedScene == "Title"));
        // With no connect line in the log, the second launch never asked the plug-in for a URL.
        Assert.DoesNotContain("[device] AndroidPlugin.Connect", EngineHost.Log);
        Assert.NotNull(AssetBundleManager._assetBundle);
    }

    [Fact]
    public void FailedDownloadOffersRetry()
    {
        string url = DeadUrl();
        // BUNDLE_URL points at a port with nothing listening, so the first download fails.
        Environment.SetEnvironmentVariable("BUNDLE_URL", url + "/bundle");
        BuildCi();
        StartDownload();
        AssetBundleManager ab = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();
        Assert.True(RunUntil(() => ab._showRetryBtn));
        Assert.Equal("Update failed.", GameObject.Find("DownloadLabel").GetComponent<SpriteText>().Text);
        // While the download is failed, no scene change is requested.
        Assert.Null(EngineHost.RequestedScene);

        // The server is started on the dead URL's port so the Retry press reaches it at the same
        // address.
        StartServer(new Uri(url).Port);
        GUI.Press("Retry");
        Assert.True(RunUntil(() => EngineHost.RequestedScene == "Title"));
        Assert.False(ab._showRetryBtn);
    }
}
