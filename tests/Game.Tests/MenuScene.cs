using UnityEngine;

/// <summary>
/// The main menu scene as the engine loads menu_main: the objects cm_menucmd and menu_main look up
/// (top bar, bar buttons, the play control and slot buttons, panels, the character bar, the mode
/// select with its event buttons and mode toggle), the shop, locker and help screens, and the
/// scene's control on "Menu_Control"; the save holds characters in the given slots.
/// </summary>
public abstract class MenuSceneTest : HelpSceneTest
{
	static readonly string[] BarButtons = { "01_btn_back", "02_btn_shop", "08_btn_help", "04_btn_trophy", "05_btn_locker", "06_btn_option", "07_btn_rank" };
	static readonly string[] Panels = { "01_other", "03_chr_bar_panel", "menu_modeSelect_ability_panel", "ability_stat_panel", "06_lock_panel",
		"lock_big_panel", "lock_small_panel", "UI_Pause_Prefab", "Pause_popup_panel", "UI trophy_root", "trophy_pannel", "trophy_bg_pannel",
		"TpSecondView", "00_national_rank", "01_chracter_rank", "10_star_poup", "11_stamina_poup", "menu_modeSelect_bl1_panel",
		"menu_modeSelect_bl2_panel", "menu_modeSelect_bl3_panel" };

	internal static void Menu(params int[] slots)
	{
		LoadScene("menu_main");
		ShopScene.Install();
		foreach (int slot in slots)
		{
			ShopScene.AddCharacter(slot, 1001 + slot);
			GameSaveLoad.instance.Get_Data().stamina[slot] = 20;
		}

		GameObject cmd = Make("menu_cmd");
		Make("02_star_text", cmd).AddComponent<SpriteText>();
		GameObject gauge = Make("03_stamina_gauge", cmd);
		gauge.AddComponent<UIProgressBar>();
		gauge.AddComponent<ProgressBarScroller>();
		foreach (string name in BarButtons)
		{
			GameObject go = Make(name);
			go.AddComponent<Collider>();
			go.AddComponent<Renderer>();
			go.AddComponent<UIStateToggleBtn>().states = new[] { "normal", "active" };
		}
		foreach (string name in new[] { "07_btn_pshop", "08_btn_sshop", "03_stamina_poup_bgBtn", "00_btn_play", "10_btn_back", "11_btn_next" })
			Make(name).AddComponent<UIButton>().gameObject.AddComponent<Renderer>();
		GameObject modeSelect = Make("menu_modeSelect_panel");
		modeSelect.AddComponent<UIPanel>();
		foreach (string name in new[] { "FreestyleModeBtn", "ButterflyModeBtn", "CanoeModeBtn", "DoubleModeBtn", "ArcheryModeBtn" })
			Make(name, modeSelect).AddComponent<ModeSelectBtn>();
		Make("ModeToggleBtn", modeSelect).AddComponent<UIStateToggleBtn>().states = new[] { "training", "olympic" };
		foreach (string name in Panels)
			Make(name).AddComponent<UIPanel>();
		GameObject ability = Make("05_ability_panel");
		ability.AddComponent<UIPanel>();
		foreach (string name in new[] { "name_text", "lv_text", "str_text", "bal_text", "agi_text", "acc_text", "flx_text", "mnd_text" })
			Make(name, ability).AddComponent<SpriteText>();
		Make("03_chr_bar").AddComponent<UIStateToggleBtn>().states = new[] { "0", "1", "2", "3" };
		Make("TpFirstView").AddComponent<TpFirstView>();
		Make("menu_ranking");
		ShopScene.Shop();
		ShopScene.Locker();
		MainHelp();
		Make("Menu_Control").AddComponent<menu_main>();
	}

	protected static string State(string toggle) { return Get<UIStateToggleBtn>(toggle).StateName; }
}
