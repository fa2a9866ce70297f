using UnityEngine;

/// <summary>
/// The main menu scene's control, on "Menu_Control". It loads the saved characters into
/// BaseGame.humanObj, makes their bodies (dressed for the menu) and puts the menu's command bar
/// (cm_menucmd on "menu_cmd"), the slot updater and the mode select (menu_modeSelect on
/// "menu_modeSelect_panel") into the scene. The selected slot's body is the one that stands in
/// the menu; Set_SlotData shows a slot's character: its body, its name and
/// stats on the ability panel ("name_text", "lv_text", "str_text" … "mnd_text" under
/// "05_ability_panel") and its stamina on the top bar.
/// </summary>
public class menu_main : MonoBehaviour
{
	private cm_menucmd _menuCmd;
	private int _slotIndex = -1;

	void Awake()
	{
		Util.Load_playerData();
		for (int i = 0; i < BaseGame.humanObj.Length; ++i)
		{
			if (BaseGame.humanObj[i] == null)
				continue;
			BaseGame.humanObj[i].create(Util.Get_SlotName(i), false, EN_GAMETYPE.EN_RUN);
			CharacterWear.instance().WearsMainmenu(i, BaseGame.humanObj[i]._playerAttrs);
		}
		_menuCmd = GameObject.Find("menu_cmd").AddComponent<cm_menucmd>();
		GameObject.Find("menu_modeSelect_panel").AddComponent<menu_modeSelect>();
		gameObject.AddComponent<DelaySlotUpdater>();
	}

	/// <summary>
	/// The menu opens on its home screen with the selected slot, in its stadium.
	/// </summary>
	void Start()
	{
		Util.Init_Stadium();
		Util.Set_MenuState(CM_MENU.MAIN);
		Set_SlotData(BaseGame.slotIndex);
		_menuCmd.Set_BackMenu(true, true);
	}

	/// <summary>
	/// A slot selected elsewhere (Util.Select_NearSlot, the screens) is shown at once.
	/// </summary>
	void Update()
	{
		if (BaseGame.slotIndex != _slotIndex)
			Set_SlotData(BaseGame.slotIndex);
	}

	public void Set_SlotData(int slotIndex)
	{
		BaseGame.slotIndex = slotIndex;
		_slotIndex = slotIndex;
		for (int i = 0; i < BaseGame.humanObj.Length; ++i)
		{
			if (BaseGame.humanObj[i] != null && BaseGame.humanObj[i]._body != null)
				BaseGame.humanObj[i]._body.SetActiveRecursively(i == slotIndex);
		}

		if (!Util.Check_SlotEmpty(slotIndex))
			Set_AbilityText(GameObject.Find("05_ability_panel"), BaseGame.humanObj[slotIndex]._playerAttrs);
		_menuCmd.Set_TopMenu();
	}

	/// <summary>
	/// A character's name and stats on an ability panel (the menu's, the ability view after a match).
	/// </summary>
	public static void Set_AbilityText(GameObject panel, BaseChar baseChar)
	{
		Text(panel, "name_text").Text = baseChar._playerName;
		for (BASE_STATE state = BASE_STATE.LV; state < BASE_STATE.STATE_MAX; ++state)
			Text(panel, state.ToString().ToLower() + "_text").Text = baseChar._playerStats[(int)state, (int)BASE_VALUE.NUM].ToString();
	}

	static SpriteText Text(GameObject panel, string name)
	{
		return ObjectTools.findChild(panel, name).GetComponent<SpriteText>();
	}
}
