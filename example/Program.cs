// The engine's part (and the player's taps) for the game's start, and no more: it creates the
// objects of the scenes `ci`, `Title` and `Loading_Scenes` that the game's scripts look up by name,
// runs frames, taps OK on a popup once it is shown, and stops when the game asks for `menu_main` or
// `AddCharacter` (or the bundle download fails); then it prints the scene asked for and the save.
//
// Settings: GAME_SERVER=off runs with no game server (the failure path; the bundle then comes from
// the cache of an earlier run); GIFT=name:stars puts a gift into the game-server stand-in;
// PLAYER_LANGUAGE=ko|en|zh-Hans|ja|fr|ru|es|de is the device's language; ENGINE_DATA_PATH is where
// PlayerPrefs, the save and the bundle cache are kept (./persistent by default).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

static class Program
{
	static readonly string[] s_popups = { "UI_Language_popup", "gift_first_popup", "gift_list_poup" };

	static void Main()
	{
		GameServer server = null;
		if (Environment.GetEnvironmentVariable("GAME_SERVER") != "off")
		{
			server = new GameServer();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
			Environment.SetEnvironmentVariable("BUNDLE_URL", server.Url + "/bundle");
			string[] gift = (Environment.GetEnvironmentVariable("GIFT") ?? "").Split(':');
			if (gift.Length == 2)
				server.AddGift(gift[0], long.Parse(gift[1]));
		}
		else
		{
			// A port on this machine where nothing listens.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port);
			probe.Stop();
		}
		string language = Environment.GetEnvironmentVariable("PLAYER_LANGUAGE");
		if (!string.IsNullOrEmpty(language))
			PlayerPrefs.SetString("PlayerLanguage", language);

		EngineHost.SceneLoaded += Scenes.Build;
		Scenes.Build("ci");
		bool downloadStarted = false;
		string scene = null;
		while (scene != "menu_main" && scene != "AddCharacter" && Time.time < 300f)
		{
			EngineHost.RunFrame(1f / 30f);
			scene = EngineHost.RequestedScene;
			// The ci scene's logo animation ends after a second and starts the download.
			if (!downloadStarted && Time.time >= 1f)
			{
				downloadStarted = true;
				GameObject.Find("Download").SendMessage("StartDownload");
			}
			if (GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>()._showRetryBtn)
			{
				Console.WriteLine("The bundle download failed: Retry/Quit shown.");
				break;
			}
			foreach (string popup in s_popups)
				TapOkWhenShown(popup);
			Thread.Sleep(1);
		}

		GameSaveData save = GameSaveLoad.instance.Get_Data();
		GameObject tip = GameObject.Find("tip_label");
		if (tip != null)
			Console.WriteLine("Loading tip: " + tip.GetComponent<SpriteText>().Text);
		Console.WriteLine("Scene asked for: " + (scene ?? "(none)"));
		Console.WriteLine("Save: language " + save.language + ", firstGame " + save.firstGame + ", star " + save.star + ", slotCreateCount " + save.slotCreateCount);
		if (server != null)
			server.Dispose();
	}

	static void TapOkWhenShown(string popup)
	{
		GameObject go = GameObject.Find(popup);
		UIPanel panel = go != null ? go.GetComponent<UIPanel>() : null;
		if (panel == null || !panel.IsShowing || panel.Transitions[0].IsRunning() || panel.Transitions[1].IsRunning())
			return;
		string texts = "";
		foreach (SpriteText text in go.GetComponentsInChildren<SpriteText>())
			texts += " " + text.name + "=\"" + text.Text + "\"";
		Console.WriteLine("[player] taps OK on " + popup + texts);
		go.transform.Find("ok").GetComponent<UIButton>().OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
	}
}
