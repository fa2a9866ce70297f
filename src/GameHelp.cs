/*
 * Fills a sport's help panel with localized text, stacks the labels down the panel, and opens and
 * closes the panel. Init picks the label set from BaseGame.gameIndex and calls SetHelpText for
 * each label in order. Before each call it sets _bigChar to choose heading or body style, and sets
 * _resetOffset to start a new column. SetHelpText shares _lineOffset between calls, so each label
 * sits directly below the one before it. Init returns early when _setLanguage already equals the
 * current language, so the static bring-in helper calls it before showing the panel. Atlases are
 * loaded and released through the HelpTab on the same object.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameHelp : MonoBehaviour
{
	/// <summary>
	/// World y where the next label goes; SetHelpText sets it from a label's own y when a column
	/// starts, and lowers it after every label.
	/// </summary>
	private float _lineOffset;
	private float _lineSpaceUp;
	private float _lineSpaceDown;
	/// <summary>
	/// Per-line height for the current style, set by SetCharSize and used to turn a label's line
	/// count into vertical space.
	/// </summary>
	private float _characterSize;
	/// <summary>
	/// Wrap limit for labels; each label gets 2 units less. Init sets 24 and widens it to 30 for
	/// one hurdle label.
	/// </summary>
	private float _maxWidth;
	
	/// <summary>
	/// Heading-style flag read by SetCharSize and SetHelpText; Init sets it before each heading or
	/// body label.
	/// </summary>
	private	bool	_bigChar;
	/// <summary>
	/// Holds MAX until the first Init; after that Init returns early while it equals
	/// Util_Language.instance.DefaultLanguage.
	/// </summary>
	public CM_LANGUAGE _setLanguage = CM_LANGUAGE.MAX;
	/// <summary>
	/// When true, the next SetHelpText starts a column at its label's own y instead of continuing
	/// below the previous label; SetHelpText clears it.
	/// </summary>
	private bool _resetOffset = true;
	/// <summary>
	/// Label objects cached by text key so GameObject.Find runs once per key; a label that is not
	/// found is not cached and is searched for again next time.
	/// </summary>
	private Dictionary<int, GameObject>	_labels = new Dictionary<int, GameObject>();

	// Use this for initialization
	private void Start()
	{
		// Looks up the shared sound manager only if nothing has set it yet; closeBtn plays its
		// click through it.
		if ( BaseGame.sound == null )
		{
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}
		
		GameObject obj = GameObject.Find("helpPanelManager");
		if(obj != null)
		{
			UIPanelManager pm = (UIPanelManager)obj.GetComponent("UIPanelManager");
			// Shows panel 0 of the help panel manager, but only when that manager exists in the
			// scene.
			pm.BringIn(0);
		}
		
		obj = this.gameObject.transform.FindChild("03_helpCloseBtn").gameObject;
		if(obj != null)
		{
			UIButton btn = obj.GetComponent<UIButton>();
			// Routes the close button's press to closeBtn on this instance, by method name.
			btn.scriptWithMethodToInvoke = this;
			btn.methodToInvoke = "closeBtn";
		}
		
		// Fills the labels for the current language, then loads the atlases listed by the HelpTab
		// on this object.
		Init();
		LoadTexture();
		// 어떤언어를 선택한 상태로 나가는 등의 경우, 다음에 도움말창을 켰을때는 그 언어가 다시 설정되므로 메시지 갱신되게 수정.
		_setLanguage = CM_LANGUAGE.MAX;
	}
	
	private void OnDestroy()
	{
		// Releases the atlases through HelpTab when the panel object is destroyed.
		UnloadTexture();
	}
	
	public void LoadTexture()
	{
		// Both texture methods do nothing when this object has no HelpTab.
		HelpTab helpTab = this.gameObject.GetComponent<HelpTab>();
		if(helpTab != null)
			helpTab.Load();
	}
	
	public void UnloadTexture()
	{
		HelpTab helpTab = this.gameObject.GetComponent<HelpTab>();
		if(helpTab != null)
			helpTab.Unload();
	}
	
	/// <summary>
	/// Closes whichever help prefab is open. For freestyle and butterfly it tries both swimming
	/// prefabs; otherwise it uses the generic one. Prefabs not found in the scene are skipped.
	/// </summary>
	public static void Cleose()
	{		
		GameObject helpPrefab;
		if (BaseGame.gameIndex == (int)CM_GAMEINDEX.FREESTYLE || BaseGame.gameIndex == (int)CM_GAMEINDEX.BUTTERFLY)
		{
			helpPrefab = GameObject.Find("UI_Game_Help_Prefab_Free");
			if(helpPrefab != null)
				helpPrefab.GetComponent<GameHelp>().closeBtn();	
						
			helpPrefab = GameObject.Find("UI_Game_Help_Prefab_Butter");
			if(helpPrefab != null)
				helpPrefab.GetComponent<GameHelp>().closeBtn();
		}
		else
		{
			helpPrefab = GameObject.Find("UI_Game_Help_Prefab");
			if(helpPrefab != null)
				helpPrefab.GetComponent<GameHelp>().closeBtn();
		}
	}
	
	/// <summary>
	/// Plays the button sound, then dismisses the help panel chosen by the current scene and game
	/// index.
	/// </summary>
	public	void	closeBtn()
	{
		BaseGame.sound.Play_Sound( CM_SOUND.SFX_BASIC_BUTTON, false );
		panelDismissBackGameHelp();
	}
	
	/// <summary>
	/// Heading style uses 1.0 per line, with 0.6 extra space above and 0.3 below. Body style uses
	/// 0.8 per line, no space above and 0.2 below. The heading's 0.6 comes off _lineOffset at once.
	/// When _resetOffset is set, SetHelpText overwrites the offset afterwards, so the extra space
	/// only applies to a heading that continues a column.
	/// </summary>
	private void SetCharSize()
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
			_lineSpaceUp = 0.0f;
			_lineSpaceDown = 0.2f;
			_characterSize = 0.8f;	
		}
	}
	
	/// <summary>
	/// Fills one label: finds it by name, styles it, places it at _lineOffset, then lowers
	/// _lineOffset by the label's rendered height. Negative keys give fixed English lines; other
	/// keys are looked up in text table 0. If the label is missing, the method returns without
	/// moving the offset.
	/// </summary>
	private void SetHelpText(string objName, int key)
	{
		GameObject obj = null;
		if (!_labels.TryGetValue(key, out obj))
		{
			obj = GameObject.Find(objName);
			if ( obj == null )
				return;
			
			_labels[key] = obj;
		}
		
		SetCharSize();
		SpriteText spriteText = obj.GetComponent<SpriteText>();
	
		spriteText.multiline = true;
		spriteText.maxWidth = _maxWidth - 2.0f;		
		
		// Languages in this list get tighter line spacing (0.8) and larger glyphs (1.7); any other
		// language gets 1.0 and 1.5.
		bool isCompact = false;
		if ( Util_Language.instance.DefaultLanguage == CM_LANGUAGE.ENG || // 영어
		    Util_Language.instance.DefaultLanguage == CM_LANGUAGE.DEU ||  // 독일어
		    Util_Language.instance.DefaultLanguage == CM_LANGUAGE.ESP ||  // 스페인어
		    Util_Language.instance.DefaultLanguage == CM_LANGUAGE.FRA ||  // 프랑스어
		    Util_Language.instance.DefaultLanguage == CM_LANGUAGE.RUS ||  // 러시아
		    Util_Language.instance.DefaultLanguage == CM_LANGUAGE.CHN ||  // 중국어
		    Util_Language.instance.DefaultLanguage == CM_LANGUAGE.JPN // 일본어
		    )
		{
			isCompact = true;
			spriteText.lineSpacing = 0.8f;
		}
		else
		{
			spriteText.lineSpacing = 1.0f;
		}
		
		if(_bigChar)
		{
			if ( isCompact )
				spriteText.characterSize = 1.7f;
			else
				spriteText.characterSize = 1.5f;
		}
		else
		{
			if ( isCompact )
				spriteText.characterSize = 1.7f;
			else
				spriteText.characterSize = 1.5f;
		}
		
		// If the label's first child has a UIButton, it is sized and scaled to match the style: 17
		// by 19 for headings, 8 by 8 for body text.
		UIButton btn = null;
		if(obj.transform.childCount > 0)
			btn = obj.transform.GetChild(0).gameObject.GetComponent<UIButton>();
		
		if(btn != null)
		{
			if(_bigChar)
			{
				btn.SetSize(17.0f, 19.0f);
				btn.SetBleedCompensation(0.0f, 0.0f);
				btn.transform.localScale = new Vector3(0.05333333f, 0.05333333f, 0.55f);
			}
			else
			{
				btn.SetSize(8.0f, 8.0f);
				btn.SetBleedCompensation(0.0f, 0.0f);
				btn.transform.localScale = new Vector3(0.0744186f, 0.0744186f, 0.55f);
			}
		}
		
		// Starting a column: the label keeps its authored y, and the labels after it stack below.
		if ( _resetOffset )
		{
			_resetOffset = false;
			_lineOffset = obj.transform.position.y;
		}
		// Only y changes; x and z stay as placed in the scene.
		obj.transform.position = new Vector3(obj.transform.position.x, _lineOffset, obj.transform.position.z);
		
		if(key == -3)
			spriteText.Text = "Example Games 2012 - Official Mobile Game";
		else if(key == -2)
			spriteText.Text = "ver 1.00.00";
		else if ( key == -1 )
			spriteText.Text = "Copyright 2012-2013 Example Sports Committee(\"ESC\").";
		else
		{
			string	str = LanguageManager.GetText( 0, key.ToString() );
			// Text that already starts with a colour tag keeps it; otherwise headings get one
			// colour tag and body text another.
			if ( str[0] == '[' && str[1] == '#' )
			{}
			else
			{
				if(_bigChar)
					str = "[#df0094]" + str;
				else
					str = "[#4276c5]" + str;
			}			
			
			spriteText.SetColor( Color.white );
			Util_Language.instance.Set_DirectSpriteText( spriteText.gameObject, str );
		}

		// The count is read after the text is set, so it reflects wrapping at maxWidth. Example: a
		// body label at y 5.0 that wraps to 3 lines moves the offset to 5.0 - (3 × 0.8 + 0.2) =
		// 2.4 for the next label.
		int lineCount = spriteText.GetDisplayLineCount();
		
		_lineOffset -= lineCount * _characterSize + _lineSpaceDown;
	}
	
	/// <summary>
	/// In the Swimming scene, a butterfly or freestyle game index picks the matching prefab. For
	/// any other index, MainSwim's SwimGameType decides: butterfly picks the butterfly prefab,
	/// anything else the freestyle one. Other scenes use the generic prefab.
	/// </summary>
	public	static	void	panelDismissBackGameHelp()
	{
		if ( Application.loadedLevelName == "Swimming" )
		{
			if(BaseGame.gameIndex != (int)CM_GAMEINDEX.BUTTERFLY && BaseGame.gameIndex != (int)CM_GAMEINDEX.FREESTYLE)
			{
				if(GameObject.Find("SwimMain").GetComponent<MainSwim>().SwimGameType == MainSwim.ESwimGameType.Butterfly)
					ObjectTools.panelDismissBack("UI_Game_Help_Prefab_Butter");
				else
					ObjectTools.panelDismissBack("UI_Game_Help_Prefab_Free");
			}
			else 
			{
				if(BaseGame.gameIndex == (int)CM_GAMEINDEX.BUTTERFLY)
					ObjectTools.panelDismissBack("UI_Game_Help_Prefab_Butter");
				else
					ObjectTools.panelDismissBack("UI_Game_Help_Prefab_Free");
			}
		}
		else
			ObjectTools.panelDismissBack("UI_Game_Help_Prefab");		
	}
	
	/// <summary>
	/// Picks the prefab the same way as panelDismissBackGameHelp, but runs Init on it first so its
	/// text matches the current language before it slides in.
	/// </summary>
	public	static	void	panelBringInForwardGameHelp()
	{
		if ( Application.loadedLevelName == "Swimming" )
		{
			if(BaseGame.gameIndex != (int)CM_GAMEINDEX.BUTTERFLY && BaseGame.gameIndex != (int)CM_GAMEINDEX.FREESTYLE)
			{
				if(GameObject.Find("SwimMain").GetComponent<MainSwim>().SwimGameType == MainSwim.ESwimGameType.Butterfly)
				{
					GameObject.Find("UI_Game_Help_Prefab_Butter").GetComponent<GameHelp>().Init();
					ObjectTools.panelBringInForward("UI_Game_Help_Prefab_Butter");
				}
				else
				{
					GameObject.Find("UI_Game_Help_Prefab_Free").GetComponent<GameHelp>().Init();
					ObjectTools.panelBringInForward("UI_Game_Help_Prefab_Free");			
				}
			}
			else 
			{
				if(BaseGame.gameIndex == (int)CM_GAMEINDEX.BUTTERFLY)
				{
					GameObject.Find("UI_Game_Help_Prefab_Butter").GetComponent<GameHelp>().Init();
					ObjectTools.panelBringInForward("UI_Game_Help_Prefab_Butter");
				}
				else
				{
					GameObject.Find("UI_Game_Help_Prefab_Free").GetComponent<GameHelp>().Init();
					ObjectTools.panelBringInForward("UI_Game_Help_Prefab_Free");
				}
			}
		}
		else
		{		
			GameObject.Find("UI_Game_Help_Prefab").GetComponent<GameHelp>().Init();
			ObjectTools.panelBringInForward("UI_Game_Help_Prefab");		
		}
	}

	/// <summary>
	/// Each block below fills one sport's labels. Setting _resetOffset starts a new column at that
	/// label's own y; labels filled without it stack under the one before.
	/// </summary>
	public void	Init()
	{
		if ( _setLanguage == Util_Language.instance.DefaultLanguage )
			return;

		// Recorded before filling, so a repeat call in the same language returns at once.
		_setLanguage = Util_Language.instance.DefaultLanguage;
		
		// Default wrap width; only the hurdle block changes it, and only for one label.
		_maxWidth = 24.0f;
		
		//sprint
		if(BaseGame.gameIndex == (int)CM_GAMEINDEX.RUN100)
		{
			_resetOffset = true;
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
		
		//hurdle
		if(BaseGame.gameIndex == (int)CM_GAMEINDEX.RUN110)
		{	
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
			SetHelpText("02_110m text 5",3046);
			_resetOffset = true;
	       	_bigChar = false;
			SetHelpText("02_110m text 6", 3047);
			SetHelpText("02_110m text 7", 3048);
			_resetOffset = true;
			_bigChar = true;
			// This heading wraps at the wider limit, which is restored right after so later labels
			// keep 24.
			_maxWidth = 30.0f;
			SetHelpText("02_110m text 8", 3049);
			_maxWidth = 24.0f;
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
		
		//triple jump
		if(BaseGame.gameIndex == (int)CM_GAMEINDEX.RUNTRI)
		{	
			_resetOffset = true;
			_bigChar = true;
			// Text 2 is laid out first as the heading; text 1 then starts a new column, and texts
			// 3 and 4 stack beneath it.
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
		
		//pole vault
		if(BaseGame.gameIndex == (int)CM_GAMEINDEX.POLEJUMP)
		{	
			_resetOffset = true;
			_bigChar = true;
			// As in the triple jump block, text 2 is the heading and text 1 leads the body column.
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
		
		//freestyle
		if(BaseGame.gameIndex == (int)CM_GAMEINDEX.FREESTYLE)
		{	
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
		
		//butterfly
		if(BaseGame.gameIndex == (int)CM_GAMEINDEX.BUTTERFLY)
		{	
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
		
		//double trap
		if(BaseGame.gameIndex == (int)CM_GAMEINDEX.DOUBLETRAP || Application.loadedLevelName == "DoubleTrap")
		{	
			_resetOffset = true;
			_bigChar = true;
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
		
		//individual trap
		if(BaseGame.gameIndex == (int)CM_GAMEINDEX.ARCHERY)
		{	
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
		
		//canoe double slalom
		if(BaseGame.gameIndex == (int)CM_GAMEINDEX.KAYAK)
		{	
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
	}
}
