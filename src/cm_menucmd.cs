/*
 * Runs the main menu screen. Start binds named scene buttons to handler methods here. Each
 * set_btn_ handler switches on BaseMenu.menuIndex (the menu being left), dismisses that menu's
 * panels and shows or hides the character models. It then records the new menu with
 * Util.Set_MenuState and redraws the tab row with SetMenuBtnState. Tab presses and back share a
 * timed press lock that Update counts down, so a second press inside the window is dropped. The
 * star and stamina popups are tracked apart in m_topPanelType.
 */
using UnityEngine;

///<summary>
///main menu command logic
///</summary>
public class cm_menucmd : MonoBehaviour
{
	/// <summary>
	/// Static because the static View_DummyCharacter uses it. Awake sets it on each load to the
	/// scene object named dummy_body, and it stays null when there is none, which makes
	/// View_DummyCharacter do nothing.
	/// </summary>
	private static GameObject dummy_body = null;
    /// <summary>
    /// Read and updated by set_btn_star and set_btn_stamina to pick one of three cases;
    /// Active_StaminaPanel sets it to STAMINA directly.
    /// </summary>
    private TOPPANEL_TYPE m_topPanelType;   ///メインメニューに一時的に表示されるポップアップパネル
	/// <summary>
	/// Cached from GameSaveLoad.instance in Awake; Set_TopMenu reads the star count through it.
	/// </summary>
	private GameSaveLoad m_saveload;
    /// <summary>
    /// Found in Awake from the object named PPManager, and left null when that object is absent.
    /// </summary>
    private PPManager _ppManager;

    // menu button state management
    private UIStateToggleBtn[] menuBtns = new UIStateToggleBtn[7]; // 7 buttons 0:back 1:shop 2:help 3:trophy 4:locker 5:option 6:rank
    /// <summary>
    /// Press lock. It starts set with two seconds, so tab and back presses are ignored for about
    /// the first two seconds after the scene loads. Update clears it once the time drops below
    /// zero.
    /// </summary>
    bool  menuBtnPressed = true;
    /// <summary>
    /// Seconds left on the press lock. Update lowers it by Time.deltaTime only while menuBtnPressed
    /// is true.
    /// </summary>
    float menuBtnPressedTime = 2.0f;
	
	/// <summary>
	/// Takes the lock for the given number of seconds and returns true. When the lock is already
	/// held, it returns false and calls SetMenuBtnState with the current menu, so the tab row is
	/// redrawn to match BaseMenu.menuIndex after the rejected press.
	/// </summary>
	public bool PressMenuBtn(float time) {
		if(menuBtnPressed) {
			SetMenuBtnState(BaseMenu.menuIndex);
			return false;
		}
		menuBtnPressed = true;
		menuBtnPressedTime = time;
		return true;
	}
    /// <summary>
    /// Same as the float overload with a fixed one-second lock. All tab handlers, set_btn_back and
    /// set_btn_game go through this one.
    /// </summary>
    public bool PressMenuBtn() {
        if(menuBtnPressed) {
            SetMenuBtnState(BaseMenu.menuIndex);
            return false;
        }
        menuBtnPressed = true;
        menuBtnPressedTime = 1.0f;
        return true;
    }
	
	/// <summary>
	/// Lock used only by set_btn_ranking. 200000 seconds is more than two days, so Update does not
	/// release it in normal play. Within this class, only GoHome and RunMenuBtnEnable replace that
	/// time.
	/// </summary>
	private bool PressMenuBtnWait() {
		if(menuBtnPressed) {
			SetMenuBtnState(BaseMenu.menuIndex);
			return false;
		}
		menuBtnPressed = true;
		menuBtnPressedTime = 200000f;
		return true;
	}
	
	/// <summary>
	/// Clears the lock first because set_btn_back starts with PressMenuBtn. If the lock were still
	/// held, for example the long one from set_btn_ranking, the back call would return at once and
	/// change nothing. It then leaves a fresh one-second lock.
	/// </summary>
	private void GoHome() {
		menuBtnPressed = false;
		menuBtnPressedTime = 0.0f;
		set_btn_back();
	}
	
	/// <summary>
	/// Turns any running lock into a one-second one. The flag stays set and Update releases it
	/// about a second later.
	/// </summary>
	private void RunMenuBtnEnable() {
		menuBtnPressed = true;
		menuBtnPressedTime = 1.0f;
	}

	/// <summary>
	/// Caches scene objects before any handler runs and asks MenuLoader to load the main menu.
	/// </summary>
	void Awake(){
		m_saveload = GameSaveLoad.instance;
		dummy_body = GameObject.Find("dummy_body");
		if(dummy_body != null) {
			// Makes the idle clip loop so the dummy keeps animating while shown. This needs an
			// Animation component with a clip named idle on the object.
			dummy_body.animation["idle"].wrapMode = WrapMode.Loop;
		}
		MenuLoader.MainMenuLoad();

        // PPManager is optional. The Unity bool test on go leaves _ppManager null when the object
        // is missing.
        GameObject go=GameObject.Find("PPManager");
        if(go) {
            _ppManager=go.GetComponent<PPManager>();
        }
	}

	/// <summary>
	/// Unloads the four screens that the tab handlers load through MenuLoader, whichever one is
	/// open when this object is destroyed.
	/// </summary>
	void OnDestroy(){
		MenuLoader.ShopUnload();
		MenuLoader.LockerUnload();
		MenuLoader.TrophyUnload();
		MenuLoader.OptionUnload();
	}

    ///<summary>
    ///initialize menu button function method
    ///</summary>
   	void Start() {
        // Finds Sound_mgmt only when no sound manager was set earlier. Every handler calls
        // BaseGame.sound without a null check, so that object with a cm_sound component must exist
        // by now.
        if(BaseGame.sound == null) {
            BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
        }
		// ObjectNames and MethodNames are parallel arrays: entry i of the first names a button
		// object, entry i of the second names the handler it calls. The two popup background
		// buttons reuse set_btn_star and set_btn_stamina, so pressing the background of an open
		// popup closes it through the same toggle.
		string[] ObjectNames = new string[] {"01_btn_back", "02_btn_shop", "08_btn_help", "04_btn_trophy", "05_btn_locker", "06_btn_option", "07_btn_rank", "07_btn_pshop", "08_btn_sshop", "03_star_poup_bgBtn", "03_stamina_poup_bgBtn", "09_btn_social", "00_btn_play", "10_btn_back", "11_btn_next"};
		string[] MethodNames = new string[] {"set_btn_back", "tab_btn_shop", "tab_btn_help", "tab_btn_trophy", "tab_btn_locker", "tab_btn_option", "set_btn_ranking", "set_btn_star", "set_btn_stamina", "set_btn_star", "set_btn_stamina", "set_btn_social", "set_btn_game", "set_btn_slotback", "set_btn_slotnext"};
		
		// Only toggle buttons are counted and stored in menuBtns, and they become the tab row;
		// plain UIButton objects are bound but not kept. SetMenuBtnState expects slot i to hold
		// the tab for its CM_MENU case, so the first seven toggle buttons found must be back,
		// shop, help, trophy, locker, option and rank, in that order.
		int menuBtnCount = 0;
        for (int i = 0; i < ObjectNames.Length; i++) {
        	GameObject go = GameObject.Find(ObjectNames[i]);
            // A missing object is skipped and its handler is never bound. If it is a toggle
            // button, the tabs after it move down one slot in menuBtns.
            if (go != null) {
            	UIButton uiButton = go.GetComponent<UIButton>();
				if(uiButton != null) {
                	uiButton.scriptWithMethodToInvoke = this;
                	uiButton.methodToInvoke = MethodNames[i];
				} else {
					UIStateToggleBtn uiStateToggleBtn = go.GetComponent<UIStateToggleBtn>();
					uiStateToggleBtn.scriptWithMethodToInvoke = this;
					uiStateToggleBtn.methodToInvoke = MethodNames[i];
					menuBtns[menuBtnCount++] = uiStateToggleBtn;
				}
            }
        }
		// The home tab starts selected and locked, matching MAIN, until SetMenuBtnState or
		// MenuBtnSetate changes it.
		menuBtns[0].controlIsEnabled = false;
		menuBtns[0].SetToggleState("active");
	}
	
	/// <summary>
	/// Counts the press lock down each frame. Example: after PressMenuBtn() at 60 frames per
	/// second, roughly 60 steps of about 0.0167 s take the time below zero, and the flag clears on
	/// that frame.
	/// </summary>
	void Update() {
		if(menuBtnPressed) {
			menuBtnPressedTime -= Time.deltaTime;
			if(menuBtnPressedTime < 0) {
				menuBtnPressed = false;
			}
		}
	}
  	
    /// <summary>
    /// menu buttom logic
    /// </summary>
	public void MenuBtnSetate()
	{
		// Re-enables only the home tab and sets it back to normal; the other six tabs keep their
		// current state.
		menuBtns[0].controlIsEnabled = true;
		menuBtns[0].SetToggleState("normal");
	}
	/// <summary>
	/// Selects the one tab for the given menu and enables all the others. Menus not listed, such as
	/// GAME_SELECT and MISSION, leave index at -1, so no button matches and all seven end up
	/// enabled and normal. Example: RANKING gives index 6, so menuBtns[6] becomes active and locked
	/// while slots 0 to 5 become normal.
	/// </summary>
	public void SetMenuBtnState(CM_MENU menu)
	{
		int index = -1;
		switch(menu)
		{
		case CM_MENU.MAIN:
			index = 0;
			break;
		case CM_MENU.SHOP:
			index = 1;
			break;
		case CM_MENU.HELP:
			index = 2;
			break;
		case CM_MENU.TROPHY:
			index = 3;
			break;
		case CM_MENU.LOCKER:
			index = 4;
			break;
		case CM_MENU.OPTION:
			index = 5;
			break;
		case CM_MENU.RANKING:
			index = 6;
			break;
		}
		
		// Needs all seven entries to have been filled in Start.
		for(int i=0; i<menuBtns.Length; ++i) {
			if(index == i) {
				menuBtns[i].controlIsEnabled = false;
				menuBtns[i].SetToggleState("active");
			} else {
				menuBtns[i].controlIsEnabled = true;
				menuBtns[i].SetToggleState("normal");
			}
		}
	}

    ///<summary>
    /// player ability information panel
    ///</summary>
	public static void BringInForward_05_ability_panel(){
        // Moves the ability panel and its stat panel as a pair. DismissBack_05_ability_panel
        // undoes the same pair when a handler leaves home with a filled slot.
        ObjectTools.panelBringInForward("05_ability_panel");
        ObjectTools.panelBringInForward("ability_stat_panel");
	}
	
	public static void DismissBack_05_ability_panel(){
		ObjectTools.panelDismissBack("05_ability_panel");
		ObjectTools.panelDismissBack("ability_stat_panel");
	}
	

    ///<summary>
    ///game title selection panel
    ///</summary>
	public static void BringInForward_menu_modeSelect_panel(){
	    // Set_Data_Init runs on the mode select object before its panels come forward. The three
	    // bl panels and the mode select ability panel follow it.
	    ObjectTools.Use_GameObj_Method("menu_modeSelect_panel", "Set_Data_Init");
        ObjectTools.panelBringInForward("menu_modeSelect_panel");
        ObjectTools.panelBringInForward("menu_modeSelect_bl1_panel");
        ObjectTools.panelBringInForward("menu_modeSelect_bl2_panel");
        ObjectTools.panelBringInForward("menu_modeSelect_bl3_panel");
		ObjectTools.panelBringInForward("menu_modeSelect_ability_panel");
	}
	public static void DismissBack_menu_modeSelect_panel(){
		// Dismisses the same five panels the bring-in method shows, with no init call on the way
		// out.
		ObjectTools.panelDismissBack("menu_modeSelect_panel");
        ObjectTools.panelDismissBack("menu_modeSelect_bl1_panel");
        ObjectTools.panelDismissBack("menu_modeSelect_bl2_panel");
        ObjectTools.panelDismissBack("menu_modeSelect_bl3_panel");
		ObjectTools.panelDismissBack("menu_modeSelect_ability_panel");
	}

	/// ///ゲームスター数の表示を更新///
    public void Update_Star() {
        // Writes the saved star count into 02_star_text under menu_cmd. It does nothing when
        // menu_cmd is absent, but once menu_cmd exists the text child must exist too.
        GameObject go = GameObject.Find("menu_cmd");
        if(go != null) {
            GameObject starTextObj = ObjectTools.findChild(go, "02_star_text");
            SpriteText text = (SpriteText)starTextObj.GetComponent("SpriteText");
            text.Text = GameSaveLoad.instance.Get_Data().star + "";
        }
    }

	///update state star and stamina
	public void Set_TopMenu(){
		// Refreshes the top bar. Util.Update_Stamina runs before any stamina value is read, then
		// the star text and the stamina gauge are set in turn.
		GameObject go = GameObject.Find("menu_cmd");
        if(go == null) {
            return;
		}
        Util.Update_Stamina();
        {
            GameObject starTextObj = ObjectTools.findChild(go, "02_star_text");
            SpriteText text = (SpriteText)starTextObj.GetComponent("SpriteText");
          	text.Text = m_saveload.Get_Data().star+"";
            // Long star counts shrink the text. "12345678" has 8 characters, over the limit of 7,
            // so the scale becomes 0.85; "1234567" keeps scale 1. The else branch restores full
            // size after a count gets shorter.
            if(text.text.Length > 7) {
                text.gameObject.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
            } else {
                text.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        {
            UIProgressBar progressBar = (UIProgressBar)ObjectTools.findChild(go, "03_stamina_gauge").GetComponent(typeof(UIProgressBar));
            ProgressBarScroller scroller = (ProgressBarScroller)progressBar.GetComponent(typeof(ProgressBarScroller));
            // Only a slot that holds a character has stamina to show. An empty slot shows "0/0"
            // with the gauge target at 0.
            if (Util.Check_SlotEmpty(BaseGame.slotIndex) == false) { // not a new slot
                int stamina = 0;
                int staminaMax = 0;
                stamina = Util.Get_Stamina(BaseGame.slotIndex);
				staminaMax = Util.Get_StaminaMax(BaseGame.slotIndex);
                progressBar.Text = string.Format("{0}/{1}", stamina, staminaMax);
                // Gauge fill is stamina divided by its maximum, taken as floats: 30 of 60 gives
                // 0.5, which becomes the scroller's target.
                float valueAsPrecentage = ((float)stamina)/((float)staminaMax);
                scroller.SetTarget(valueAsPrecentage);
            } else {
                progressBar.Text = string.Format("{0}/{1}", 0, 0);
                scroller.SetTarget(0f);
            }
        }
	}

	/// ///star popuopボタン押下時処理///
    public void set_btn_star() {
        // Cycles the star popup. Closed opens it, open closes it, and an open stamina popup is
        // swapped for the star popup, so after the call at most one of the two is shown.
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        switch(m_topPanelType) {
        case TOPPANEL_TYPE.NULL:
            ObjectTools.panelBringInForward("10_star_poup");
            m_topPanelType = TOPPANEL_TYPE.STAR;
            break;

        case TOPPANEL_TYPE.STAR:
            ObjectTools.panelDismissBack("10_star_poup");
            m_topPanelType = TOPPANEL_TYPE.NULL;
            break;
            
        case TOPPANEL_TYPE.STAMINA:
            ObjectTools.panelDismissBack("11_stamina_poup");
            ObjectTools.panelBringInForward("10_star_poup");
            m_topPanelType = TOPPANEL_TYPE.STAR;
            break;
        }
    }
    /// ///stamina popuopボタン押下時処理///
    public void set_btn_stamina() {
        // Mirror of set_btn_star for the stamina popup, with the same three cases.
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        switch(m_topPanelType) {
        case TOPPANEL_TYPE.NULL:
            ObjectTools.panelBringInForward("11_stamina_poup");
            m_topPanelType = TOPPANEL_TYPE.STAMINA;
            break;

        case TOPPANEL_TYPE.STAR:
            ObjectTools.panelDismissBack("10_star_poup");
            ObjectTools.panelBringInForward("11_stamina_poup");
            m_topPanelType = TOPPANEL_TYPE.STAMINA;
            break;

        case TOPPANEL_TYPE.STAMINA:
            ObjectTools.panelDismissBack("11_stamina_poup");
            m_topPanelType = TOPPANEL_TYPE.NULL;
            break;
        }
    }
    /// ///PLAYボタン押下時処理///
    /// <summary>
    /// From the home screen, opens the mode select in place of the character bar and the ability
    /// panel; back returns.
    /// </summary>
    public void set_btn_game() {
        // Works only from the home screen while the lock is free. Because || short-circuits, a
        // press from another menu returns without taking or refreshing the lock.
        if (BaseMenu.menuIndex != CM_MENU.MAIN || !PressMenuBtn()) return;
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        ObjectTools.panelDismissBack("01_other");
        ObjectTools.panelDismissBack("03_chr_bar_panel");
        DismissBack_05_ability_panel();
        // Slot arrows are hidden while the mode select is open; set_btn_back shows them again.
        Display_Util.Hide_SlotBtn();
        BringInForward_menu_modeSelect_panel();
        DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
        Util.Set_MenuState(CM_MENU.GAME_SELECT);
        // GAME_SELECT has no tab, so SetMenuBtnState leaves all seven tabs enabled and normal.
        SetMenuBtnState(CM_MENU.GAME_SELECT);
    }
    /// ///slot back/nextボタン押下時処理///
    public void set_btn_slotback() {
        // Steps back one slot. At slot 0, the clamp in Set_Slot keeps it at 0 instead of wrapping
        // to the last slot.
        Set_Slot(BaseGame.slotIndex - 1);
    }
    public void set_btn_slotnext() {
        Set_Slot(BaseGame.slotIndex + 1);
    }
    /// <summary>
    /// Steps to that slot (kept within the slots); DelaySlotUpdater shows it, or the nearest
    /// character when it is empty.
    /// </summary>
    private void Set_Slot(int slotIndex) {
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_SLOT_MOVE);
        // Clamps to 0 through MAX_CHARACTER_NUM - 1, so pressing next on the last slot stays
        // there. The sound has already played even when the clamp leaves the slot unchanged.
        BaseGame.slotIndex = Mathf.Clamp(slotIndex, 0, CommonVariables.MAX_CHARACTER_NUM - 1);
        DelaySlotUpdater.SlotUpdate();
    }
    /// ///socialボタン―ボタン押下時処理///
    public void set_btn_social() {
        // Only plays the button sound; nothing else happens here on a social press.
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
    }
	public void Active_StaminaPanel() {
        // Opens the stamina popup and records it without checking for an open star popup, unlike
        // the two toggle handlers.
        m_topPanelType = TOPPANEL_TYPE.STAMINA;
        ObjectTools.panelBringInForward("11_stamina_poup");
	}

	
	private void setModeBtnState(string state) {
		// Sets the look of the 00_mode toggle button by state name. Each handler passes its own
		// name, such as main, shop or world; a missing object is skipped.
		GameObject go = GameObject.Find("00_mode");
		if (go != null) {
			UIStateToggleBtn btn = (UIStateToggleBtn)go.GetComponent("UIStateToggleBtn");
			btn.SetToggleState(state);
		}
	}
	
	///main menu camera
	public static void SetCameraTransform(int type) {
		// Places the camera at one of three fixed presets chosen by type. Any other value, or a
		// scene without Main Camera, leaves the camera unchanged. Most handlers pass 0 and
		// set_btn_ranking passes 2.
		GameObject go = GameObject.Find("Main Camera");
        if (go == null) {
            return;
		}
        switch (type) {
            case 0:
                go.transform.position = new Vector3(-46f, 30f, 80f);
                go.transform.rotation = Quaternion.Euler(22f, -229f, 1.3f);
                break;

            case 1:
                go.transform.position = new Vector3(62f, 5.6f, -53f);
                go.transform.rotation = Quaternion.Euler(6.10f, -40.00f, 0.60f);
                
                break;

            case 2:
                go.transform.position = new Vector3(29f, 10f, -50f);
                go.transform.rotation = Quaternion.Euler(7f, 320f, 0f);
                break;
        }
	}

    /// ///BACKボタン押下時処理///
    public void set_btn_back() {
		// Back shares the press lock with the tabs. It is ignored while any lock is held,
		// including the long one from set_btn_ranking.
		if (!PressMenuBtn()) return;
        // Starts the menu music through FadeBgm only when that track is not already playing, so a
        // running track is not restarted.
        if (!BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.BG_BASIC_MENU))
            BaseGame.sound.FadeBgm(1f, CM_SOUND.BG_BASIC_MENU);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        // These three steps run for every menu being left: the mode select ability panel goes, the
        // slot arrows return and the camera resets to preset 0.
        ObjectTools.panelDismissBack("menu_modeSelect_ability_panel");
        Display_Util.Show_SlotBtn();
		SetCameraTransform(0);
        // Dispatches on the menu being left, read before the later Util.Set_MenuState call. From
        // MAIN no case matches, and only the shared steps before and after the switch run.
        switch(BaseMenu.menuIndex) {
        case CM_MENU.GAME_SELECT:
            DismissBack_menu_modeSelect_panel();
            ObjectTools.panelBringInForward("01_other");
            ObjectTools.panelBringInForward("03_chr_bar_panel");
            BringInForward_05_ability_panel();
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.1f);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.15f);
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.3f);
            break;

        // Shop, locker and trophy bring in the character bar themselves and pass _ischr false.
        // Mission, option, help and ranking pass true, so Set_BackMenu brings in both 01_other and
        // the bar.
        case CM_MENU.SHOP:
            panelDismissBackShop();
            MenuLoader.ShopUnload();
            ObjectTools.panelBringInForward("03_chr_bar_panel");
            Set_BackMenu(false, true);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			// Re-dresses the current slot's character from its _playerAttrs. humanObj is indexed
			// by slotIndex, so that slot must hold a character object.
			CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
            break;
		case CM_MENU.LOCKER:
			panelDismissBackLocker();
			MenuLoader.LockerUnload();
			ObjectTools.panelBringInForward("03_chr_bar_panel");
			Set_BackMenu(false, true);
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
			break;
        // Mission has no MenuLoader unload and no re-dress; only its panels are dismissed.
        case CM_MENU.MISSION:
            panelDismissBackMission();
            Set_BackMenu(true, true);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
            break;
        case CM_MENU.TROPHY:
            panelDismissBackTrophy();
            MenuLoader.TrophyUnload();
            ObjectTools.panelBringInForward("03_chr_bar_panel");
            Set_BackMenu(false, true);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
            break;
        case CM_MENU.OPTION:
            MenuLoader.OptionUnload();
            ObjectTools.panelDismissBack("UI_Pause_Prefab");
            ObjectTools.panelDismissBack("Pause_popup_panel");
            Set_BackMenu(true, true);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
            break;
        // Undoes what set_btn_help changed: the help texture is unloaded, the help panels are
        // dismissed, the main bar buttons are re-enabled and the 00_mode renderer is turned back
        // on.
        case CM_MENU.HELP:
            menu_modeHelp.UnloadHelpMainTexture();
            ObjectTools.panelDismissBack("UI_Help_Prefab");
            ObjectTools.panelDismissBack("help_main_panel");
            ObjectTools.panelDismissBack("help_btn_panel");
			menu_modeHelp.SetEnableMainMenuBarButton(true);
			
			GameObject go = GameObject.Find("00_mode");
			if(go != null) {
				UIStateToggleBtn btn = (UIStateToggleBtn)go.GetComponent("UIStateToggleBtn");
				btn.GetComponent<Renderer>().enabled = true;
			}
            Set_BackMenu(true, true);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
            break;
        case CM_MENU.RANKING:
            panelDismissBackRankingPanel();
            Set_BackMenu(true, true);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
            break;
        }
        // After the switch, the state becomes MAIN. UpdateMenuState reads BaseMenu.menuIndex to
        // decide on the slot arrows, the mode button shows main and the home tab is selected.
        Util.Set_MenuState(CM_MENU.MAIN);
        UpdateMenuState();
        setModeBtnState("main");
        SetMenuBtnState(CM_MENU.MAIN);
    }

    /// <summary>
    /// Shows both top shop buttons again.
    /// </summary>
    private void Show_TopShopBtn() {
        Hide_TopShopBtn(false);
    }

    private void Hide_TopShopBtn2() {
        // Hides both top shop buttons.
        Hide_TopShopBtn(true);
    }

    private void Hide_TopShopBtn(bool hide) {
        // Hides or shows the two top shop buttons together, skipping any that are missing.
        // panelBringInForwardShop hides them while the shop is open, and panelDismissBackShop
        // brings them back.
        GameObject go = GameObject.Find("07_btn_pshop");
        if(go != null) {
			go.GetComponent<UIButton>().Hide(hide);
        }
        go = GameObject.Find("08_btn_sshop");
        if(go != null) {
			go.GetComponent<UIButton>().Hide(hide);
        }
    }
	
	public void tab_btn_shop() {
		// Tab handler: takes the one-second lock, selects the shop tab at once and asks MenuLoader
		// to load the shop. Unlike set_btn_shop, it changes no panels and no menu state.
		if (!PressMenuBtn()) return;
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		SetMenuBtnState(CM_MENU.SHOP);
		MenuLoader.ShopLoad();
	}
	
	public void tab_btn_locker() {
		// Same as tab_btn_shop for the locker tab and MenuLoader.LockerLoad.
		if (!PressMenuBtn()) return;
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		SetMenuBtnState(CM_MENU.LOCKER);
		MenuLoader.LockerLoad();
	}

    ///SHOPボタン押下時処理///
    public void set_btn_shop() {
		// Switches to the shop from any other menu. It takes no press lock. When the shop is
		// already open, it only resets the camera, plays the sound and sets the mode button.
		// Otherwise the switch tears down the menu being left, then the state, slot arrows, tab
		// row and shop UI are set up in that order.
		SetCameraTransform(0);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        setModeBtnState("shop");
        if(BaseMenu.menuIndex != CM_MENU.SHOP) {
            ObjectTools.panelBringInForward("01_other");
            ObjectTools.panelBringInForward("03_chr_bar_panel");
			ObjectTools.panelBringInForward("menu_modeSelect_ability_panel");
            // Shows the main character and hides the dummy before the switch. The option, help and
            // ranking cases call Set_BackMenu, which can show the dummy again for an empty slot.
            View_DummyCharacter(false);
			View_MainCharacter(true);		
			
			Display_Util.Hide_SlotBtn();
            switch(BaseMenu.menuIndex) {
            case CM_MENU.MAIN:
                Util.Set_MenuState(CM_MENU.SHOP);
                // From home with an empty slot, the lock panels are dismissed and the slot is
                // passed to Util.Select_NearSlot. With a character in the slot, the ability panel
                // is dismissed instead.
                if( Util.Check_SlotEmpty(BaseGame.slotIndex) ) {
                    ObjectTools.panelDismissBack("06_lock_panel");
                    ObjectTools.panelDismissBack("lock_big_panel");
                    ObjectTools.panelDismissBack("lock_small_panel");
                    Util.Select_NearSlot(BaseGame.slotIndex, false);
                } else {
             	    DismissBack_05_ability_panel();
                }
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;

            case CM_MENU.GAME_SELECT:
                // Leaving the mode select queues four slot-move sounds at 0.05, 0.1, 0.15 and 0.4
                // seconds, one more than most cases.
                DismissBack_menu_modeSelect_panel();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.1f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.15f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;

            case CM_MENU.LOCKER:
				panelDismissBackLocker();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;

            case CM_MENU.MISSION:
                panelDismissBackMission();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;

            case CM_MENU.TROPHY:
                panelDismissBackTrophy();
                MenuLoader.TrophyUnload();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;

            case CM_MENU.OPTION:
                MenuLoader.OptionUnload();
                ObjectTools.panelDismissBack("UI_Pause_Prefab");
                ObjectTools.panelDismissBack("Pause_popup_panel");
                
                // Option was shown without the home panels, so Set_BackMenu(false, false) only
                // settles the lock or ability panels and decides which character model shows.
                Set_BackMenu(false, false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            case CM_MENU.HELP:
				panelDismissBackHelpPanel();

                menu_modeHelp.UnloadHelpMainTexture();
                Set_BackMenu(false, false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            case CM_MENU.RANKING:
                panelDismissBackRankingPanel();
                Set_BackMenu(false, false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            }
            Util.Set_MenuState(CM_MENU.SHOP);
            UpdateMenuState();
            SetMenuBtnState(CM_MENU.SHOP);
			// The shop UI is opened last, after the state and tab row are set.
			panelBringInForwardShop();
        }
    }
	
	public void panelBringInForwardShop() {
		// Hides the top shop buttons while the shop is up, then pushes a ShopUIOpen command with
		// argument 0 to MainCommon instead of opening the shop directly.
		Hide_TopShopBtn(true);
		MainCommon.Instance.PushMainProcessCommand(EMainProcessType.ShopUIOpen,0);
	}
	
	public void panelDismissBackShop() {
        // The top shop buttons always come back. The shop UI is closed only if its instance
        // exists, so this can run even when the shop never opened.
        Hide_TopShopBtn(false);
		if(UIMenuShop.Instance != null) {
			UIMenuShop.Instance.UIShopClose();
		}
	}
	
	
	///mission popup region

    ///MISSIONボタン押下時処理///
    public void set_btn_mission() {
        // Same pattern as set_btn_shop for the mission screen. Here, leaving the shop or locker
        // also unloads them through MenuLoader. The option, help and ranking cases pick the dummy
        // or the main character by whether the slot is empty.
        SetCameraTransform(0);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        setModeBtnState("mission");
        if(BaseMenu.menuIndex != CM_MENU.MISSION) {
            ObjectTools.panelBringInForward("01_other");
            ObjectTools.panelBringInForward("03_chr_bar_panel");
			ObjectTools.panelBringInForward("menu_modeSelect_ability_panel");
			View_MainCharacter(true);
			View_DummyCharacter(false);
			
			Display_Util.Hide_SlotBtn();
            switch(BaseMenu.menuIndex) {
            case CM_MENU.MAIN:
                if( Util.Check_SlotEmpty(BaseGame.slotIndex) ) {
                    ObjectTools.panelDismissBack("06_lock_panel");
                    ObjectTools.panelDismissBack("lock_big_panel");
                    ObjectTools.panelDismissBack("lock_small_panel");
                    Util.Select_NearSlot(BaseGame.slotIndex, false);
                } else {
             	    DismissBack_05_ability_panel();
                }
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;

            case CM_MENU.GAME_SELECT:
                DismissBack_menu_modeSelect_panel();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.1f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.15f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;

            case CM_MENU.SHOP:
                panelDismissBackShop();
				MenuLoader.ShopUnload();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;

            case CM_MENU.LOCKER:
				panelDismissBackLocker();
				MenuLoader.LockerUnload();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;

            case CM_MENU.TROPHY:
                panelDismissBackTrophy();
                MenuLoader.TrophyUnload();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;

            case CM_MENU.OPTION:
                MenuLoader.OptionUnload();
                ObjectTools.panelDismissBack("UI_Pause_Prefab");
                ObjectTools.panelDismissBack("Pause_popup_panel");
                // For an empty slot, the dummy body shows, the main character bar is hidden and
                // the lock panels are dismissed. Otherwise the main character shows and the
                // ability panel is dismissed.
                if( Util.Check_SlotEmpty(BaseGame.slotIndex) ) {
					View_MainCharacter(false);
					View_DummyCharacter(true);
                    ObjectTools.panelDismissBack("06_lock_panel");
                    ObjectTools.panelDismissBack("lock_big_panel");
                    ObjectTools.panelDismissBack("lock_small_panel");
                } else {
					View_MainCharacter(true);
					View_DummyCharacter(false);
                    DismissBack_05_ability_panel();
                }
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            case CM_MENU.HELP:
				panelDismissBackHelpPanel();
                menu_modeHelp.UnloadHelpMainTexture();
                if( Util.Check_SlotEmpty(BaseGame.slotIndex) ) {
                    ObjectTools.panelDismissBack("06_lock_panel");
                    ObjectTools.panelDismissBack("lock_big_panel");
                    ObjectTools.panelDismissBack("lock_small_panel");
					View_DummyCharacter(true);
                } else {
					View_MainCharacter(true);
					View_DummyCharacter(false);
                    DismissBack_05_ability_panel();
                }
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            case CM_MENU.RANKING:
                panelDismissBackRankingPanel();
                if( Util.Check_SlotEmpty(BaseGame.slotIndex) ) {
					View_MainCharacter(false);
					View_DummyCharacter(true);
                    ObjectTools.panelDismissBack("06_lock_panel");
                    ObjectTools.panelDismissBack("lock_big_panel");
                    ObjectTools.panelDismissBack("lock_small_panel");
                } else {
					View_MainCharacter(true);
					View_DummyCharacter(false);
                    DismissBack_05_ability_panel();
                }
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            }
            // MISSION has no tab, so SetMenuBtnState leaves all seven tabs normal. The mission
            // panels come in last.
            Util.Set_MenuState(CM_MENU.MISSION);
            UpdateMenuState();
            SetMenuBtnState(CM_MENU.MISSION);
            panelBringInForwardMission();
        }
	}
	
	/// <summary>
	/// Puts the home layout around the character back, or removes it. _isbringInforward picks the
	/// direction, and _ischr adds 01_other and the character bar. For an empty slot, the lock
	/// panels follow the direction and the dummy is shown both ways. For a filled slot, the main
	/// character shows and the ability panels follow the direction. Example: (true, true) from help
	/// with a filled slot brings in 01_other, the bar and both ability panels.
	/// </summary>
	public void Set_BackMenu(bool _ischr, bool _isbringInforward) {
		if(_isbringInforward == true){
			if(_ischr == true){
				ObjectTools.panelBringInForward("01_other");
				ObjectTools.panelBringInForward("03_chr_bar_panel");
			}
	      if( Util.Check_SlotEmpty(BaseGame.slotIndex) ) {
				ObjectTools.panelBringInForward("06_lock_panel");
			    ObjectTools.panelBringInForward("lock_big_panel");
			    ObjectTools.panelBringInForward("lock_small_panel");
				View_DummyCharacter(true);
	      } else {
				View_MainCharacter(true);
				View_DummyCharacter(false);
				BringInForward_05_ability_panel();
	      }
		}else{
				if(_ischr == true){
				ObjectTools.panelDismissBack("01_other");
				ObjectTools.panelDismissBack("03_chr_bar_panel");
				}
	      if( Util.Check_SlotEmpty(BaseGame.slotIndex) ==true) {
			    ObjectTools.panelDismissBack("06_lock_panel");
			    ObjectTools.panelDismissBack("lock_big_panel");
			    ObjectTools.panelDismissBack("lock_small_panel");
				View_DummyCharacter(true);
	      } else {
				View_MainCharacter(true);
				View_DummyCharacter(false);
				DismissBack_05_ability_panel();
	      }
		}   
	}	
	public static void panelBringInForwardMission() {
		// Shows the mission root, the first view and the three bl panels; Ms_SecondView is not
		// brought in here.
		ObjectTools.panelBringInForward("Ms_Root");
		ObjectTools.panelBringInForward("Ms_FirstView");
        ObjectTools.panelBringInForward("ms_modeSelect_bl1_panel");
        ObjectTools.panelBringInForward("ms_modeSelect_bl2_panel");
        ObjectTools.panelBringInForward("ms_modeSelect_bl3_panel");
    }

    public static void panelDismissBackMissionFirst() {
        // Removes only the first view and its bl panels, leaving Ms_Root and Ms_SecondView as they
        // are.
        ObjectTools.panelDismissBack("Ms_FirstView");
        ObjectTools.panelDismissBack("ms_modeSelect_bl1_panel");
        ObjectTools.panelDismissBack("ms_modeSelect_bl2_panel");
        ObjectTools.panelDismissBack("ms_modeSelect_bl3_panel");
    }
    public static void panelDismissBackMission() {
        // Full teardown for leaving the mission screen, including Ms_Root and Ms_SecondView.
        ObjectTools.panelDismissBack("Ms_Root");
        ObjectTools.panelDismissBack("Ms_FirstView");
        ObjectTools.panelDismissBack("ms_modeSelect_bl1_panel");
        ObjectTools.panelDismissBack("ms_modeSelect_bl2_panel");
        ObjectTools.panelDismissBack("ms_modeSelect_bl3_panel");
        ObjectTools.panelDismissBack("Ms_SecondView");
    }

	
   	///trophy popup region

    ///panel display trophy setting method
    public static void panelBringInForwardTrophy() {
        // Brings in the trophy root and its two panels; TpSecondView is not part of the bring-in.
        ObjectTools.panelBringInForward("UI trophy_root");
        ObjectTools.panelBringInForward("trophy_pannel");
		ObjectTools.panelBringInForward("trophy_bg_pannel");

    }

    ///panel dismiss back trophy setting method
    public static void panelDismissBackTrophy() {
        ObjectTools.panelDismissBack("UI trophy_root");
        ObjectTools.panelDismissBack("trophy_pannel");
		ObjectTools.panelDismissBack("trophy_bg_pannel");
        // TpSecondView is dismissed here along with the rest, whether or not it was brought in.
        ObjectTools.panelDismissBack("TpSecondView");
    }

    /// ///TROPHYボタン押下時処理///
    public void tab_btn_trophy() {
		// Takes the one-second lock, selects the trophy tab and asks MenuLoader to load the trophy
		// screen.
		if (!PressMenuBtn()) return;
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		SetMenuBtnState(CM_MENU.TROPHY);
		MenuLoader.TrophyLoad();
	}
	
    public void set_btn_trophy() {
		// Switches to trophy. Unlike shop and locker, it plays no button sound. The trophy panels
		// come in before the state is set, and then TpFirstView refreshes its buttons.
		SetCameraTransform(0);
        setModeBtnState("trophy");
        if(BaseMenu.menuIndex != CM_MENU.TROPHY) {
            ObjectTools.panelBringInForward("01_other");
            ObjectTools.panelBringInForward("03_chr_bar_panel");
			ObjectTools.panelBringInForward("menu_modeSelect_ability_panel");
			View_MainCharacter(true);
			View_DummyCharacter(false);
			
			Display_Util.Hide_SlotBtn();
            switch(BaseMenu.menuIndex) {
            case CM_MENU.MAIN:
                Util.Set_MenuState(CM_MENU.TROPHY);
                if( Util.Check_SlotEmpty(BaseGame.slotIndex) ) {
                    ObjectTools.panelDismissBack("06_lock_panel");
                    ObjectTools.panelDismissBack("lock_big_panel");
                    ObjectTools.panelDismissBack("lock_small_panel");
                    Util.Select_NearSlot(BaseGame.slotIndex, false);
                } else {
             	    DismissBack_05_ability_panel();
                }
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;

            case CM_MENU.GAME_SELECT:
                DismissBack_menu_modeSelect_panel();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.1f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.15f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;

            case CM_MENU.SHOP:
                panelDismissBackShop();
                MenuLoader.ShopUnload();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
				// Leaving the shop or locker re-dresses the slot's character from its attributes,
				// as set_btn_back does.
				CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
                break;

            case CM_MENU.LOCKER:
				panelDismissBackLocker();
                MenuLoader.LockerUnload();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
				CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
                break;

            case CM_MENU.MISSION:
                panelDismissBackMission();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;

            case CM_MENU.OPTION:
                MenuLoader.OptionUnload();
                ObjectTools.panelDismissBack("UI_Pause_Prefab");
                ObjectTools.panelDismissBack("Pause_popup_panel");
                Set_BackMenu(false, false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            case CM_MENU.HELP:
				panelDismissBackHelpPanel();
                menu_modeHelp.UnloadHelpMainTexture();
				Set_BackMenu(false, false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            case CM_MENU.RANKING:
                panelDismissBackRankingPanel();
                Set_BackMenu(false, false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            }
            panelBringInForwardTrophy();
            Util.Set_MenuState(CM_MENU.TROPHY);
            UpdateMenuState();
			SetMenuBtnState(CM_MENU.TROPHY);
			// GameObject.Find must return an object here, because GetComponent is called on it
			// before the check. The check covers only a missing TpFirstView component.
			TpFirstView firstView = GameObject.Find("TpFirstView").GetComponent<TpFirstView>();
			if(firstView) {
				firstView.UpdateButton();
			}
        }
    }

    /// ///LOCKERボタン押下時処理///
    public void set_btn_locker() {
		// Same pattern for the locker. Leaving the shop calls no ShopUnload here, and the locker
		// UI opens last through panelBringInForwardLocker.
		SetCameraTransform(0);
        setModeBtnState("locker");
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        if(BaseMenu.menuIndex != CM_MENU.LOCKER) {
            ObjectTools.panelBringInForward("01_other");
            ObjectTools.panelBringInForward("03_chr_bar_panel");
			ObjectTools.panelBringInForward("menu_modeSelect_ability_panel");
			View_MainCharacter(true);
			View_DummyCharacter(false);
			
			Display_Util.Hide_SlotBtn();
            switch(BaseMenu.menuIndex) {
            case CM_MENU.MAIN:
                Util.Set_MenuState(CM_MENU.LOCKER);
                if( Util.Check_SlotEmpty(BaseGame.slotIndex) ) {
                    ObjectTools.panelDismissBack("06_lock_panel");
                    ObjectTools.panelDismissBack("lock_big_panel");
                    ObjectTools.panelDismissBack("lock_small_panel");
                    Util.Select_NearSlot(BaseGame.slotIndex, false);
                } else {
             	    DismissBack_05_ability_panel();
                }
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;

            case CM_MENU.GAME_SELECT:
                DismissBack_menu_modeSelect_panel();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.1f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.15f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;

            case CM_MENU.SHOP:
                panelDismissBackShop();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;

            case CM_MENU.MISSION:
                panelDismissBackMission();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;

            case CM_MENU.TROPHY:
                panelDismissBackTrophy();
                MenuLoader.TrophyUnload();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;

            case CM_MENU.OPTION:
                ObjectTools.panelDismissBack("UI_Pause_Prefab");
                ObjectTools.panelDismissBack("Pause_popup_panel");
                MenuLoader.OptionUnload();
                Set_BackMenu(false, false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            case CM_MENU.HELP:
				panelDismissBackHelpPanel();
                menu_modeHelp.UnloadHelpMainTexture();
				Set_BackMenu(false, false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            case CM_MENU.RANKING:
                panelDismissBackRankingPanel();
                Set_BackMenu(false, false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
				DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                break;
            }
            Util.Set_MenuState(CM_MENU.LOCKER);
            UpdateMenuState();
            SetMenuBtnState(CM_MENU.LOCKER);
            panelBringInForwardLocker();
        }
    }

	public void panelBringInForwardLocker() {
		// Queues LockerUIOpen with argument 0 on MainCommon, as the shop does with ShopUIOpen.
		MainCommon.Instance.PushMainProcessCommand(EMainProcessType.LockerUIOpen,0);
    }
	
    public void panelDismissBackLocker() {
		// Closes the locker UI only when its instance exists, so it can run when the locker never
		// opened.
		if(UIMenuLocker.Instance != null) {
			UIMenuLocker.Instance.UILockerClose();
		}
	}

    ///option popup region

    /// ///OPTIONボタン押下時処理///
    public void tab_btn_option() {
		// Takes the lock, selects the option tab and loads the option screen through MenuLoader.
		if (!PressMenuBtn()) return;
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		SetMenuBtnState(CM_MENU.OPTION);
		MenuLoader.OptionLoad();
	}

    /// ///HELPボタン押下時処理///
    public void tab_btn_help() {
		// Loads the help texture instead of a MenuLoader screen. Every path that leaves help calls
		// menu_modeHelp.UnloadHelpMainTexture.
		if (!PressMenuBtn()) return;
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		SetMenuBtnState(CM_MENU.HELP);
		menu_modeHelp.LoadHelpMainTexture();
	}

    ///help popup region

    /// ///HELPボタン押下時処理///
    public void set_btn_help() {
		
        // Switches to help with both character models and the home panels hidden. No camera reset
        // or button sound happens here, and 00_mode is hidden rather than given a state.
        // panelDismissBackHelpPanel and the HELP case in set_btn_back undo the hidden mode button
        // and the disabled bar buttons.
        if (BaseMenu.menuIndex != CM_MENU.HELP) {
			View_MainCharacter(false);
			View_DummyCharacter(false);
			ObjectTools.panelDismissBack("01_other");
            ObjectTools.panelDismissBack("03_chr_bar_panel");
			ObjectTools.panelDismissBack("menu_modeSelect_ability_panel");
			
			
            switch (BaseMenu.menuIndex) {
                case CM_MENU.MAIN:
                    Util.Set_MenuState(CM_MENU.HELP);
                    // From home, the lock or ability panels are dismissed the same way as in the
                    // other handlers before help opens.
                    if( Util.Check_SlotEmpty(BaseGame.slotIndex) ) {
                        ObjectTools.panelDismissBack("06_lock_panel");
                        ObjectTools.panelDismissBack("lock_big_panel");
                        ObjectTools.panelDismissBack("lock_small_panel");
                        Util.Select_NearSlot(BaseGame.slotIndex, false);
                    } else {
                        DismissBack_05_ability_panel();
                    }
                    DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                    break;

                case CM_MENU.GAME_SELECT:
                    DismissBack_menu_modeSelect_panel();
					View_MainCharacter(false);
					View_DummyCharacter(false);
                    DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                    DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.1f);
                    DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.15f);
                    break;

                case CM_MENU.MISSION:
                    panelDismissBackMission();
					View_MainCharacter(false);
					View_DummyCharacter(false);
                    DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                    break;
                case CM_MENU.TROPHY:
                    panelDismissBackTrophy();
                    MenuLoader.TrophyUnload();
					View_MainCharacter(false);
					View_DummyCharacter(false);
                    DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                    break;
                case CM_MENU.SHOP:
                    panelDismissBackShop();
                    MenuLoader.ShopUnload();
					View_MainCharacter(false);
					View_DummyCharacter(false);
                    DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                    break;
                case CM_MENU.LOCKER:
					panelDismissBackLocker();
                    MenuLoader.LockerUnload();
					View_MainCharacter(false);
					View_DummyCharacter(false);
                    DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                    break;
                case CM_MENU.OPTION:
                    // Leaving option or ranking queues its sound at 0.4 seconds, and the
                    // characters stay hidden as set above.
                    MenuLoader.OptionUnload();
                    ObjectTools.panelDismissBack("UI_Pause_Prefab");
                    ObjectTools.panelDismissBack("Pause_popup_panel");
                    DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
                    break;
                case CM_MENU.RANKING:
                    panelDismissBackRankingPanel();
                    DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
					break;
            }
            Util.Set_MenuState(CM_MENU.HELP);
            UpdateMenuState();
			
            SetMenuBtnState(CM_MENU.HELP);
			// The 00_mode button is hidden by turning off its renderer instead of changing its
			// toggle state.
			GameObject go = GameObject.Find("00_mode");
			if(go != null) {
				UIStateToggleBtn btn = (UIStateToggleBtn)go.GetComponent("UIStateToggleBtn");
				btn.GetComponent<Renderer>().enabled = false;
			}
			go = GameObject.Find("helpPanelManager");
			if(go != null) {
				UIPanelManager panelManager = (UIPanelManager)go.GetComponent("UIPanelManager");
				// Opens panel 0 of the help panel manager, so help always starts at that index.
				panelManager.BringIn(0);
			}
			menu_modeHelp.SetEnableMainMenuBarButton(false);
			
            go = GameObject.Find("UI_Help_Prefab");
            if(go != null) {
                menu_modeHelp modeHelp = (menu_modeHelp)go.GetComponent("menu_modeHelp");
				// SetMenuInHelp runs on the help object before the help prefab and its panels are
				// brought forward.
				modeHelp.SetMenuInHelp();
            }
            ObjectTools.panelBringInForward("UI_Help_Prefab");
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
            ObjectTools.panelBringInForward("help_main_panel");
            ObjectTools.panelBringInForward("help_btn_panel");
        }
    }

    ///option popup region

    /// ///OPTIONボタン押下時処理///
    public void set_btn_option() {
		// Resets the camera and queues a slot-move sound even when option is already open; the
		// menu switch runs only when coming from another menu. The pause prefab panels come in
		// before the previous menu is torn down.
		SetCameraTransform(0);
        DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
        setModeBtnState("option");
        if(BaseMenu.menuIndex != CM_MENU.OPTION) {
            ObjectTools.panelDismissBack("01_other");
            ObjectTools.panelDismissBack("03_chr_bar_panel");
			ObjectTools.panelDismissBack("menu_modeSelect_ability_panel");
            ObjectTools.panelBringInForward("UI_Pause_Prefab");
            ObjectTools.panelBringInForward("Pause_popup_panel");
			View_MainCharacter(false);
			View_DummyCharacter(false);
			
            switch(BaseMenu.menuIndex) {
            case CM_MENU.MAIN:
                Util.Set_MenuState(CM_MENU.OPTION);
                if( Util.Check_SlotEmpty(BaseGame.slotIndex) ) {
                    ObjectTools.panelDismissBack("06_lock_panel");
                    ObjectTools.panelDismissBack("lock_big_panel");
                    ObjectTools.panelDismissBack("lock_small_panel");
                    Util.Select_NearSlot(BaseGame.slotIndex, false);
                } else {
                    DismissBack_05_ability_panel();
                }
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;

            case CM_MENU.GAME_SELECT:
                DismissBack_menu_modeSelect_panel();
				View_MainCharacter(false);
			  	View_DummyCharacter(false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.1f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.15f);
                break;

            case CM_MENU.MISSION:
                panelDismissBackMission();
				View_MainCharacter(false);
				View_DummyCharacter(false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;

            case CM_MENU.TROPHY:
                panelDismissBackTrophy();
                MenuLoader.TrophyUnload();
				View_MainCharacter(false);
				View_DummyCharacter(false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;

            case CM_MENU.SHOP:
                panelDismissBackShop();
                MenuLoader.ShopUnload();
				View_MainCharacter(false);
				View_DummyCharacter(false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;

            case CM_MENU.LOCKER:
				panelDismissBackLocker();
				MenuLoader.LockerUnload();
				View_MainCharacter(false);
				View_DummyCharacter(false);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
                break;
            case CM_MENU.HELP:
                // Help and ranking add no sound of their own here; panelDismissBackHelpPanel
                // queues one at 0.05 seconds.
                panelDismissBackHelpPanel();
                menu_modeHelp.UnloadHelpMainTexture();
                break;
            case CM_MENU.RANKING:
                panelDismissBackRankingPanel();
                break;
            }
            Util.Set_MenuState(CM_MENU.OPTION);
            UpdateMenuState();
            SetMenuBtnState(CM_MENU.OPTION);
        }
    }
	
	///start ranking panel logical

    /// ///RANKING(earth) ボタン押下時処理///
    public void set_btn_ranking() {
		// The only handler that uses PressMenuBtnWait. After a ranking press, the tabs and back
		// stay locked until GoHome or RunMenuBtnEnable changes the lock.
		if(!PressMenuBtnWait()) return;
		
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        // Camera preset 2 is used only by this handler.
        SetCameraTransform(2);
        DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
        setModeBtnState("world");
        if(BaseMenu.menuIndex != CM_MENU.RANKING) {
            ObjectTools.panelDismissBack("01_other");
            ObjectTools.panelDismissBack("03_chr_bar_panel");
			ObjectTools.panelDismissBack("menu_modeSelect_ability_panel");
			View_MainCharacter(false);
			View_DummyCharacter(false);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
            switch(BaseMenu.menuIndex) {
            case CM_MENU.MAIN:
                Util.Set_MenuState(CM_MENU.RANKING);
                if( Util.Check_SlotEmpty(BaseGame.slotIndex) ) {
                    ObjectTools.panelDismissBack("06_lock_panel");
                    ObjectTools.panelDismissBack("lock_big_panel");
                    ObjectTools.panelDismissBack("lock_small_panel");
                    Util.Select_NearSlot(BaseGame.slotIndex, false);
                } else {
             	    DismissBack_05_ability_panel();
                }
                break;
            case CM_MENU.GAME_SELECT:
                DismissBack_menu_modeSelect_panel();
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.1f);
                DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.15f);
                break;

            case CM_MENU.MISSION:
                panelDismissBackMission();
                break;

            case CM_MENU.TROPHY:
                panelDismissBackTrophy();
                MenuLoader.TrophyUnload();
                break;

            case CM_MENU.SHOP:
                panelDismissBackShop();
                MenuLoader.ShopUnload();
                break;

            case CM_MENU.LOCKER:
				panelDismissBackLocker();
                MenuLoader.LockerUnload();
                break;
            case CM_MENU.HELP:
                panelDismissBackHelpPanel();
                menu_modeHelp.UnloadHelpMainTexture();
                break;
            case CM_MENU.OPTION:
                MenuLoader.OptionUnload();
                ObjectTools.panelDismissBack("UI_Pause_Prefab");
                ObjectTools.panelDismissBack("Pause_popup_panel");
                break;
            }
        }

		// These steps run even when ranking is already open: menu_ranking gets Set_RankingStep
		// through SendMessage and the network popup is shown. The Find result is used without a
		// check, so menu_ranking must exist.
		GameObject.Find("menu_ranking").SendMessage("Set_RankingStep");
		Popup_Util.View_NetWorkPopup();
		
        // State and tab are set outside the if, unlike the other set_btn_ handlers.
        // UpdateMenuState is not called, so the slot arrows keep their renderer state.
        Util.Set_MenuState(CM_MENU.RANKING);
        SetMenuBtnState(CM_MENU.RANKING);
	}
	
	private void panelDismissBackHelpPanel() {
		// Help teardown used when leaving help for another menu. It removes the help panels,
		// re-enables the main bar buttons, turns the 00_mode renderer back on and queues a
		// slot-move sound at 0.05 seconds.
		ObjectTools.panelDismissBack("UI_Help_Prefab");
        ObjectTools.panelDismissBack("help_main_panel");
        ObjectTools.panelDismissBack("help_btn_panel");
		menu_modeHelp.SetEnableMainMenuBarButton(true);
		
		GameObject go = GameObject.Find("00_mode");
		if(go != null) {
			UIStateToggleBtn btn = (UIStateToggleBtn)go.GetComponent("UIStateToggleBtn");
			btn.GetComponent<Renderer>().enabled = true;
		}
		DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
	}
	
    private void panelDismissBackRankingPanel() {
        // Dismisses the two ranking panels; no MenuLoader unload is involved.
        ObjectTools.panelDismissBack("00_national_rank");
        ObjectTools.panelDismissBack("01_chracter_rank");
    }

    //---------------------
    // Subfunctions
    //---------------------

    /// メインメニュー画面表示状態更新用処理
    private void UpdateMenuState() {
        // Help, option and ranking leave the slot arrows untouched. Every other menu turns on the
        // renderers of 10_btn_back and 11_btn_next, skipping any that are missing. This method
        // never turns them off.
        switch (BaseMenu.menuIndex) {
            case CM_MENU.HELP:
            case CM_MENU.OPTION:
            case CM_MENU.RANKING:
                break;
            default:
				GameObject go;
                go = GameObject.Find("10_btn_back");
                if (go != null) {
                    go.GetComponent<Renderer>().enabled = true;
                }
                go = GameObject.Find("11_btn_next");
                if (go != null) {
                    go.GetComponent<Renderer>().enabled = true;
                }
                break;
        }
    }

	/// <summary>
	/// Shows the dummy at a fixed local position, or hides it by moving it 10000 units down while
	/// leaving the object active. With no dummy_body in the scene, it does nothing.
	/// </summary>
	public static void View_DummyCharacter(bool _isview)
    {
		if(dummy_body != null) {
			if(_isview == true)
				dummy_body.transform.localPosition = new Vector3(-0.65f, 1.64f, -5.5f);
			else
				dummy_body.transform.localPosition = new Vector3(0, -10000, 0);
		}
	}
	
	/// <summary>
	/// First parents every character body under the 03_chr_bar toggle button, so the models move
	/// with that button's transform. When showing, the trophy platform grade picks the button's
	/// state after clamping to 0 through 3: a grade of 5 becomes 3 and -1 becomes 0. The 03_chr_bar
	/// object must exist.
	/// </summary>
	private void View_MainCharacter(bool _isview) {
		UIStateToggleBtn uiStateToggleBtn = (UIStateToggleBtn)GameObject.Find("03_chr_bar").GetComponent("UIStateToggleBtn");
		for(int i=0; i<BaseGame.humanObj.Length; ++i) {
			// Slots without a character hold null and are skipped.
			if(BaseGame.humanObj[i] != null) {
				// The parent is reassigned only when it differs, so repeated calls leave bodies
				// that are already parented alone.
				if(BaseGame.humanObj[i]._body.transform.parent != uiStateToggleBtn.transform) {
					BaseGame.humanObj[i]._body.transform.parent = uiStateToggleBtn.transform;
				}
			}
		}
		if(_isview) {
			int platformGrade = BaseTrophy.instance().GetPlatformGrade();
			if(platformGrade < 0) {
				platformGrade = 0;
			} else if(3 < platformGrade) {
				platformGrade = 3;
			}
			uiStateToggleBtn.SetState(platformGrade);
			ObjectTools.panelBringInForward("03_chr_bar_panel");
			
		} else {
			ObjectTools.panelDismissBack("03_chr_bar_panel");
		}
	}
}
