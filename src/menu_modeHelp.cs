/*
 * Runs a help screen built from tabbed panels under a panel manager. Awake files each HelpTab by
 * its panel index. Start finds buttons by name and wires them to this script's methods through
 * method-name strings. Each event handler brings in a panel, loads its textures and records it in
 * _controlTabIndex, so that tabBtn or backBtn can unload them later. Init stacks localized labels
 * down each column through SetHelpText, which shares _lineOffset and the style flags with it.
 * SetGameInHelp and SetMenuInHelp switch between a single-event in-game view and the full menu
 * view, and both finish by calling Init.
 */
using UnityEngine;

using System.Collections.Generic;
public class menu_modeHelp : MonoBehaviour {

	/// <summary>
	/// Each list is scrolled to the top by resetScroll, driven every frame by Update, and
	/// repositioned at the end of Init.
	/// </summary>
	public UIScrollList[] _scrollLists;
	/// <summary>
	/// These buttons are hidden in the in-game view and shown with their colliders disabled in the
	/// menu view, so they display but cannot be pressed.
	/// </summary>
	public UIButton[] _wenlocks;
	/// <summary>
	/// Language the labels were last laid out for. MAX means none yet, so the next Init call runs
	/// in full.
	/// </summary>
	public CM_LANGUAGE _setLanguage = CM_LANGUAGE.MAX;


	/// <summary>
	/// Panel index of the last tab handled by tabBtn. Its default of 0 matches panel 0, which Start
	/// brings in first, so pressing that first tab again does nothing.
	/// </summary>
	private int _oldTabIndex;
	/// <summary>
	/// World y where the next label goes. SetHelpText takes it from a label's own position after
	/// _resetOffset is set, then lowers it after each label it fills.
	/// </summary>
	private float _lineOffset;
	/// <summary>
	/// The space values and the line height below are set by SetCharSize from _bigChar and used
	/// only in the offset arithmetic of SetHelpText.
	/// </summary>
	private float _lineSpaceUp;
	private float _lineSpaceDown;
	private float _characterSize;
	/// <summary>
	/// Column width for labels. SetHelpText passes it minus 2 to SpriteText.maxWidth, so 40 becomes
	/// 38.
	/// </summary>
	private float _maxWidth;
	/// <summary>
	/// Set by Init before each SetHelpText call to mark heading-style labels. It selects spacing,
	/// icon size and the color tag prefix.
	/// </summary>
	private bool _bigChar;
	/// <summary>
	/// While true, SetHelpText only looks up and caches label objects and returns before any
	/// layout.
	/// </summary>
	private bool _cache;

	/// <summary>
	/// One slot per panel index 0..13, filled in Awake or lazily by GetTab.
	/// </summary>
	public HelpTab[] _helpTaps = new HelpTab[14];
	/// <summary>
	/// Panel index of the event help page whose textures are loaded, or -1 when none.
	/// </summary>
	private int _controlTabIndex = -1;

	/// <summary>
	/// When true, the next SetHelpText call restarts the column at its own label's y and clears the
	/// flag.
	/// </summary>
	private bool _resetOffset = true;

	/// <summary>
	/// Maps a text key to its label object. Keys are localization keys, except -1..-3, which are
	/// positioned but never given text.
	/// </summary>
	private Dictionary<int, GameObject> _labels = new Dictionary<int, GameObject>();

	void Awake()
	{
		// help tabs are indexed by their panel index, not by their order in the editor
		Transform obj = transform.FindChild("help_main_panel/helpPanelManager");	
		
		for(int childIndex = 0; childIndex < obj.GetChildCount(); childIndex++)
		{			
			Transform childAtIndex = obj.GetChild(childIndex);			
			UIPanel childPanel = childAtIndex.gameObject.GetComponent<UIPanel>();
			
			if(childPanel != null)
			{
				// The panel index must be 0..13 or this assignment throws. If two panels share an
				// index, the later child overwrites the earlier one.
				_helpTaps[childPanel.index] = childPanel.GetComponent<HelpTab>();
			}
		}
	}

	void OnDestroy()
	{
		// Releases the two help atlases named in LoadHelpMainTexture.
		UnloadHelpMainTexture();
	}

	// Use this for initialization
	void Start () {
		// The sound manager is looked up lazily here in case no other script has set it yet.
		if(BaseGame.sound == null)
		{
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();	
		}

		GameObject obj = GameObject.Find("helpPanelManager");
		if(obj != null)
		{
			UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
			// Shows panel 0 first, consistent with the default _oldTabIndex of 0.
			manager.BringIn(0);
		}

		// objNames and methods are parallel arrays: the button at index i invokes methods[i] by
		// name. For example, "shopArcheryModeBtn" at index 7 calls setIndividualTab. Both arrays
		// must keep the same order and length.
		string[] objNames = {
			 "shop100ModeBtn"
			,"shop110ModeBtn"
			,"shopTripleModeBtn"
			,"shopPoleModeBtn"
			,"shopButterflyModeBtn"
			,"shopFreestyleModeBtn"
			,"shopDoubleModeBtn"
			,"shopArcheryModeBtn"
			,"shopCanoeModeBtn"
		};

		string[] methods = {
			 "set100mTab"
			,"set110mTab"
			,"setTripleTab"
			,"setPoleTab"
			,"setButterflyTab"
			,"setFreestyleTab"
			,"setDoubleTab"
			,"setIndividualTab"
			,"setKayakTab"
		};

		for( int i = 0 ; i < objNames.Length ;++i)
		{
			obj = GameObject.Find(objNames[i]);
			if(obj != null)
			{
				// Any object found under these names must carry a ModeSelectBtn component.
				ModeSelectBtn button = obj.GetComponent<ModeSelectBtn>();
				button.scriptWithMethodToInvoke = this;
				button.methodToInvoke = methods[i];
			}
		}
		
		obj = GameObject.Find("03_helpCloseBtn");
		if(obj != null)
		{
			UIButton btn = obj.GetComponent<UIButton>();
			btn.scriptWithMethodToInvoke = this;
			btn.methodToInvoke = "closeBtn";
		}
		
		obj = GameObject.Find("15_helpbackBtn");
		if(obj != null)
		{
			UIButton btn = obj.GetComponent<UIButton>();
			btn.scriptWithMethodToInvoke = this;
			btn.methodToInvoke = "backBtn";
		}
		
		obj = GameObject.Find("eulabtn");
		if(obj != null)
		{
			UIButton btn = obj.GetComponent<UIButton>();
			btn.scriptWithMethodToInvoke = this;
			btn.methodToInvoke = "eulabtn";
		}
		
		// Every top-row tab calls tabBtn, which reads the panel manager's CurrentPanel to learn
		// which tab is now active.
		for( int i = 0 ; i < _tabBtnNames.Length ; ++i)
		{
			obj = GameObject.Find(_tabBtnNames[i]);
			if(obj != null)
			{
				// The UIPanelTab component is used here through its UIRadioBtn base type.
				UIRadioBtn btn = obj.GetComponent<UIPanelTab>();
				btn.scriptWithMethodToInvoke = this;
				btn.methodToInvoke = "tabBtn";
			}
		}
		
		_cache = true;
		Init(-1);
		_cache = false;

		_setLanguage = CM_LANGUAGE.MAX;
		
		// Version text on help page
		
		obj = GameObject.Find("07_btn_vstring");
		if(obj != null)
		{
			// Prefixes the value from Util_Setting.Get_Version with "V" on the help page's version
			// label.
			obj.GetComponent<SpriteText>().Text = "V" + Util_Setting.Get_Version();
		}
	}
	
	/// <summary>
	/// Load and Unload must name the same two atlas paths so that everything loaded here is
	/// released on destroy.
	/// </summary>
	public static void LoadHelpMainTexture()
	{
		string[] sprites = {"Sprite Atlases/Help/help main menu 0", "Sprite Atlases/Help/help window"};
		MaterialLoader.Load(sprites, GameObject.Find("menu_cmd"), "set_btn_help", 0.1f, true);
	}
	public static void UnloadHelpMainTexture()
	{
		string[] sprites = {"Sprite Atlases/Help/help main menu 0", "Sprite Atlases/Help/help window"};
		MaterialLoader.Unload(sprites, 1f);
	}

	void resetScroll()
	{
		
		// Moves each scroll list to position 0.
		for(int i=0; i<_scrollLists.Length; i++)
			_scrollLists[i].ScrollListTo(0);
	}
	
	//help literal tab index
	private static string[] _tabBtnNames = {	"01_btn_about",
									"02_btn_control",
									"03_btn_mode",
									"04_btn_shop",
									"05_btn_credits"
										};
	
	
	/// <summary>
	/// Returns the cached HelpTab if one exists. Otherwise it finds the panel object by a fixed
	/// name whose case number equals the BringIn index; for example, 7 maps to "08_help100mTab". It
	/// caches and returns the result, or null if the object is absent. An index outside 0..13
	/// throws at the first array access.
	/// </summary>
	HelpTab GetTab(int index)
	{
		if (_helpTaps[index] != null)
		{
			return _helpTaps[index];
		}
		
		GameObject obj = null;
		switch(index)
		{
		case 0: obj = GameObject.Find("01_helpAboutTab"); break;
		case 1: obj = GameObject.Find("02_helpControlTab"); break;
		case 2: obj = GameObject.Find("03_helpModeTab"); break;
		case 3: obj = GameObject.Find("04_helpShopTab"); break;
		case 4: obj = GameObject.Find("05_helpCreditsTab"); break;
		case 5: obj = GameObject.Find("06_helpTripleTab"); break;
		case 6: obj = GameObject.Find("07_help110mTab"); break;
		case 7: obj = GameObject.Find("08_help100mTab"); break;
		case 8: obj = GameObject.Find("09_helpPoleTab"); break;
		case 9: obj = GameObject.Find("10_helpButterflyTab"); break;
		case 10: obj = GameObject.Find("11_helpFreestyleTab"); break;
		case 11: obj = GameObject.Find("12_helpDoubleTab"); break;
		case 12: obj = GameObject.Find("13_helpIndividualTab"); break;
		case 13: obj = GameObject.Find("14_helpKayakTab"); break;
		}
		
		if (obj != null)
		{
			_helpTaps[index] = obj.GetComponent<HelpTab>();
			return _helpTaps[index];
		}
		return null;
	}
	
	void LoadTexture(int index)
	{
		// Both wrappers skip panels that GetTab cannot resolve.
		HelpTab tab = GetTab(index);
		if (tab != null)
		{
			tab.Load();
		}
	}
	void UnloadTexture(int index)
	{
		HelpTab tab = GetTab(index);
		if (tab != null)
		{
			tab.Unload();
		}
	}
	
	void tabBtn()
	{
		// Event pages are reached only from the mode tab, so any top-row tab press hides their
		// back button.
		showBackBtn(false);
		
		GameObject obj = GameObject.Find("helpPanelManager");
		
		if(obj != null)
		{
			UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
			
			// Leaving an event page releases its textures, even when its control tab is pressed
			// again. Without this they stay loaded until that page is unloaded another way.
			if (_controlTabIndex != -1)
			{
				UnloadTexture(_controlTabIndex);
				_controlTabIndex = -1;
			}
//is this tab is same have don't do any thing..
			if (_oldTabIndex == manager.CurrentPanel.index) return;
			
			// Records the new panel so a repeat press of the same tab returns early above.
			_oldTabIndex = manager.CurrentPanel.index;
		}
		
        // The sound and scroll reset happen only when the tab changed, or when no panel manager
        // was found.
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
		resetScroll();
		
	}

	void backBtn()
	{
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		GameObject mPannelMgr = GameObject.Find("helpPanelManager");
		if(mPannelMgr != null)
		{
			UIPanelManager manager = (UIPanelManager)mPannelMgr.GetComponent("UIPanelManager");
			// Returns to panel 1, the mode list that holds the event buttons.
			manager.BringIn(1); // 02_help Menu
			// Releases the event page's textures and clears the index so tabBtn will not release
			// them a second time.
			UnloadTexture(_controlTabIndex);
			_controlTabIndex = -1;
		}
		showBackBtn(false);
	}

	// Legal notice
	void eulabtn()
	{
		// Opens the legal notice page through Application.OpenURL, which hands it to the platform.
		Application.OpenURL("http://publisher.example/mobile/policies/olympic_legal");
		
	}

	public static void Close()
	{
		// Lets other scripts close help without a reference: it finds the help prefab and runs
		// closeBtn on its instance.
		GameObject obj = GameObject.Find("UI_Help_Prefab");
		if(obj != null)
		{
			menu_modeHelp script = (menu_modeHelp)obj.GetComponent("menu_modeHelp");
			script.closeBtn();
		}
	}

	public void closeBtn()
	{
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
		resetScroll();
		
		// When help was opened from pause, the pause panel is brought forward again after help is
		// dismissed.
		ObjectTools.panelDismissBack("UI_Help_Prefab");
		if(BaseGame.isPause)
		{
			ObjectTools.panelBringInForward("UI_Pause_Prefab");
		}
	}

	void showBackBtn(bool show)
	{
		GameObject obj = GameObject.Find("15_helpbackBtn");
		if(obj != null)
		{
			UIButton btn = (UIButton)obj.GetComponent("UIButton");
			// Hide takes the inverse flag, so show=true calls Hide(false).
			btn.Hide(!show);
		}
	}

	/// <summary>
	/// Every set*Tab handler runs the same steps with one fixed panel index: reset scroll, bring in
	/// the panel, record it in _controlTabIndex, load its textures, then show the back button and
	/// play the click. That index must match the case in GetTab.
	/// </summary>
	void set100mTab()
	{
		resetScroll();
		
		GameObject obj = GameObject.Find("helpPanelManager");
		if(obj != null)
		{
			UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
			manager.BringIn(7); //08_100m help
			_controlTabIndex = 7;
			LoadTexture(_controlTabIndex);
		}
		
		showBackBtn(true);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
	}

	/// <summary>
	/// Same steps for panel 6.
	/// </summary>
	void set110mTab()
	{
		resetScroll();
		
		GameObject obj = GameObject.Find("helpPanelManager");
		if(obj != null)
		{
			UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
			manager.BringIn(6); //07_110m help
			_controlTabIndex = 6;
			LoadTexture(_controlTabIndex);
		}
		
		showBackBtn(true);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
	}
	
	/// <summary>
	/// Same steps for panel 5.
	/// </summary>
	void setTripleTab()
	{
		resetScroll();
		GameObject obj = GameObject.Find("helpPanelManager");
		if(obj != null)
		{
			UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
			manager.BringIn(5); //06_triple help
			_controlTabIndex = 5;
			LoadTexture(_controlTabIndex);
		}

		showBackBtn(true);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
	}

	/// <summary>
	/// Same steps for panel 8.
	/// </summary>
	void setPoleTab()
	{
		resetScroll();
		
		GameObject obj = GameObject.Find("helpPanelManager");
		if(obj != null)
		{
			UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
			manager.BringIn(8); //09_pole help
			_controlTabIndex = 8;
			LoadTexture(_controlTabIndex);
		}

		showBackBtn(true);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
	}

	/// <summary>
	/// Same steps for panel 9.
	/// </summary>
	void setButterflyTab()
	{
		resetScroll();
		
		GameObject obj = GameObject.Find("helpPanelManager");
		if(obj != null)
		{
			UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
			manager.BringIn(9); //10_butterfly help
			_controlTabIndex = 9;
			LoadTexture(_controlTabIndex);
		}
		
		showBackBtn(true);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
	}

	/// <summary>
	/// Same steps for panel 10.
	/// </summary>
	void setFreestyleTab()
	{
		resetScroll();
		
		GameObject obj = GameObject.Find("helpPanelManager");
		if(obj != null)
		{
			UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
			manager.BringIn(10); //11_freestyle help
			_controlTabIndex = 10;
			LoadTexture (_controlTabIndex);
		}
		
		showBackBtn(true);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
	}

	/// <summary>
	/// Same steps for panel 11.
	/// </summary>
	void setDoubleTab()
	{
		resetScroll();
		
		GameObject obj = GameObject.Find("helpPanelManager");
		if(obj != null)
		{
			UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
			manager.BringIn(11); //12_double help
			_controlTabIndex = 11;
			LoadTexture(_controlTabIndex);
		}
		
		showBackBtn(true);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
	}

	/// <summary>
	/// Same steps for panel 12, the handler wired to the archery button in Start.
	/// </summary>
	void setIndividualTab()
	{
		resetScroll();
		
		GameObject obj = GameObject.Find("helpPanelManager");
		if(obj != null)
		{
			UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
			manager.BringIn(12); //13_individual help
			_controlTabIndex = 12;
			LoadTexture(_controlTabIndex);
		}
		
		showBackBtn(true);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
	}

	/// <summary>
	/// Same steps for panel 13, the handler wired to the canoe button in Start.
	/// </summary>
	void setKayakTab()
	{
		resetScroll();
		
		GameObject obj = GameObject.Find("helpPanelManager");
		if(obj != null)
		{
			UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
			manager.BringIn(13); //14_kayak help
			_controlTabIndex = 13;
			LoadTexture(_controlTabIndex);
		}

		showBackBtn(true);
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
	}

	void Update()
	{
		for (int i = 0; i < _scrollLists.Length; ++i)
		{
			// Each list's LateUpdate is called from this component's Update, once per frame.
			_scrollLists[i].LateUpdate();
		}
	}

	/// <summary>
	/// A heading shifts _lineOffset up by 0.6 before it is placed: from 10.0 it goes to 9.4. If
	/// _resetOffset is set, SetHelpText later overwrites that shift, so the first label of a column
	/// sits at its own y.
	/// </summary>
	void SetCharSize()
	{
		if(_bigChar)
		{
			_lineSpaceUp = 0.6f;
			_lineSpaceDown = 0.3f;
			_characterSize = 1.0f;
			_lineOffset -= _lineSpaceUp;

		}
		else
		{
			_lineSpaceUp = 0;
			_lineSpaceDown= 0.2f;
			_characterSize = 0.8f;
		}
	}

	/// <summary>
	/// On first use of a key it finds the child by name and caches it. Later calls with that key
	/// reuse the cached object and ignore objName. With _cache set, it returns right after the
	/// lookup.
	/// </summary>
	void SetHelpText(string objName, int key)
	{
		GameObject go = null;

		if (!_labels.TryGetValue(key, out go))
		{
			go = ObjectTools.findChild(gameObject, objName);
			// A missing child caches nothing and leaves _lineOffset unchanged, so the labels after
			// it stack where this one would have been.
			if (go == null) return;
			_labels[key] = go;
		}

		if(_cache) return;

		SetCharSize();
		
		SpriteText spriteText = go.GetComponent<SpriteText>();
		
		spriteText.multiline = true;//enable multi line sprite text
				
		spriteText.maxWidth = _maxWidth - 2;
		
		// The listed languages get tighter line spacing (0.8 instead of 1.0) and character size
		// 1.7 instead of 1.5.
		bool bFont = false;
		if( Util_Language.instance.DefaultLanguage == CM_LANGUAGE.ENG || 
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.DEU || 
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.ESP || 
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.FRA ||
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.RUS ||
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.CHN ||
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.JPN )
		{
			bFont = true;
			spriteText.lineSpacing = 0.8f;
		}
		else 
		{
			spriteText.lineSpacing = 1.0f;
		}
		
		if(_bigChar)
		{
			if ( bFont == true )
			{
				spriteText.characterSize = 1.7f;
			}
			else
			{
				spriteText.characterSize = 1.5f;
			}
		}
		else
		{
			if ( bFont == true )
			{
				spriteText.characterSize = 1.7f;
			}
			else
			{
				spriteText.characterSize = 1.5f;
			}
		}
		
		UIButton button = null;
		// A UIButton on the first child is treated as an inline icon. It is sized 17x19 with scale
		// 0.0533 for headings, or 8x8 with scale 0.0744 for body text.
		if(go.transform.GetChildCount() > 0)
		{
			button = go.transform.GetChild(0).gameObject.GetComponent<UIButton>();
			
			if(button != null)
			{
				if(_bigChar)
				{
					button.SetBleedCompensation( 0f, 0f );
					button.SetSize(17, 19);
					button.transform.localScale = new Vector3(0.05333333f, 0.05333333f, 0.55f);
				}
				else
				{
					button.SetBleedCompensation( 0f, 0f );
					button.SetSize(8, 8);
					button.transform.localScale = new Vector3(0.0744186f, 0.0744186f, 0.55f);
				}				
			}
		}
		
		if(_resetOffset)
		{
			_resetOffset = false;
			_lineOffset = go.transform.position.y;
		}
		// Only y changes; the label keeps its x and z from the scene.
		spriteText.transform.position = new Vector3(spriteText.transform.position.x, _lineOffset, spriteText.transform.position.z);

        // Keys -1..-3 are positioned but get no text, and the offset is not advanced for them.
        if(key == -3 || key == -2 || key == -1) return;
		
		// Text comes from table 0 keyed by the number as a string. Text that already starts with a
		// "[#" color tag is kept as is; otherwise headings get the #df0094 tag and body text gets
		// #4276c5.
		string result = LanguageManager.GetText(0, key.ToString());
		if(result[0] == '[' && result[1] == '#')
		{}
		else if(_bigChar)
		{
			result = "[#df0094]"+result;
		}
		else 
		{
			result = "[#4276c5]"+result;
		}

        spriteText.SetColor(Color.white);

        Util_Language.instance.Set_DirectSpriteText(spriteText.gameObject, result);

        int lineNum = spriteText.GetDisplayLineCount(); //number of line
        // Moves the offset down by the label's height. For example, three body lines give
        // 3*0.8+0.2 = 2.6, and two heading lines give 2*1.0+0.3 = 2.3, on top of the 0.6 added
        // before the heading.
        _lineOffset -= (lineNum * _characterSize + _lineSpaceDown);
	}
	
	void MenuBtnEnable(bool enable)
	{
		GameObject obj = null;
		// Shows or hides all five top-row tabs. Names that are not found are skipped.
		for(int i = 0; i < _tabBtnNames.Length; i ++)
		{
			obj = GameObject.Find(_tabBtnNames[i]);
			
			if(obj != null)
			{
				UIPanelTab btn = obj.GetComponent<UIPanelTab>();
				btn.Hide(!enable);
			}
		}
	}


    /// <summary>
    /// Builds the in-game view. It shows the close button and game backdrop, hides the menu
    /// backdrop, title, top tabs and _wenlocks, brings the help prefab forward and shows the panel
    /// for the current event. It then calls Init for that event only.
    /// </summary>
    public void SetGameInHelp()
    {
        GameObject obj = GameObject.Find("03_helpCloseBtn");
        if (obj != null)
        {
            UIButton btn = (UIButton)obj.GetComponent("UIButton");
            btn.Hide(false);
        }

        showBackBtn(false);

        obj = GameObject.Find("04_gameBackImg");
        if (obj != null)
        {
            UIButton btn = (UIButton)obj.GetComponent("UIButton");
            btn.Hide(false);
        }

        obj = GameObject.Find("00_helpbackimg");
        if (obj != null)
        {
            UIButton btn = (UIButton)obj.GetComponent("UIButton");
            btn.Hide(true);
        }

        obj = GameObject.Find("01_helptitle");
        if (obj != null)
        {
            UIButton btn = (UIButton)obj.GetComponent("UIButton");
            btn.Hide(true);
        }

        MenuBtnEnable(false);

        for (int i = 0; i < _wenlocks.Length; ++i)
        {
            _wenlocks[i].Hide(true);
        }

        ObjectTools.panelBringInForward("UI_Help_Prefab");

        obj = GameObject.Find("helpPanelManager");
        if (obj != null)
        {
            UIPanelManager manager = (UIPanelManager)obj.GetComponent("UIPanelManager");
            // Panel indices match those used by the set*Tab handlers. An event value not listed
            // leaves the current panel in place.
            switch (BaseGame.gameIndex)
            {
                case (int)CM_EVENT.SPRINT_1: //100m_h
                    manager.BringIn(7); //08_100m help
                    break;
                case (int)CM_EVENT.SPRINT_2: //110m
                    manager.BringIn(6); //07_110m help
                    break;
                case (int)CM_EVENT.ATHLETICS_TRIPLE_JUMP: //triple
                    manager.BringIn(5); //06_triple help
                    break;
                case (int)CM_EVENT.ATHLETICS_POLE_VAULT: //pole
                    manager.BringIn(8); //09_pole help
                    break;
                case (int)CM_EVENT.SWIM_MEDLEY_FREESTYLE: //freestyle
                    manager.BringIn(10); //11_freestyle help
                    break;
                case (int)CM_EVENT.SWIM_MEDLEY_BUTTERFLY: //butterfly
                    manager.BringIn(9); //10_butterfly help
                    break;
				case (int)CM_EVENT.ARCHERY:
					manager.BringIn(12); //13_individual help
					break;
				case (int)CM_EVENT.KAYAK_SINGLES:
					manager.BringIn(13); //14_kayak help
					break;
				case (int)CM_EVENT.BEACH_VOLLEY://double
					manager.BringIn(11); //12_double help
					break;
            }
        }


        // Init returns at once if the labels were already laid out for the current language.
        Init(BaseGame.gameIndex);
        resetScroll();
    }

	/// <summary>
	/// Builds the menu view. It reverses the visibility changes of SetGameInHelp, shows the tabs
	/// with tab 0 selected, and lays out every page.
	/// </summary>
	public void SetMenuInHelp()
	{
		GameObject obj = GameObject.Find("03_helpCloseBtn");
		if(obj != null)
		{
			UIButton btn = (UIButton)obj.GetComponent("UIButton");
			btn.Hide(true);
		}
		
		showBackBtn(false);
		
		obj = GameObject.Find("04_gameBackImg");
		if(obj != null)
		{
			UIButton btn = (UIButton)obj.GetComponent("UIButton");
			btn.Hide(true);
		}
		
		obj = GameObject.Find("00_helpbackimg");
		if(obj != null)
		{
			UIButton btn = (UIButton)obj.GetComponent("UIButton");
			btn.Hide(false);
		}
		
		obj = GameObject.Find("01_helptitle");
		if(obj != null)
		{
			UIButton btn = (UIButton)obj.GetComponent("UIButton");
			btn.Hide(false);
		}

		for(int i = 0; i < _wenlocks.Length; ++i)
		{
			_wenlocks[i].Hide(false);
			// Disabling the collider keeps these buttons visible but unpressable.
			_wenlocks[i].GetComponent<Collider>().enabled = false;
		}
		
		MenuBtnEnable(true);
		
		for(int i =0; i<_tabBtnNames.Length;i++)
		{
			// This lookup has no null check, so every name in _tabBtnNames must exist in the
			// scene.
			UIPanelTab btn = GameObject.Find(_tabBtnNames[i]).GetComponent<UIPanelTab>();
			if(i ==0)
				btn.SetState(0); //on
			else
				btn.SetState(1); // off
		}
		Init(-1);
		resetScroll();
	
	}
	

	/// <summary>
	/// Runs once per language. tabNo -1 lays out the about, mode and shop columns plus every event
	/// page; an event value lays out only that event's page. In the event blocks, _resetOffset
	/// comes before most labels, so each such label keeps its own y, and only labels without a
	/// reset stack under the one before.
	/// </summary>
	void Init(int tabNo)
	{
		// Recording the language before layout means a later call in the same language does
		// nothing, even with a different tabNo.
		if (_setLanguage == Util_Language.instance.DefaultLanguage) return;
		_setLanguage = Util_Language.instance.DefaultLanguage;

	//about tab
	if(tabNo == -1)
	{
		//character size value
		//big -> 1, sml -> 0.8
		
		//help about title
		_maxWidth = 40f;
		// Each of the about, mode and shop tabs starts a fresh column at its first label.
		_resetOffset = true;

		_bigChar = true;
		SetHelpText("02_about text 1", 3004);
		
		_bigChar = false;
		SetHelpText("02_about text 2", 3005);
		SetHelpText("02_about text 3", 3006);
		SetHelpText("02_about text 4", 3007);
		SetHelpText("02_about text 5", 3008);
		SetHelpText("02_about text 6", 3009);
		
		_bigChar = true;
		SetHelpText("02_about text 7", 3010);
		
		_bigChar = false;
		SetHelpText("02_about text 8", 3011);
		SetHelpText("02_about text 9", 3012);
		SetHelpText("02_about text 10", 3013);
		SetHelpText("02_about text 11", 3014);
		SetHelpText("02_about text 12", 3015);
		SetHelpText("02_about text 13", 3016);
		
		_bigChar = true;
		SetHelpText("02_about text 14", 3017);
		
		_bigChar = false;
		SetHelpText("02_about text 15", 3018);
		SetHelpText("02_about text 16", 3019);
		SetHelpText("02_about text 17", 3020);
		SetHelpText("02_about text 18", 3021);
		SetHelpText("02_about text 19", 3022);
		SetHelpText("02_about text 20", 3023);
		
		_bigChar = true;
		SetHelpText("02_about text 24", 3027);	

		_bigChar = false;
		SetHelpText("02_about text 25", 3028);
		SetHelpText("02_about text 26", 3029);
	

		//mode tab
		_maxWidth = 41f;
		_resetOffset = true;

		_bigChar = true;
		SetHelpText("02_mode text 1", 3117);
		
		_bigChar = false;
		SetHelpText("02_mode text 2", 3118);
		SetHelpText("02_mode text 3", 3119);
		SetHelpText("02_mode text 4", 3120);
		SetHelpText("02_mode text 5", 3121);
		
		_bigChar = true;
		// This heading is narrower at 35. The mode labels after it use 40, not the 41 set at the
		// column start.
		_maxWidth = 35f;
		SetHelpText("02_mode text 6", 3122);
		_maxWidth = 40f;
		
		_bigChar = false;
		SetHelpText("02_mode text 7", 3123);
		SetHelpText("02_mode text 8", 3124);
		SetHelpText("02_mode text 9", 3125);
		SetHelpText("02_mode text 10", 3126);
		
		_bigChar = true;
		SetHelpText("02_mode text 11", 3127);
		
		_bigChar = false;
		SetHelpText("02_mode text 12", 3128);
		SetHelpText("02_mode text 13", 3129);
		SetHelpText("02_mode text 14", 3130);
	
	
		//shop tab
		_maxWidth = 40f;
		_resetOffset = true;

		_bigChar = true;
		SetHelpText("02_shop text 1", 3153);
		
		_bigChar = false;
		SetHelpText("02_shop text 3", 3154);
		SetHelpText("02_shop text 3 - 1", 3155);
		SetHelpText("02_shop text 3 - 2", 3156);
		
		_bigChar = true;
		SetHelpText("02_shop text 4", 3157);
		
		_bigChar = false;
		SetHelpText("02_shop text 5", 3158);
		SetHelpText("02_shop text 6", 3159);
		SetHelpText("02_shop text 6 - 1", 3160);
		SetHelpText("02_shop text 6 - 2", 3161);
		SetHelpText("02_shop text 6 - 3", 3162);
		
		_bigChar = true;
		SetHelpText("02_shop text 7", 3163);
		
		_bigChar = false;
		SetHelpText("02_shop text 8", 3164);
		SetHelpText("02_shop text 9", 3165);
		SetHelpText("02_shop text 9 - 1", 3166);
		
		_bigChar = true;
		SetHelpText("02_shop text 10", 3167);
		
		_bigChar = false;
		SetHelpText("02_shop text 11", 3168);
	}
	
		//max width
		_maxWidth = 24f;
	
	//help tab
	//100m menu
	if(tabNo == -1 || tabNo == (int)CM_EVENT.SPRINT_1)
	{
		//help title
		_resetOffset = true;
		// The event pages use width 24, set just before these blocks.
		_bigChar = true;
		SetHelpText("02_100m text 1", 3032);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_100m text 2", 3033);
				
		_resetOffset = true;
		SetHelpText("02_100m text 3", 3034);
		SetHelpText("02_100m text 4", 3035);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_100m text 5", 3036);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_100m text 6", 3037);
		SetHelpText("02_100m text 7", 3038);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_100m text 8", 3039);

		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_100m text 9", 3040);
	}
	//110m menu
	if(tabNo == -1 || tabNo == (int)CM_EVENT.SPRINT_2)
	{
		//help title
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_110m text 1", 3042);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_110m text 2", 3043);
				
		_resetOffset = true;
		SetHelpText("02_110m text 3", 3044);
		SetHelpText("02_110m text 4", 3045);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_110m text 5", 3046);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_110m text 6", 3047);
		SetHelpText("02_110m text 7", 3048);
		
		_resetOffset = true;
		_bigChar = true;
		// This heading alone is widened to 30, then the width returns to 24.
		_maxWidth = 30f;
		SetHelpText("02_110m text 8", 3049);
		_maxWidth = 24f;
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_110m text 9", 3050);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_110m text 10", 3051);

		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_110m text 11", 3052);											
	}
	
	//triple menu
	if(tabNo == -1 || tabNo == (int)CM_EVENT.ATHLETICS_TRIPLE_JUMP)
	{
		//help title
		_resetOffset = true;
		_bigChar = true;
		// Text 2 (key 3055) is placed first, as the heading. Text 1 then starts a new column, and
		// texts 3 and 4 stack under it without a reset.
		SetHelpText("02_Triple text 2", 3055);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Triple text 1", 3054);
				
		SetHelpText("02_Triple text 3", 3056);
		SetHelpText("02_Triple text 4", 3057);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Triple text 5", 3058);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Triple text 6", 3059);
		SetHelpText("02_Triple text 7", 3060);
		SetHelpText("02_Triple text 8", 3061);
		SetHelpText("02_Triple text 9", 3062);										
	}

	//pole menu
	if(tabNo == -1 || tabNo == (int)CM_EVENT.ATHLETICS_POLE_VAULT)
	{
		//help title
		_resetOffset = true;
		_bigChar = true;
		// Same order as the triple page: text 2 is the heading, and texts 3 and 4 stack under text
		// 1.
		SetHelpText("02_Pole text 2", 3065);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Pole text 1", 3064);
				
		SetHelpText("02_Pole text 3", 3066);
		SetHelpText("02_Pole text 4", 3067);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Pole text 5", 3068);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Pole text 6", 3069);
		SetHelpText("02_Pole text 7", 3070);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Pole text 8", 3071);

		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Pole text 9", 3072);
		SetHelpText("02_Pole text 10", 3073);
		SetHelpText("02_Pole text 11", 3074);											
	}
	
	//freestyle menu
	if(tabNo == -1 || tabNo == (int)CM_EVENT.SWIM_MEDLEY_FREESTYLE)
	{
		//help title
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Freestyle text 1", 3076);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Freestyle text 2", 3077);
				
		_resetOffset = true;
		SetHelpText("02_Freestyle text 3", 3078);
		SetHelpText("02_Freestyle text 4", 3079);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Freestyle text 5", 3080);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Freestyle text 6", 3081);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Freestyle text 7", 3082);

		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Freestyle text 8", 3083);
		SetHelpText("02_Freestyle text 9", 3084);											
	}

	//butterfly menu
	if(tabNo == -1 || tabNo == (int)CM_EVENT.SWIM_MEDLEY_BUTTERFLY)
	{
		//help title
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Butterfly text 1", 3086);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Butterfly text 2", 3087);
				
		_resetOffset = true;
		SetHelpText("02_Butterfly text 3", 3088);
		SetHelpText("02_Butterfly text 4", 3089);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Butterfly text 5", 3090);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Butterfly text 6", 3091);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Butterfly text 7", 3092);

		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Butterfly text 8", 3093);
		SetHelpText("02_Butterfly text 9", 3094);											
	}
	
	//double menu
	if(tabNo == -1 || tabNo == (int)CM_EVENT.BEACH_VOLLEY)
	{
		//help title
		_resetOffset = true;
		_bigChar = true;
		// The double page alternates heading and body with a reset before each label, so all four
		// labels keep their own y.
		SetHelpText("02_Double text 1", 3096);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Double text 2", 3097);						
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Double text 3", 3098);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Double text 4", 3099);											
	}
	
	//individual menu
	if(tabNo == -1 || tabNo == (int)CM_EVENT.ARCHERY)
	{
		//help title
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Individual text 1", 3101);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Individual text 2", 3102);
				
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Individual text 3", 3103);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Individual text 4", 3104);
		SetHelpText("02_Individual text 5", 3105);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Individual text 6", 3106);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Individual text 7", 3107);
	}
	
	//kayak menu
	if(tabNo == -1 || tabNo == (int)CM_EVENT.KAYAK_SINGLES)
	{
		//help title
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Kayak text 1", 3109);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Kayak text 2", 3110);
				
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Kayak text 3", 3111);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Kayak text 4", 3112);
		
		_resetOffset = true;
		_bigChar = true;
		SetHelpText("02_Kayak text 5", 3113);
		
		_resetOffset = true;
		_bigChar = false;
		SetHelpText("02_Kayak text 6", 3114);		
		
		_resetOffset = true;
		SetHelpText("02_Kayak text 7", 3115);
	}


	// This runs even in the caching pass from Start. Each list recomputes its item positions.
	for(int i = 0; i < _scrollLists.Length; ++i)
	{
		_scrollLists[i].RepositionItems();
		// The slider is hidden when the viewable height exceeds the content height. For example,
		// 50 - 40 = 10 > 0 hides it.
		_scrollLists[i].slider.Hide(_scrollLists[i].viewableArea.y - _scrollLists[i].ContentExtents > 0);
	}

		  
	}


	//메인메뉴 버튼들 Enable&Disable
	public static void SetEnableMainMenuBarButton(bool enable)
	{
		// Toggles both the collider and the renderer of each named main-menu button, so a disabled
		// button is neither clickable nor drawn. Names that are not found are skipped.
		string[] ButtonName = {"02_btn_shop","08_btn_help","04_btn_trophy","05_btn_locker","06_btn_option","07_btn_rank"};			
		GameObject go = null;
		
		for(int i=0;i<ButtonName.Length; ++i)
		{
			go = GameObject.Find(ButtonName[i]);
			if(go != null)
			{				
				UIStateToggleBtn btn = go.GetComponent<UIStateToggleBtn>();
				btn.GetComponent<Collider>().enabled = enable;
				btn.GetComponent<Renderer>().enabled = enable;
			}
		}
		
		// The help title is shown whether enable is true or false.
		go = GameObject.Find("01_helptitle");
		if(go != null)
		{
			UIButton btn = (UIButton)go.GetComponent("UIButton");
			btn.Hide(false);
		}

	}

}
