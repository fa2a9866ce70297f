/*
 * Runs the main-menu help that MainHelp builds, and the in-game help prefabs, through
 * menu_modeHelp and GameHelp. From the menu the help opens, switches tabs and event pages with
 * their atlases, goes back, opens the legal link and closes. Label stacking is checked in English
 * and Korean. Help opened from pause in Kayak shows only its event page and returns to the pause
 * panel. Each of the nine events opens and closes its own in-game prefab.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HelpTests : HelpSceneTest
{
	[Fact]
	public void MainMenuHelpSwitchesTabsAndEventPagesGoesBackAndCloses()
	{
		LoadScene("menu_main");
		Sound();
		Make("menu_cmd");
		menu_modeHelp help = MainHelp();
		EngineHost.RunFrame(0.1f);

		// the menu's help button loads the help atlases, then tells the menu by name
		menu_modeHelp.LoadHelpMainTexture();
		// The atlas is loaded at once. After 0.2 s set_btn_help is sent to menu_cmd, which has no
		// receiver, so the logged error shows the message went out.
		Assert.True(MaterialLoader.IsLoaded("Sprite Atlases/Help/help main menu 0"));
		EngineHost.RunFor(0.2f);
		Assert.Contains("Error: SendMessage set_btn_help has no receiver! (menu_cmd)", EngineHost.Log);
		// what the menu then does with the help
		help.SetMenuInHelp();
		// SetMenuInHelp fills and lays out the texts. Bringing the prefab forward and waiting 0.4
		// s leaves it showing.
		ObjectTools.panelBringInForward("UI_Help_Prefab");
		EngineHost.RunFor(0.4f);
		Assert.True(Showing("UI_Help_Prefab"));
		Assert.Equal("[#df0094]About the game", Text("02_about text 1"));
		Assert.Equal("V1.3", Text("07_btn_vstring"));
		// Opened from the menu, the help hides its close button.
		Assert.True(Get<UIButton>("03_helpCloseBtn").IsHidden());

		UIPanelManager manager = Get<UIPanelManager>("helpPanelManager");
		string[] tabs = { "01_btn_about", "02_btn_control", "03_btn_mode", "04_btn_shop", "05_btn_credits" };
		// Tabs are tapped in reverse, so each tap, including the last one to tab 0, changes the
		// current panel from a different one.
		for (int i = tabs.Length - 1; i >= 0; i--)
		{
			Tap(tabs[i]);
			Assert.Equal(i, manager.CurrentPanel.index);
		}

		Tap("02_btn_control");
		string[] events = { "shop100ModeBtn", "shop110ModeBtn", "shopTripleModeBtn", "shopPoleModeBtn", "shopButterflyModeBtn",
			"shopFreestyleModeBtn", "shopDoubleModeBtn", "shopArcheryModeBtn", "shopCanoeModeBtn" };
		// These are the page indices in button order; the first three events map to 7, 6 and 5.
		int[] pages = { 7, 6, 5, 8, 9, 10, 11, 12, 13 };
		string[] atlases = { "100m", "110m", "triple jump", "pole jump", "butterfly", "freestyle", "double", "individual", "kayak" };
		for (int i = 0; i < events.Length; i++)
		{
			Tap(events[i]);
			string atlas = "Sprite Atlases/Help/help " + atlases[i] + " 0";
			Assert.Equal(pages[i], manager.CurrentPanel.index);
			// Tapping an event loads its atlas and shows the back button. Back returns to the
			// control tab, and 0.4 s later the event atlas is unloaded and the help window atlas
			// is loaded.
			Assert.True(MaterialLoader.IsLoaded(atlas));
			Assert.False(Get<UIButton>("15_helpbackBtn").IsHidden());
			Tap("15_helpbackBtn");
			Assert.Equal(1, manager.CurrentPanel.index);
			Assert.True(Get<UIButton>("15_helpbackBtn").IsHidden());
			EngineHost.RunFor(0.4f);
			Assert.False(MaterialLoader.IsLoaded(atlas));
			Assert.True(MaterialLoader.IsLoaded("Sprite Atlases/Help/help window"));
		}

		Tap("eulabtn");
		// The legal button opens exactly one URL.
		Assert.Single(Application.openedUrls);
		menu_modeHelp.Close();
		EngineHost.RunFor(0.4f);
		Assert.False(Showing("UI_Help_Prefab"));
	}

	[Fact]
	public void HelpTextsStackByTheirLineCountsInTwoLanguages()
	{
		LoadScene("menu_main");
		Sound();
		menu_modeHelp help = MainHelp();
		EngineHost.RunFrame(0.1f);

		help.SetMenuInHelp();
		// The English layout uses character size 1.7 and line spacing 0.8.
		AssertAboutTabStacked(1.7f, 0.8f);
		Assert.Equal("[#4276c5]Play nine summer sports events with athletes of your own.", Text("02_about text 2"));
		// This label wraps to 2 lines in English but fits on 1 in Korean.
		Assert.Equal(2, Get<SpriteText>("02_about text 5").GetDisplayLineCount());
		// a text with its own colour tag keeps it
		Assert.Equal("[#ff0000]An item that is worn cannot be sold.", Text("02_shop text 6 - 3"));
		// the about tab overflows its list, the double-trap page fits in its own
		Assert.False(Get<UISlider>("01_helpAboutTab slider").IsHidden());
		Assert.True(Get<UISlider>("12_helpDoubleTab slider").IsHidden());

		// The language is changed and Util_Language re-initialised before the texts are laid out
		// again.
		GameSaveLoad.instance.Get_Data().language = (int)CM_LANGUAGE.KOR;
		Util_Language.instance.Init();
		help.SetMenuInHelp();
		AssertAboutTabStacked(1.5f, 1.0f);
		Assert.Equal("[#df0094]게임 소개", Text("02_about text 1"));
		Assert.Equal(1, Get<SpriteText>("02_about text 5").GetDisplayLineCount());
	}

	/// <summary>Each label sits below the one before by that one's lines (0.8 apart, 1.0 for a title) and gap; a title leaves 0.6 more above it.</summary>
	static void AssertAboutTabStacked(float characterSize, float lineSpacing)
	{
		int[] labels = Enumerable.Range(1, 20).Concat(new[] { 24, 25, 26 }).ToArray();
		int[] titles = { 1, 7, 14, 24 };
		for (int i = 1; i < labels.Length; i++)
		{
			SpriteText before = Get<SpriteText>("02_about text " + labels[i - 1]), label = Get<SpriteText>("02_about text " + labels[i]);
			bool title = titles.Contains(labels[i - 1]);
			// For example, a non-title label at y 0 with 2 lines puts the next label at 0 - 1.6 -
			// 0.2 = -1.8. A title after it would sit 0.6 lower, at -2.4.
			float expected = before.transform.position.y - before.GetDisplayLineCount() * (title ? 1.0f : 0.8f) - (title ? 0.3f : 0.2f)
				- (titles.Contains(labels[i]) ? 0.6f : 0f);
			Assert.Equal(expected, label.transform.position.y, 3);
			Assert.Equal(characterSize, label.characterSize);
			Assert.Equal(lineSpacing, label.lineSpacing);
			// The main help wraps at width 38, while the in-game prefabs use 22.
			Assert.Equal(38f, label.maxWidth);
		}
	}

	[Fact]
	public void HelpOpenedFromPauseShowsTheEventPageAndReturnsToPause()
	{
		LoadScene("Kayak");
		Sound();
		Make("UI_Pause_Prefab").AddComponent<UIPanel>();
		menu_modeHelp help = MainHelp();
		EngineHost.RunFrame(0.1f);
		// Kayak singles maps to page 13.
		BaseGame.gameIndex = (int)CM_EVENT.KAYAK_SINGLES;
		BaseGame.isPause = true;

		// Opened from a game, the help hides the five tab buttons and both lock marks and shows
		// only the event page.
		help.SetGameInHelp();
		EngineHost.RunFor(0.4f);
		Assert.Equal(13, Get<UIPanelManager>("helpPanelManager").CurrentPanel.index);
		Assert.True(Get<UIPanelTab>("01_btn_about").IsHidden());
		Assert.True(help._wenlocks.All(w => w.IsHidden()));
		Assert.Equal("[#df0094]Kayak", Text("02_Kayak text 1"));
		// only the event's page is laid out
		Assert.Equal("", Text("02_about text 1"));

		Tap("03_helpCloseBtn");
		EngineHost.RunFor(0.4f);
		Assert.False(Showing("UI_Help_Prefab"));
		// Closing the help brings the pause panel back.
		Assert.True(Showing("UI_Pause_Prefab"));
	}

	[Fact]
	public void InGameHelpOpensAndClosesForEachEvent()
	{
		// The loop index doubles as BaseGame.gameIndex. Swimming appears twice, so both swim
		// prefabs are made, and index 4 shows _Free while index 5 shows _Butter.
		string[] scenes = { "Athletics_100", "Athletics_110", "Athletics_triple", "Polejump", "Swimming", "Swimming", "Kayak", "DoubleTrap", "Archery" };
		string[] titles = { "100m", "110m hurdles", "Triple jump", "Pole vault", "Freestyle", "Butterfly", "Kayak", "Double trap", "Archery" };
		// For triple jump and pole vault, the title label checked is text 2, not text 1.
		string[] firstLabels = { "02_100m text 1", "02_110m text 1", "02_Triple text 2", "02_Pole text 2", "02_Freestyle text 1",
			"02_Butterfly text 1", "02_Kayak text 1", "02_Double text 1", "02_Individual text 1" };
		for (int i = 0; i < scenes.Length; i++)
		{
			LoadScene(scenes[i]);
			BaseGame.gameIndex = i;
			Sound();
			string prefab = "UI_Game_Help_Prefab";
			if (scenes[i] == "Swimming")
			{
				GameHelpPrefab(prefab + "_Free", 4);
				GameHelpPrefab(prefab + "_Butter", 5);
				prefab += i == 4 ? "_Free" : "_Butter";
			}
			else
				GameHelpPrefab(prefab, i);
			EngineHost.RunFrame(0.1f);

			GameHelp.panelBringInForwardGameHelp();
			EngineHost.RunFor(0.4f);
			Assert.True(Showing(prefab));
			Assert.Equal("[#df0094]" + titles[i], Text(firstLabels[i]));
			Assert.Equal(22f, Get<SpriteText>(firstLabels[i]).maxWidth);

			// Even indices close through the prefab's close button and odd ones through
			// GameHelp.Cleose, so both paths are covered.
			if (i % 2 == 0)
				Tap(GameObject.Find(prefab).transform.FindChild("03_helpCloseBtn").GetComponent<UIButton>());
			else
				GameHelp.Cleose();
			EngineHost.RunFor(0.4f);
			Assert.False(Showing(prefab));
		}
	}
}
