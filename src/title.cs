/*
 * Runs the title screen as a step machine: Set_Step enters a step and does its one-time work, and
 * Update polls the current step each frame to decide when to move on. On a first game the path
 * runs PLAY_MOVIE, then FIRST_START or FIRST_GIFT. Otherwise it runs START_ANI, SHOP_ITEM_INSTALL,
 * PP_INIT, SERVER_LOGIN, SERVER_GIFT_LIST, optionally GIFT_POPUP, and NEXT_SCENE. NEXT_SCENE waits
 * for the title music to end, then loads either the main menu or character creation. Awake loads
 * the background and singletons, and Start sets the first step and loads localized text over
 * several frames.
 */
using UnityEngine;
using System.Collections;

public class Title : MonoBehaviour {
	
	/// <summary>
	/// The numeric order matters, because PP_INIT moves on by adding one to its value to reach
	/// SERVER_LOGIN.
	/// </summary>
	public enum TITLE_STEP {
		NULL						= 0,		
		PLAY_MOVIE					= 1,
		FIRST_START					= 2,
		FIRST_GIFT					= 3,
		START_ANI					= 4,
		SHOP_ITEM_INSTALL			= 5,
		PP_INIT						= 6,
		SERVER_LOGIN				= 7,
		SERVER_GIFT_LIST			= 8,
		GIFT_POPUP					= 9,
		NEXT_SCENE					= 10,
		END							= 11
	}

	/// <summary>
	/// Seconds gathered by Update_AniStart, reset to zero at each phase change.
	/// </summary>
	private float					_labelBlink		= 0.0f;	
	/// <summary>
	/// Phase flag for Update_AniStart: true during the 0.3 s phase, false during the 1.2 s phase.
	/// </summary>
	private bool					_StartLabel		= true; 
	private int tempLanguage;

	private GameSaveLoad			m_saveload;

	/// <summary>
	/// Gate for Update: false while Set_Step runs and after the next scene is requested, so polling
	/// stops.
	/// </summary>
	private bool					m_isupdate;

	private TITLE_STEP				m_titleIndex;
	/// <summary>
	/// Set on entering START_ANI so Update starts the title music once, on that step's first frame.
	/// </summary>
	private bool					m_playTitleSound;

	private Material _titleBg1Mtrl;
	public bool						m_isDeviceInfoDebug				= false;

	/// <summary>
	/// Makes the fade panel be dismissed only once while waiting in NEXT_SCENE.
	/// </summary>
	bool _fade = false;

	void Awake()
	{		
		// The texture goes on the shared material, so every renderer using it shows the loaded
		// background until OnDestroy clears it.
		_titleBg1Mtrl = GameObject.Find("title_bg").GetComponent<Renderer>().sharedMaterial;
		_titleBg1Mtrl.mainTexture = AssetBundleManager._assetBundle.Load("Title Bg", typeof(Texture2D)) as Texture2D;

		string[] spritePath = {"Sprite Atlases/Popup/popup_mtrl Bg", "Sprite Atlases/Popup/popup_mtrl Bg 1"};
		MaterialLoader.Load(spritePath, null, string.Empty, 1f, true);

		NmbManager.instance();
		BaseTrophy.instance();
		BaseQuest.instance();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		DontDestroyOnLoad(GameObject.Find("MaterialHolder"));
	}

	void OnDestroy()
	{
		// Drops this material's reference to the texture before unused assets are unloaded.
		_titleBg1Mtrl.mainTexture = null;
		_titleBg1Mtrl = null;
		Resources.UnloadUnusedAssets();
	}

	void Start( )
	{
		m_saveload	= GameSaveLoad.instance;

		if(BaseGame.sound == null)
			BaseGame.sound	= GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();

		// PLAY_MOVIE does nothing on entry; the first Update chooses between the first-run and
		// returning paths.
		Set_Step( TITLE_STEP.PLAY_MOVIE );

		Data_NetWork.instance.netmgmt	= Util_Network.Get_Network_Mgmt();
		Data_NetWork.instance.ppmgmt	= Util_Network.Get_PP_Mgmt();

		StartCoroutine(Init_ALL_Localization_Text());	
		
		Debug_CheckDevice();
	}

	/// <summary>
	/// Loads CM_TEXT categories 0 through 6 in the default language, one per frame, to spread the
	/// work out.
	/// </summary>
	IEnumerator Init_ALL_Localization_Text() {
		// Localization_Text 를 모두 초기화 해준다.
		for(int i = 0; i < 7; ++i) {

			Util_Language.instance.Init_Localization_Text((CM_TEXT)i, Util_Language.instance.m_defaultLanguage);

			yield return null;
		}

		yield return null;
	}

	public void Set_Step( TITLE_STEP _index )
	{
		// Cleared first so Update skips the step until its entry work is done; a nested Set_Step
		// call also sets it back to true.
		m_isupdate		= false;

		m_titleIndex	= _index;
		switch( _index )
		{
		case TITLE_STEP.PLAY_MOVIE:
			break;

		case TITLE_STEP.FIRST_START:
			// 타이틀 첫 마테리얼 초기화

			string[] spritePath = {"Sprite Atlases/Language Selector/language selector 0"};
			MaterialLoader.Load(spritePath, null, string.Empty, 0, false);

			// If a saved language code matched, SelectLanguage has already applied it; otherwise
			// the language popup is shown.
			if (!SelectLanguage()) {
				ObjectTools.panelBringInForward("UI_Language_popup");
			}

			break;
		case TITLE_STEP.FIRST_GIFT:
			// This also clears firstGame and saves, so the gift popup appears on the first run
			// only.
			Set_FirtstGift_Popup();
			ObjectTools.panelBringInForward("gift_first_popup");


			BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_POPUP_RESULTIND, false);

			break;

		case TITLE_STEP.START_ANI:

			m_playTitleSound	= true;
			ObjectTools.panelBringInForward("title_logo_panel");
			ObjectTools.panelBringInForward("title_line1_panel");
			ObjectTools.panelBringInForward("title_line2_panel");
			ObjectTools.panelBringInForward("title_line3_panel");
			ObjectTools.panelBringInForward("title_line4_panel");
			ObjectTools.panelBringInForward("title_line5_panel");
			ObjectTools.panelBringInForward("title_loading_panel");

			break;

		case TITLE_STEP.SHOP_ITEM_INSTALL:

			// Installs shop items and enters PP_INIT in the same call, so Update never sees
			// SHOP_ITEM_INSTALL.
			ShopItemMgmt.Instance.Install();
			Set_Step( TITLE_STEP.PP_INIT );

			break;

		case TITLE_STEP.PP_INIT:

			Data_NetWork.instance.ppmgmt.InitPmangPlus();

			break;
		case TITLE_STEP.SERVER_LOGIN:

			// When the auto-login check passes, this skips straight to the gift list; otherwise
			// Update watches netstate.
			if( Data_NetWork.instance.netmgmt.Check_AutoLogin() )
				Set_Step( TITLE_STEP.SERVER_GIFT_LIST );

			break;
		case TITLE_STEP.SERVER_GIFT_LIST:

			if( Data_NetWork.instance.netmgmt.Check_AutoLogin() )
				Data_NetWork.instance.netmgmt.Request_GiftLists_Get();

			break;
		case TITLE_STEP.GIFT_POPUP:
			GameObject.Find("gift_list_poup").SendMessage("Set_StartGiftStep");
			break;

		case TITLE_STEP.NEXT_SCENE:

			break;

		}

		m_isupdate	= true;
	}

	void Update( )
	{
		if( m_isupdate == false )
			return;

		switch( m_titleIndex )
		{
		case TITLE_STEP.PLAY_MOVIE:

			// The saved firstGame flag picks the first-run path.
			if( m_saveload.Get_Data().firstGame )
			{
				Set_Step( TITLE_STEP.FIRST_START );
			}
			else
			{
				Set_Step( TITLE_STEP.START_ANI );

				Util_Language.instance.Init_Localization_Text(CM_TEXT.POPUP, Util_Language.instance.m_defaultLanguage);
			}
			break;
		case TITLE_STEP.START_ANI:

			if( m_playTitleSound )
			{
				m_playTitleSound	= false;
				BaseGame.sound.Play_Music(CM_SOUND.BG_TITLE_MENU, false);

			}

			Update_AniStart();

			break;

		case TITLE_STEP.PP_INIT:

			// When initialization reports done, PP_INIT (6) + 1 gives SERVER_LOGIN (7).
			if( Data_NetWork.instance.ppmgmt._ppInitialize )
				Set_Step( (TITLE_STEP)((int)m_titleIndex + 1 ) );

			break;

		case TITLE_STEP.SERVER_LOGIN:

			if( Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_SUCCESS )
			{
				// Re-entering the same step runs its entry work again, which repeats the
				// auto-login check.
				Set_Step( m_titleIndex );

			}
			else if( Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_FAIL )
			{
				Set_Step( TITLE_STEP.SERVER_GIFT_LIST );
			}
			else if( Data_NetWork.instance.netmgmt.netstate == NET_STATE.LOGIN )
			{
				// Login success and login failure both go on to the gift list.
				if( Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS )
				{
					Set_Step( TITLE_STEP.SERVER_GIFT_LIST );
				}
				else if( Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL )
				{
					Set_Step( TITLE_STEP.SERVER_GIFT_LIST );                
				}
			}

			break;

		case TITLE_STEP.SERVER_GIFT_LIST:

			if( Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_SUCCESS )
			{
				Set_Step( m_titleIndex );

			}
			else if( Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_FAIL )
			{
				// A failed auto-login skips gifts and leaves the title.
				Set_Step( TITLE_STEP.NEXT_SCENE );
			}
			else if( Data_NetWork.instance.netmgmt.netstate == NET_STATE.GIFTLISTS_GET )
			{

				if( Data_NetWork.instance.netmgmt.get_netprocess() == NET_PROCESS.SUCCESS )
				{                   
					if( Data_NetWork.instance.giftList.Count > 0) // 기프트 리스트가 있다면.
					{   
						Set_Step( TITLE_STEP.GIFT_POPUP );
					}
					else                            // 기프트 리스트가 없다면 게임 플레이.
					{
						Set_Step( TITLE_STEP.NEXT_SCENE );
					}
				}
				else if( Data_NetWork.instance.netmgmt.get_netprocess() == NET_PROCESS.FAIL )
				{
					// Above zero retries, the title moves on. At zero the step is entered again,
					// which sends the request again if auto-login passes.
					if( Data_NetWork.instance.netmgmt.retrycount > 0 )
					{
						Set_Step( TITLE_STEP.NEXT_SCENE );
					}
					else
					{
						Set_Step( m_titleIndex );
					}
				}
			}

			break;
			
		case TITLE_STEP.NEXT_SCENE:
			Update_DelayNextScene();
			break;
		}
	}

	/// <summary>
	/// Each frame, fades once when under 0.7 s of title music remains. When the music has stopped
	/// it loads the next scene and turns Update off, so the load is requested once.
	/// </summary>
	private void Update_DelayNextScene()
	{
		if(!_fade)
		{
			float timeLeft = BaseGame.sound.GetLifeTime(CM_SOUND.BG_TITLE_MENU);

			if(timeLeft < 0.7f)
			{
				_fade = true;
				ObjectTools.panelDismissBack("title_fade_panel");
			}
		}

		if( BaseGame.sound.Play_MusicIsPlaying( CM_SOUND.BG_TITLE_MENU ) == true )
			return;

		NextScene();

		m_isupdate = false;
	}

	/// <summary>
	/// Resets the slot index, then opens menu_main if at least one slot was created, else
	/// AddCharacter.
	/// </summary>
	public void NextScene()
	{
		BaseGame.slotIndex = 0;

		int count = GameSaveLoad.instance.Get_Data().slotCreateCount;
		if(count > 0)
		{
			Util.Set_LoadLevel("menu_main");
		}
		else
		{
			Util.Set_LoadLevel("AddCharacter");
		}
	}

	/// <summary>
	/// A single blink cycle ends the animation. Phase one ends on the first frame the timer passes
	/// 0.3 s and phase two on the first frame it passes 1.2 s. At about 0.0167 s per frame that is
	/// 18 frames and then 72 frames, after which SHOP_ITEM_INSTALL begins.
	/// </summary>
	private void Update_AniStart( )
	{
		_labelBlink += Time.deltaTime;

		if( _StartLabel )
		{
			if( _labelBlink > 0.3f )
			{
				_labelBlink 	= 0.0f;
				_StartLabel		= false;
			}
		}
		else
		{
			if( _labelBlink > 1.2f )
			{
				_labelBlink 	= 0.0f;
				_StartLabel		= true;

				Set_Step( TITLE_STEP.SHOP_ITEM_INSTALL );
			}
		}
	}

	public void Set_FirtstGift_Popup( )
	{
		GameObject panel	= GameObject.Find("gift_first_popup");

		UIButton[] button;

		// The button names and method names line up by index; each button calls the named method
		// on this component.
		string[] buttons	=
        {
            "ok",
     };

		string[] message    =
        {
            "set_btn_ok",
     };

		for( int i =0; i < buttons.Length; i++ )
		{
			UIButton btn				= ObjectTools.findChild(panel, buttons[i]).GetComponent<UIButton>();
			btn.scriptWithMethodToInvoke	= this;
			btn.methodToInvoke			= message[i];
		}

		SpriteText _gold_title = ObjectTools.findChild(panel, "pay_text").GetComponent<SpriteText>();
		// Shows the saved star count in the popup.
		_gold_title.Text = m_saveload.Get_Data().star + "";

		m_saveload.Get_Data().firstGame	= false;
		m_saveload.Save();
	}

	/// <summary>
	/// The gift popup's OK button closes it and starts the title animation.
	/// </summary>
	public void set_btn_ok( )
	{
		BaseGame.sound.Play_OneShot( CM_SOUND.SFX_BASIC_BUTTON );

		ObjectTools.panelDismissBack("gift_first_popup");
		Set_Step(TITLE_STEP.START_ANI);
	}
	void Debug_CheckDevice( )
	{
		// Does anything only when the inspector flag is set, logging the input-problem check and
		// the device's hardware details.
		if( m_isDeviceInfoDebug == true )
		{
			if( Util_DevieceSetting.Get_InputproblemDevice() == true )
			{
				Debug.Log("1111111111111111111111111111111111111" );
			}
			else
			{
				Debug.Log("000000000000000000000000000000000000" );
			}

			Debug.Log(" SystemInfo.deviceModel = " 			+ SystemInfo.deviceModel );
			Debug.Log(" SystemInfo.deviceName = " 			+ SystemInfo.deviceName);
			Debug.Log(" SystemInfo.deviceType = " 			+ SystemInfo.deviceType );
			Debug.Log(" SystemInfo.deviceUniqueIdentifier = " 			+ SystemInfo.deviceUniqueIdentifier );
			Debug.Log(" SystemInfo.graphicsDeviceID = " 			+ SystemInfo.graphicsDeviceID );
			Debug.Log(" SystemInfo.graphicsDeviceName = " 			+ SystemInfo.graphicsDeviceName );
			Debug.Log(" SystemInfo.graphicsDeviceVendor = " 			+ SystemInfo.graphicsDeviceVendor );
			Debug.Log(" SystemInfo.graphicsDeviceVendorID = " 			+ SystemInfo.graphicsDeviceVendorID );
			Debug.Log(" SystemInfo.graphicsDeviceVersion = " 			+ SystemInfo.graphicsDeviceVersion );
			Debug.Log(" SystemInfo.graphicsMemorySize = " 			+ SystemInfo.graphicsMemorySize );
			Debug.Log(" SystemInfo.graphicsPixelFillrate = " 			+ SystemInfo.graphicsPixelFillrate );
			Debug.Log(" SystemInfo.graphicsShaderLevel = " 			+ SystemInfo.graphicsShaderLevel );
			Debug.Log(" SystemInfo.operatingSystem = " 			+ SystemInfo.operatingSystem );
			Debug.Log(" SystemInfo.processorCount = " 			+ SystemInfo.processorCount );
			Debug.Log(" SystemInfo.processorType = " 			+ SystemInfo.processorType );
			Debug.Log(" SystemInfo.supportedRenderTargetCount = " 			+ SystemInfo.supportedRenderTargetCount );
			Debug.Log(" SystemInfo.supportsAccelerometer = " 			+ SystemInfo.supportsAccelerometer );
			Debug.Log(" SystemInfo.supportsGyroscope = " 			+ SystemInfo.supportsGyroscope );
			Debug.Log(" SystemInfo.supportsImageEffects = " 			+ SystemInfo.supportsImageEffects );
			Debug.Log(" SystemInfo.supportsLocationService = " 			+ SystemInfo.supportsLocationService );
			Debug.Log(" SystemInfo.supportsRenderTextures = " 			+ SystemInfo.supportsRenderTextures );
			Debug.Log(" SystemInfo.supportsShadows = " 			+ SystemInfo.supportsShadows );
			Debug.Log(" SystemInfo.supportsVertexPrograms = " 			+ SystemInfo.supportsVertexPrograms );
			Debug.Log(" SystemInfo.supportsVibration = " 			+  SystemInfo.supportsVibration );
			Debug.Log(" SystemInfo.systemMemorySize = " 			+ SystemInfo.systemMemorySize );
		}
	}

	/// <summary>
	/// Matches the PlayerLanguage preference against the code list. On a match it stores that
	/// index, for example "en" gives 1, and confirms the popup. An unset preference is read as an
	/// empty string and matches none.
	/// </summary>
	bool SelectLanguage()
	{
		string[] languageCodes = {"ko", "en", "zh-Hans", "ja", "fr", "ru" ,"es", "de"};
		string language = PlayerPrefs.GetString("PlayerLanguage", string.Empty);

		cm_pause_popup languagePopup = GameObject.Find("UI_Language_popup").GetComponent<cm_pause_popup>();

		// With no popup component there is nothing to apply, so the caller is told no language was
		// chosen.
		if (languagePopup == null ) {
			return false;
		}

		// Seeds the popup with the saved language before any preference match replaces it.
		languagePopup.tempLanguage =  m_saveload.Get_Data().language;

		for(int i = 0; i < languageCodes.Length; ++i) {	
			if(!language.Equals(languageCodes[i])) 
				continue;

			languagePopup.tempLanguage = i;		
			languagePopup.set_btn_ok();
			return true;
		}

		return false;		
	}
}
