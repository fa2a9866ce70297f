/*
 * Creates the objects and components that the game's scripts look up by name, for each of the
 * scenes ci, Title, Loading_Scenes and AddCharacter. Build picks a builder by scene name; Program
 * hooks it to each scene load and calls it once for ci itself. Make creates a named object,
 * optionally under a parent, and Add does the same and returns the single component it attaches.
 * Names must match the lookups in the game's scripts exactly, or those lookups find nothing.
 */
using UnityEngine;

/// <summary>
/// The objects of the first scenes (ci, Title, Loading_Scenes, AddCharacter) that the game's scripts look up by
/// name, as the engine's part makes them; the tests build their scenes with these too.
/// </summary>
public static class Scenes
{
	public static GameObject Make(string name, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	public static void Build(string scene)
	{
		// Any other scene name, menu_main included, builds nothing.
		switch (scene)
		{
		case "ci": BuildCi(); break;
		case "Title": BuildTitle(); break;
		case "Loading_Scenes": BuildLoading(); break;
		case "AddCharacter": BuildAddCharacter(); break;
		}
	}

	public static void BuildCi()
	{
		Add<SpriteText>("DownloadLabel");
		Add<Renderer>("pp_ci_text");
		Add<AssetBundleManager>("AssetBundleManager");
		Add<Download>("Download");
	}

	public static cm_sound BuildSound()
	{
		return Add<AudioSource>("Sound_mgmt").gameObject.AddComponent<cm_sound>();
	}

	public static Title BuildTitle()
	{
		Add<Renderer>("title_bg");
		Make("MaterialHolder");
		Add<OlympicsIAPAndroid>("OlympicsIAPAndroid");
		BuildSound();
		foreach (string panel in new[] { "title_logo_panel", "title_line1_panel", "title_line2_panel", "title_line3_panel",
			"title_line4_panel", "title_line5_panel", "title_loading_panel", "title_fade_panel" })
			Add<UIPanel>(panel);

		// When tapped, the language popup's ok button calls set_btn_ok on the popup's own
		// cm_pause_popup; the ok buttons of the two gift popups get no target here.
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

	public static Loading_script BuildLoading()
	{
		Add<Renderer>("00_BackGround");
		Loading_script loading = Add<Loading_script>("Loading");
		// The tip label is handed to Loading_script directly, not left for it to find by name.
		loading._tipLabel = Add<SpriteText>("tip_label").gameObject;
		return loading;
	}

	public static AddCharacter BuildAddCharacter()
	{
		// AddCharacter's Start fetches BaseGame.sound from Sound_mgmt only when it is unset, so
		// this scene builds its own.
		BuildSound();
		foreach (string button in new[] { "btn_prev", "btn_next", "btn_ok" })
			Add<UIButton>(button);
		Add<SpriteText>("chr_text");
		Add<UITextField>("name_field");
		return Add<AddCharacter>("AddCharacter");
	}
}
