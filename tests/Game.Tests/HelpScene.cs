using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The help screens' scene objects as the menu and event scenes hold them: the main-menu help
/// prefab (tab panels under helpPanelManager, tab and event buttons, text labels in scroll lists),
/// the in-game help prefabs, and the sound object their scripts look up.
/// </summary>
public abstract class HelpSceneTest : EngineTest
{
	/// <summary>Per tab panel (UIPanel.index): object name, atlas type, label names.</summary>
	protected static readonly string[] TabNames = { "01_helpAboutTab", "02_helpControlTab", "03_helpModeTab", "04_helpShopTab", "05_helpCreditsTab",
		"06_helpTripleTab", "07_help110mTab", "08_help100mTab", "09_helpPoleTab", "10_helpButterflyTab", "11_helpFreestyleTab",
		"12_helpDoubleTab", "13_helpIndividualTab", "14_helpKayakTab" };
	static readonly HelpTab.HelpType[] TabTypes = { HelpTab.HelpType.HELP_MAIN, HelpTab.HelpType.HELP_MAIN, HelpTab.HelpType.HELP_MAIN,
		HelpTab.HelpType.HELP_MAIN, HelpTab.HelpType.HELP_MAIN, HelpTab.HelpType.HELP_TRIPLE, HelpTab.HelpType.HELP_110M,
		HelpTab.HelpType.HELP_100M, HelpTab.HelpType.HELP_POLE, HelpTab.HelpType.HELP_BUTTERFLY, HelpTab.HelpType.HELP_FREESTYLE,
		HelpTab.HelpType.HELP_DOUBLE, HelpTab.HelpType.HELP_INDIVIDUAL, HelpTab.HelpType.HELP_KAYAK };
	static readonly string[][] TabLabels = {
		Labels("02_about text", Enumerable.Range(1, 20).Concat(new[] { 24, 25, 26 })), new string[0], Labels("02_mode text", Enumerable.Range(1, 14)),
		new[] { "1", "3", "3 - 1", "3 - 2", "4", "5", "6", "6 - 1", "6 - 2", "6 - 3", "7", "8", "9", "9 - 1", "10", "11" }.Select(n => "02_shop text " + n).ToArray(),
		new string[0], Labels("02_Triple text", Enumerable.Range(1, 9)), Labels("02_110m text", Enumerable.Range(1, 11)),
		Labels("02_100m text", Enumerable.Range(1, 9)), Labels("02_Pole text", Enumerable.Range(1, 11)), Labels("02_Butterfly text", Enumerable.Range(1, 9)),
		Labels("02_Freestyle text", Enumerable.Range(1, 9)), Labels("02_Double text", Enumerable.Range(1, 4)),
		Labels("02_Individual text", Enumerable.Range(1, 7)), Labels("02_Kayak text", Enumerable.Range(1, 7)) };
	/// <summary>The event page of each BaseGame.gameIndex.</summary>
	protected static readonly int[] EventTab = { 7, 6, 5, 8, 10, 9, 13, 11, 12 };

	public override void Dispose()
	{
		AssetBundleManager._assetBundle = null;
		Screen.SetResolution(960, 640, true);
		base.Dispose();
	}

	static string[] Labels(string prefix, IEnumerable<int> numbers) { return numbers.Select(n => prefix + " " + n).ToArray(); }

	protected static void LoadScene(string scene)
	{
		Application.LoadLevel(scene);
		EngineHost.RunFrame(0.1f);
	}

	/// <summary>Sound_mgmt, with the bundle (downloaded in the ci scene) that holds its clips.</summary>
	protected static void Sound()
	{
		AssetBundleManager._assetBundle = new AssetBundle();
		GameObject go = Make("Sound_mgmt");
		go.AddComponent<AudioSource>();
		go.AddComponent<cm_sound>();
	}

	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	protected static string Text(string label) { return Get<SpriteText>(label).Text; }
	protected static bool Showing(string panel) { return Get<UIPanel>(panel).IsShowing; }
	protected static void Tap(string name) { Tap(Get<AutoSpriteControlBase>(name)); }
	protected static void Tap(AutoSpriteControlBase control) { control.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP }); }

	/// <summary>
	/// UI_Help_Prefab with menu_modeHelp: the 14 tab panels, the five tab buttons, the nine event
	/// buttons and two lock marks on the control tab, the close/back/legal buttons.
	/// </summary>
	protected static menu_modeHelp MainHelp()
	{
		GameObject root = Make("UI_Help_Prefab");
		root.AddComponent<UIPanel>();
		GameObject main = Make("help_main_panel", root);
		main.AddComponent<UIPanel>();
		GameObject managerGo = Make("helpPanelManager", main);
		UIPanelManager manager = managerGo.AddComponent<UIPanelManager>();
		var panels = new UIPanel[TabNames.Length];
		var lists = new List<UIScrollList>();
		for (int i = 0; i < TabNames.Length; i++)
		{
			GameObject tab = Make(TabNames[i], managerGo);
			panels[i] = tab.AddComponent<UIPanel>();
			panels[i].index = i;
			tab.AddComponent<HelpTab>()._helpType = TabTypes[i];
			if (TabLabels[i].Length > 0)
				lists.Add(ScrollList(tab, TabLabels[i]));
		}
		foreach (string name in new[] { "shop100ModeBtn", "shop110ModeBtn", "shopTripleModeBtn", "shopPoleModeBtn", "shopButterflyModeBtn",
			"shopFreestyleModeBtn", "shopDoubleModeBtn", "shopArcheryModeBtn", "shopCanoeModeBtn" })
			Make(name, panels[1].gameObject).AddComponent<ModeSelectBtn>();
		var locks = new UIButton[2];
		for (int i = 0; i < locks.Length; i++)
		{
			GameObject lockGo = Make("lock " + i, panels[1].gameObject);
			lockGo.AddComponent<Collider>();
			locks[i] = lockGo.AddComponent<UIButton>();
		}
		GameObject buttons = Make("help_btn_panel", root);
		buttons.AddComponent<UIPanel>();
		string[] tabButtons = { "01_btn_about", "02_btn_control", "03_btn_mode", "04_btn_shop", "05_btn_credits" };
		for (int i = 0; i < tabButtons.Length; i++)
		{
			UIPanelTab tabButton = Make(tabButtons[i], buttons).AddComponent<UIPanelTab>();
			tabButton.panelManager = manager;
			tabButton.panel = panels[i];
		}
		foreach (string name in new[] { "03_helpCloseBtn", "15_helpbackBtn", "eulabtn", "04_gameBackImg", "00_helpbackimg", "01_helptitle" })
			Make(name, root).AddComponent<UIButton>();
		Make("07_btn_vstring", root).AddComponent<SpriteText>();

		menu_modeHelp help = root.AddComponent<menu_modeHelp>();
		help._scrollLists = lists.ToArray();
		help._wenlocks = locks;
		return help;
	}

	/// <summary>
	/// A tab's scroll list (with its slider and AutoHideScrollBar) holding one item: the labels,
	/// placed 3 apart from the top, each with a bullet button.
	/// </summary>
	static UIScrollList ScrollList(GameObject tab, string[] labels)
	{
		UIScrollList list = Make(tab.name + " list", tab).AddComponent<UIScrollList>();
		list.viewableArea = new Vector2(40f, 20f);
		list.slider = Make(tab.name + " slider", tab).AddComponent<UISlider>();
		GameObject item = Make(tab.name + " texts");
		AddLabels(item, labels);
		list.AddItem(item);
		list.gameObject.AddComponent<AutoHideScrollBar>();
		return list;
	}

	static void AddLabels(GameObject parent, string[] labels)
	{
		for (int i = 0; i < labels.Length; i++)
		{
			GameObject label = Make(labels[i], parent);
			label.transform.localPosition = new Vector3(0f, -3f * i, 0f);
			label.AddComponent<SpriteText>();
			Make("bullet", label).AddComponent<UIButton>();
		}
	}

	/// <summary>An in-game help prefab for an event: its page's labels, a close button, HelpTab and GameHelp.</summary>
	protected static GameHelp GameHelpPrefab(string name, int gameIndex)
	{
		int tab = EventTab[gameIndex];
		GameObject root = Make(name);
		root.AddComponent<UIPanel>();
		Make("03_helpCloseBtn", root).AddComponent<UIButton>();
		AddLabels(root, TabLabels[tab]);
		root.AddComponent<HelpTab>()._helpType = TabTypes[tab];
		return root.AddComponent<GameHelp>();
	}
}
