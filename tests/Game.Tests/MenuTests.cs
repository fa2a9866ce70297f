/*
 * Runs the main menu scene that MenuSceneTest builds. It covers the stadium's opening look, and
 * the bar buttons that switch screens, loading each screen's sprite atlases and freeing them on
 * leaving. It also covers the top bar's star and stamina display and popups, the slot buttons,
 * stamina refill over time and the nearest-slot choice, and the character preview with its icon
 * and clip loaders. TapAndWait taps a button, then runs the clock long enough for the switch to
 * finish.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : MenuSceneTest
{
	static void TapAndWait(string button, float seconds = 1.5f)
	{
		Tap(button);
		EngineHost.RunFor(seconds);
	}

	[Fact]
	public void MenuStartsItsStadiumEmptyOnAClearDay()
	{
		Menu(0);
		StadiumTests.Build();
		EngineHost.RunFrame(0.1f);
		Assert.Null(GameObject.Find("night_light"));
		Assert.False(GameObject.Find("bg_star_people").renderer.enabled);
	}

	[Fact]
	public void BarButtonsOpenEachScreenAfterItsAtlasesAndBackGoesHome()
	{
		Menu(0, 1);
		EngineHost.RunFrame(0.1f);
		Assert.True(Showing("05_ability_panel"));
		Assert.Equal("active", State("01_btn_back"));

		// the first two seconds refuse every press, and the tapped toggle is put back
		TapAndWait("02_btn_shop");
		Assert.Equal(CM_MENU.MAIN, BaseMenu.menuIndex);
		Assert.Equal("normal", State("02_btn_shop"));
		// The refused press loads nothing either.
		Assert.False(MaterialLoader.IsLoaded("Sprite Atlases/Shop/shop 0"));
		EngineHost.RunFor(1f);

		TapAndWait("02_btn_shop");
		Assert.Equal(CM_MENU.SHOP, BaseMenu.menuIndex);
		Assert.True(Showing("MenuShop"));
		Assert.False(Showing("05_ability_panel"));
		Assert.Equal("active", State("02_btn_shop"));
		Assert.Equal("normal", State("01_btn_back"));

		TapAndWait("08_btn_help");
		Assert.Equal(CM_MENU.HELP, BaseMenu.menuIndex);
		Assert.True(Showing("UI_Help_Prefab"));
		Assert.False(Showing("MenuShop"));
		// Leaving the shop frees its atlas again.
		Assert.False(MaterialLoader.IsLoaded("Sprite Atlases/Shop/shop 0"));

		TapAndWait("04_btn_trophy");
		Assert.True(Showing("trophy_pannel"));
		Assert.False(Showing("UI_Help_Prefab"));

		TapAndWait("05_btn_locker", 3f); // the locker fills a list a frame
		Assert.True(Showing("MenuLocker"));
		Assert.False(Showing("trophy_pannel"));

		TapAndWait("06_btn_option");
		Assert.True(Showing("Pause_popup_panel"));
		Assert.False(Showing("MenuLocker"));

		// the ranking screen comes later: the message finds no receiver; presses wait for it
		TapAndWait("07_btn_rank");
		Assert.Equal(CM_MENU.RANKING, BaseMenu.menuIndex);
		Assert.Contains("Error: SendMessage Set_RankingStep has no receiver! (menu_ranking)", EngineHost.Log);
		// The ranking step shows the popup P_ID_PP_601 and closes the option panel.
		Assert.True(Showing("P_ID_PP_601"));
		Assert.False(Showing("Pause_popup_panel"));
		TapAndWait("01_btn_back");
		// Back is refused here too, while presses are held.
		Assert.Equal(CM_MENU.RANKING, BaseMenu.menuIndex);

		// Calling RunMenuBtnEnable on menu_cmd, then running 1.1 s, lets back leave the ranking
		// screen.
		ObjectTools.Use_GameObj_Method("menu_cmd", "RunMenuBtnEnable");
		EngineHost.RunFor(1.1f);
		TapAndWait("01_btn_back");
		Assert.Equal(CM_MENU.MAIN, BaseMenu.menuIndex);
		Assert.True(Showing("05_ability_panel"));
		Assert.False(Showing("00_national_rank"));
		Assert.Equal("active", State("01_btn_back"));
	}

	[Fact]
	public void TopBarShowsTheSaveAndTogglesTheStarAndStaminaPopups()
	{
		Menu(0, 1);
		GameSaveLoad.instance.Get_Data().star = 12345678;
		GameSaveLoad.instance.Get_Data().stamina[0] = 7;
		EngineHost.RunFor(1f);
		Assert.Equal("12345678", Text("02_star_text"));
		// An eight-digit count is drawn at 0.85 scale.
		Assert.Equal(0.85f, GameObject.Find("02_star_text").transform.localScale.x);
		UIProgressBar gauge = Get<UIProgressBar>("03_stamina_gauge");
		Assert.Equal("7/20", gauge.Text);
		// 7 of a 20 maximum fills the gauge to 7 / 20 = 0.35.
		Assert.Equal(0.35f, gauge.Value, 3);
		// Only the selected slot's body is active.
		Assert.True(BaseGame.humanObj[0]._body.active);
		Assert.False(BaseGame.humanObj[1]._body.active);

		Tap("07_btn_pshop");
		EngineHost.RunFor(0.4f);
		Assert.True(Showing("10_star_poup"));
		Tap("08_btn_sshop");
		EngineHost.RunFor(0.4f);
		Assert.False(Showing("10_star_poup"));
		Assert.True(Showing("11_stamina_poup"));
		Tap("03_stamina_poup_bgBtn");
		EngineHost.RunFor(0.4f);
		Assert.False(Showing("11_stamina_poup"));
	}

	[Fact]
	public void SlotButtonsStepToTheOtherCharacterAndAnEmptySlotMovesToTheNearestAfterItsWait()
	{
		Menu(0, 1);
		GameSaveLoad.instance.Get_Data().stamina[1] = 12;
		EngineHost.RunFrame(0.1f);
		Tap("11_btn_next");
		EngineHost.RunFrame(0.1f);
		Assert.True(BaseGame.humanObj[1]._body.active);
		Assert.False(BaseGame.humanObj[0]._body.active);
		Assert.Equal("12/20", Get<UIProgressBar>("03_stamina_gauge").Text);

		// Slot 2 has no character, so the gauge reads 0/0. After a wait between 0.3 s and 0.5 s
		// the selection moves to the nearest filled slot, 1.
		Tap("11_btn_next");
		EngineHost.RunFrame(0.1f);
		Assert.Equal(2, BaseGame.slotIndex);
		Assert.Equal("0/0", Get<UIProgressBar>("03_stamina_gauge").Text);
		EngineHost.RunFor(0.2f);
		Assert.Equal(2, BaseGame.slotIndex);
		EngineHost.RunFor(0.2f);
		Assert.Equal(1, BaseGame.slotIndex);
		Assert.Equal("12/20", Get<UIProgressBar>("03_stamina_gauge").Text);

		// Back from slot 1 lands on slot 0, which Menu filled to 20.
		Tap("10_btn_back");
		EngineHost.RunFrame(0.1f);
		Assert.True(BaseGame.humanObj[0]._body.active);
		Assert.Equal("20/20", Get<UIProgressBar>("03_stamina_gauge").Text);
	}

	[Fact]
	public void StaminaComesBackWithTimeUpToTheMaximumAndNearSlotPrefersItsSide()
	{
		GameSaveData data = GameSaveLoad.instance.Get_Data();
		// Slot 2 has no name and counts as empty, so its stamina is left alone, as is slot 3's 30,
		// already over the maximum.
		data.slotname = new[] { "a", "b", null, "d" };
		data.stamina = new[] { 5, 19, 0, 30 };
		Util.Update_Stamina();
		Assert.Equal(5, data.stamina[0]); // the first call starts the clock
		// Over 25 minutes, stamina rises by 2 and the clock moves on 20 minutes: one point per 10
		// minutes, with the 5 leftover minutes carried. Slot 1 stops at 20.
		long start = DateTime.UtcNow.AddMinutes(-25).Ticks;
		data.staminaTime = start;
		Util.Update_Stamina();
		Assert.Equal(new[] { 7, 20, 0, 30 }, data.stamina);
		Assert.Equal(start + TimeSpan.FromMinutes(20).Ticks, data.staminaTime);

		// From empty slot 2, true picks slot 3 and false picks slot 1.
		Util.Select_NearSlot(2, true);
		Assert.Equal(3, BaseGame.slotIndex);
		Util.Select_NearSlot(2, false);
		Assert.Equal(1, BaseGame.slotIndex);
	}

	[Fact]
	public void PreviewTurnsFiveRandomCharactersAndHelpersLoadIconsAndClips()
	{
		characterLoader preview = Make("characterLoader").AddComponent<characterLoader>();
		GameObject holder = Make("AnimationHolder");
		Animation clips = holder.AddComponent<Animation>();
		holder.AddComponent<AnimationHolder>();
		GameObject icon = Make("icon");
		icon.AddComponent<Renderer>();
		// IconLoader loads the texture at _path on activation and drops it on deactivation, so the
		// path is set before activating.
		icon.active = false;
		icon.AddComponent<IconLoader>()._path = "Icon/icon_chr";
		icon.active = true;
		Assert.Equal("Icon/icon_chr", icon.renderer.material.mainTexture.name);
		icon.active = false;
		Assert.Null(icon.renderer.material.mainTexture);

		// Three seconds lets the preview create its five characters and the holder fill in the
		// idle clip.
		EngineHost.RunFor(3f);
		GameObject first = GameObject.Find("random0");
		Assert.NotNull(GameObject.Find("random4"));
		Assert.Equal(1.5f, GameObject.Find("random4").transform.position.x, 3);
		Assert.Equal(90f, first.transform.rotation.eulerAngles.y, 0);
		Assert.NotNull(clips["idle"]);

		// A random press destroys the five and leaves one character, random, at x -1.3.
		preview.SendMessage("onPressed_random");
		EngineHost.RunFrame(0.1f);
		Assert.False(first);
		Assert.Equal(-1.3f, GameObject.Find("random").transform.position.x, 3);

		// The scene goes with the icon shown: the icon lets its texture go before its renderer goes.
		icon.active = true;
		preview.SendMessage("onPressed_back");
		EngineHost.RunFrame(0.1f);
		Assert.Equal("menu_lockerroom", EngineHost.RequestedScene);
		Assert.Equal("menu_lockerroom", Application.loadedLevelName);
		// The clip holder outlives the scene change; the preview and the icon are destroyed.
		Assert.True(holder);
		Assert.False(preview);
		Assert.False(icon);
	}
}
