// The engine's part (and the player's taps) for the game's start, and no more: it creates the
// objects of the scenes `ci`, `Title`, `Loading_Scenes` and `AddCharacter` that the game's scripts
// look up by name, runs frames, taps OK on a popup once it is shown, makes the first character in
// `AddCharacter` (a new player), and stops when the game asks for `menu_main` (or the bundle
// download fails, or the name is refused); then it prints the scene asked for and the save.
//
// Settings: GAME_SERVER=off runs with no game server (the failure path; the bundle then comes from
// the cache of an earlier run); GIFT=name:stars puts a gift into the game-server stand-in;
// PLAYER_LANGUAGE=ko|en|zh-Hans|ja|fr|ru|es|de is the device's language; ENGINE_DATA_PATH is where
// PlayerPrefs, the save and the bundle cache are kept (./persistent by default); CHARACTER_PICK is
// how many times the player taps next before OK in AddCharacter (0 by default), CHARACTER_NAME the
// name he types ("Player" by default).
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
		bool characterMade = false;
		while (scene != "menu_main" && Time.time < 300f)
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
			if (!characterMade && Application.loadedLevelName == "AddCharacter")
			{
				characterMade = true;
				MakeCharacter();
				continue;
			}
			if (characterMade && scene == "AddCharacter" && TapOkWhenShown(POPUP_ID.P_ID_PP_100.ToString()))
				break;
			Thread.Sleep(1);
		}

		GameSaveData save = GameSaveLoad.instance.Get_Data();
		GameObject tip = GameObject.Find("tip_label");
		if (tip != null)
			Console.WriteLine("Loading tip: " + tip.GetComponent<SpriteText>().Text);
		Console.WriteLine("Scene asked for: " + (scene ?? "(none)"));
		Console.WriteLine("Save: language " + save.language + ", firstGame " + save.firstGame + ", star " + save.star + ", slotCreateCount " + save.slotCreateCount);
		BaseChar character = Util.Get_MyChrData(0);
		if (character != null)
			Console.WriteLine("Slot 0: " + character._playerName + " (" + save.slotname[0] + ", " + character.gender + ", stamina " + save.stamina[0] + ")");
		if (server != null)
			server.Dispose();
	}

	/// <summary>The new player's part in AddCharacter: picks a character, types a name, taps OK.</summary>
	static void MakeCharacter()
	{
		EngineHost.RunFrame(1f / 30f);
		int pick = int.Parse(Environment.GetEnvironmentVariable("CHARACTER_PICK") ?? "0");
		for (int i = 0; i < pick; ++i)
			Tap(GameObject.Find("btn_next"));
		string name = Environment.GetEnvironmentVariable("CHARACTER_NAME") ?? "Player";
		GameObject.Find("name_field").GetComponent<UITextField>().Text = name;
		Console.WriteLine("[player] picks " + GameObject.Find("chr_text").GetComponent<SpriteText>().Text + ", types \"" + name + "\", taps OK");
		Tap(GameObject.Find("btn_ok"));
	}

	static void Tap(GameObject go)
	{
		go.GetComponent<UIButton>().OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
	}

	static bool TapOkWhenShown(string popup)
	{
		GameObject go = GameObject.Find(popup);
		UIPanel panel = go != null ? go.GetComponent<UIPanel>() : null;
		if (panel == null || !panel.IsShowing || panel.Transitions[0].IsRunning() || panel.Transitions[1].IsRunning())
			return false;
		string texts = "";
		foreach (SpriteText text in go.GetComponentsInChildren<SpriteText>())
			texts += " " + text.name + "=\"" + text.Text + "\"";
		Console.WriteLine("[player] taps OK on " + popup + texts);
		Tap(go.transform.Find("ok").gameObject);
		return true;
	}
}
