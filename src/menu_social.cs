/*
 * Posts the player's match result to Facebook or Twitter through a step machine. The two buttons
 * wired in Set_MethodToInvoke call Set_Step with a starting step. Set_Step resets the relevant
 * manager's static socialstate and starts a login or a post. Update then polls
 * FacebookManager.socialstate or TwitterAndroidManager.socialstate every frame to move to the next
 * step, or to SOCIAL_SUCCESS or SOCIAL_FAIL. Both posts build their text from the same BaseGame
 * result data, and Get_PostType chooses which title and caption keys are used.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;

public class menu_social : MonoBehaviour
{
	public enum IMAGE_TYPE{
		LOGO_IMG,
		GOLD_IMG,
		SLIVER_IMG,
		BRONZE_IMG
	}

	/// <summary>
	/// Facebook runs FACEBOOK_CHECK then FACEBOOK_SENDMESSAGE. Twitter runs TWITTER_INIT,
	/// TWITTER_CHECK, then TWITTER_SENDMESSAGE. Both end in SOCIAL_SUCCESS or SOCIAL_FAIL.
	/// </summary>
	public enum PLAYEREND_STEP
	{
		NULL,
		FACEBOOK_CHECK,
		FACEBOOK_SENDMESSAGE,
		TWITTER_CHECK,
		TWITTER_INIT,
		TWITTER_SENDMESSAGE,
		SOCIAL_SUCCESS,
		SOCIAL_FAIL,
		END
	};

	public Texture2D[] _socialimage;
	/// <summary>
	/// Text keys indexed by the post type from Get_PostType, which ranges from 0 to 5, so both
	/// arrays need six entries.
	/// </summary>
	private string[] _name = {"4053", "4054", "4055", "4051", "4058", "4059"};
	private string[] _caption = {"4063", "4064", "4065", "4077", "4076", "4075"};
	/// <summary>
	/// Text keys indexed by BaseGame.gameIndex, so the game index must be 0 to 8.
	/// </summary>
	private string[] _gamename = {"4078", "4079", "4080", "4081", "4082", "4083", "4084", "4085", "4086"};
	private string[] _gameunit = {"4066", "4067", "4068", "4069", "4070", "4071", "4072", "4073", "4074"};

	public GameObject _FacebookEventListener; 
	public GameObject _FacebookManager;
	public GameObject _TwitterAndroidEventListener; 
	public GameObject _TwitterAndroidManager;
	
	public GameObject _TwitterEventListener; 
	public GameObject _TwitterManager;

	private UIButton buttonObjfacebook;
	private UIButton buttonObjtwitter;
	private UIButton buttonObjsocialBack;

	private PLAYEREND_STEP m_playerend_step;
	/// <summary>
	/// False while Set_Step runs, so Update never reads a step that is still being set up.
	/// </summary>
	private bool m_isupdate;

	private string m_facebookId = "YOUR_FACEBOOK_APP_ID";

	private string m_twitterKey = "YOUR_TWITTER_CONSUMER_KEY";
	private string m_twitterSecret = "YOUR_TWITTER_CONSUMER_SECRET";

	private GameObject m_FacebookEventListener;
	private GameObject m_FacebookManager;
	private GameObject m_TwitterEventListener; 
	private GameObject m_TwitterManager;

	/// <summary>
	/// Shows or hides the three social buttons and resets the step. On the CHINAMOBILE market it
	/// returns at once and leaves the buttons unchanged. The Facebook and Android Twitter listener
	/// and manager prefabs are instantiated the first time the buttons are shown, and the null
	/// check on m_FacebookEventListener keeps them from being created twice.
	/// </summary>
	public void View_SocialButton(bool _isView){
		if (Util_Setting.Get_Maket_type() == "CHINAMOBILE"){
			return;
		}

		Set_Step(PLAYEREND_STEP.NULL);

		if(_isView){
			buttonObjfacebook.Hide(false);
			buttonObjtwitter.Hide(false);
			buttonObjsocialBack.Hide(false);
		}else{
			buttonObjfacebook.Hide(true);
			buttonObjtwitter.Hide(true);
			buttonObjsocialBack.Hide(true);
		}

		if(_isView && m_FacebookEventListener == null){
			m_FacebookEventListener = (GameObject)Instantiate(_FacebookEventListener, Vector3.zero, Quaternion.identity);
			m_FacebookManager = (GameObject)Instantiate(_FacebookManager, Vector3.zero, Quaternion.identity);	
			
			m_TwitterEventListener = (GameObject)Instantiate(_TwitterAndroidEventListener, Vector3.zero, Quaternion.identity);
			m_TwitterManager = (GameObject)Instantiate(_TwitterAndroidManager, Vector3.zero, Quaternion.identity);	
		}
	}

	/// <summary>
	/// Caches the three buttons found under this object. Only the first two get a method to invoke.
	/// The back image's entry leaves _buttonobj null, which also keeps _targetfunc, with just two
	/// names, from being read at index 2.
	/// </summary>
	private void Set_MethodToInvoke(){
		GameObject _mainobj = gameObject;
		if (_mainobj == null)
			return;
		
		string[] _buttonnames = { "10_btn_facebook", "11_btn_twitter", "12_img_socialback"};
		string[] _targetfunc = { "set_btn_facebook", "set_btn_twitter"};
		UIButton _buttonobj = null;
		for (int i = 0; i < _buttonnames.Length; i++)
		{
			if(i == 0){
				buttonObjfacebook = ObjectTools.findChild(_mainobj, _buttonnames[i]).GetComponent<UIButton>();
				_buttonobj = buttonObjfacebook;
			}
			else if(i == 1){
				buttonObjtwitter = ObjectTools.findChild(_mainobj, _buttonnames[i]).GetComponent<UIButton>();
				_buttonobj = buttonObjtwitter;
			}
			else if(i == 2){
				buttonObjsocialBack = ObjectTools.findChild(_mainobj, _buttonnames[i]).GetComponent<UIButton>();
				_buttonobj = null;
			}

			if(_buttonobj != null){
				_buttonobj.scriptWithMethodToInvoke = this;
				_buttonobj.methodToInvoke = _targetfunc[i];
			}
		}
	}	

	// Use this for initialization
	void Start () {
		// Clearing the instance references here makes the first View_SocialButton(true) create the
		// prefabs.
		m_FacebookEventListener = null;
		m_FacebookManager = null;
		m_TwitterEventListener = null;
		m_TwitterManager = null;

		Set_MethodToInvoke();
		Set_Step(PLAYEREND_STEP.NULL);
	}

	public void set_btn_facebook () {
		Set_Step(PLAYEREND_STEP.FACEBOOK_CHECK);
	}

	public void set_btn_twitter () {
		Set_Step(PLAYEREND_STEP.TWITTER_INIT);
	}

	/// <summary>
	/// Each step first resets the relevant socialstate to NULL, so Update does not read a SUCCESS
	/// or FAIL left from the previous step. Steps that find an existing session call Set_Step again
	/// at once to skip ahead.
	/// </summary>
	public void Set_Step(PLAYEREND_STEP _index){
		m_isupdate = false;
		m_playerend_step = _index;

		switch(_index){
		case PLAYEREND_STEP.NULL:
			break;
		case PLAYEREND_STEP.FACEBOOK_CHECK:
			FacebookManager.socialstate = "NULL";
			// A valid session skips login. Otherwise the SDK is initialised and asked to log in
			// with publish_stream, and Update waits for the result.
			if( FacebookAndroid.isSessionValid() )
			{
				Set_Step(PLAYEREND_STEP.FACEBOOK_SENDMESSAGE);
			}
			else
			{
				FacebookAndroid.init( m_facebookId );
				string[] _permissionarray = {"publish_stream"};
				FacebookAndroid.loginWithRequestedPermissions(_permissionarray);
			}
			break;
		case PLAYEREND_STEP.FACEBOOK_SENDMESSAGE:
			FacebookManager.socialstate = "NULL";
			NMRequest _reward = new NMRequest();
			
			// The post type picks the title, caption and picture; the game index picks the game
			// name and unit.
			int _rewardtype = Get_PostType();
			int _gameindex = BaseGame.gameIndex;
			int _modeindex = BaseGame.gameMode;
			
			Dictionary<string, string> _params = new Dictionary<string,string>();
			_params.Add("link", Util_Setting.Get_ShotUrl());
			_params.Add("picture", Util_Network.Get_SocialImage(_rewardtype));
			_params.Add("name", LanguageManager.GetText(4, _name[_rewardtype]));
			// The caption is laid out as: player name (nation) | caption text | game name, record
			// and unit.
			_params.Add("caption", BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName + " (" +  Util.Get_NationName(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality) + ") | " + LanguageManager.GetText(4, _caption[_rewardtype]) + " | " + LanguageManager.GetText(4, _gamename[_gameindex]) + " " + Util.Convert_RecordText(BaseGame.gameIndex, BaseGame.baseValues[BaseGame.myLineNumber].record, true) + " " + LanguageManager.GetText(4, _gameunit[_gameindex]));
			_params.Add("description", LanguageManager.GetText(4, "4090"));
				
			FacebookAndroid.showDialog( "stream.publish", _params);
			break;

		case PLAYEREND_STEP.TWITTER_INIT:
			TwitterAndroidManager.socialstate = "NULL";
			// If already logged in, the flow goes straight to posting. Otherwise init is called,
			// and Update waits for INIT_SUCCESS before moving to TWITTER_CHECK.
			if(TwitterAndroid.isLoggedIn()){
				Set_Step(PLAYEREND_STEP.TWITTER_SENDMESSAGE);
			}
			else{
				TwitterAndroid.init(m_twitterKey, m_twitterSecret);
			}
			break;
		case PLAYEREND_STEP.TWITTER_CHECK:
			TwitterAndroidManager.socialstate = "NULL";
			if(TwitterAndroid.isLoggedIn())
			{
				Set_Step(PLAYEREND_STEP.TWITTER_SENDMESSAGE);
			}
			else{
				// Shows the login dialog; Update moves to posting on SUCCESS.
				TwitterAndroid.showLoginDialog();
			}
			break;

		case PLAYEREND_STEP.TWITTER_SENDMESSAGE:
			// The network popup opened here is hidden again in SOCIAL_SUCCESS.
			Popup_Util.View_NetWorkPopup();
			TwitterAndroidManager.socialstate = "NULL";
			
			int _rewardtype2 = Get_PostType();
			int _gameindex2 = BaseGame.gameIndex;
			int _modeindex2 = BaseGame.gameMode;
			
			// Uses the same parts as the Facebook caption, except the unit follows the record with
			// no space, and the short URL and a hashtag are appended.
			string _twitmsg = BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName + " (" +  Util.Get_NationName(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality) + ") | " + LanguageManager.GetText(4, _caption[_rewardtype2]) + " | " + LanguageManager.GetText(4, _gamename[_gameindex2]) + " " + Util.Convert_RecordText(BaseGame.gameIndex, BaseGame.baseValues[BaseGame.myLineNumber].record, true) + LanguageManager.GetText(4, _gameunit[_gameindex2]) + " " + Util_Setting.Get_ShotUrl() + " #Evnoria_Official_Mobile_Game";
			TwitterAndroid.postUpdate(_twitmsg);
			break;

		case PLAYEREND_STEP.SOCIAL_SUCCESS:
			Popup_Util.Hide_NetWorkPopup();
			break;

		case PLAYEREND_STEP.SOCIAL_FAIL:
			Popup_Util.View_NetWorkErrorPopup(this);
			break;

		default:
			break;
		}
		// Set only after the step's work, including any nested Set_Step, has finished.
		m_isupdate = true;
	}

	/// <summary>
	/// Maps each waiting step's socialstate string to the next step. Any other string, such as
	/// NULL, leaves the step unchanged until the next frame.
	/// </summary>
	void Update()
	{
		if(!m_isupdate)
			return;

		switch (m_playerend_step)
		{
		case PLAYEREND_STEP.FACEBOOK_CHECK:
			if(FacebookManager.socialstate == "SUCCESS"){
				Set_Step(PLAYEREND_STEP.FACEBOOK_SENDMESSAGE);
			}
			else if(FacebookManager.socialstate == "FAIL"){
				Set_Step(PLAYEREND_STEP.SOCIAL_FAIL);
			}
			break;
		case PLAYEREND_STEP.FACEBOOK_SENDMESSAGE:
			if(FacebookManager.socialstate == "SUCCESS"){
				Set_Step(PLAYEREND_STEP.SOCIAL_SUCCESS);
			}
			else if(FacebookManager.socialstate == "FAIL"){
				Set_Step(PLAYEREND_STEP.SOCIAL_FAIL);
			}
			break;

		case PLAYEREND_STEP.TWITTER_INIT:
			// Only INIT_SUCCESS advances the Twitter init step; no failure string is checked here.
			if(TwitterAndroidManager.socialstate == "INIT_SUCCESS"){
				Set_Step(PLAYEREND_STEP.TWITTER_CHECK);
			}
			break;
		case PLAYEREND_STEP.TWITTER_CHECK:
			if(TwitterAndroidManager.socialstate == "SUCCESS"){
				Set_Step(PLAYEREND_STEP.TWITTER_SENDMESSAGE);
			}
			else if(TwitterAndroidManager.socialstate == "FAIL"){
				Set_Step(PLAYEREND_STEP.SOCIAL_FAIL);
			}
			break;
		case PLAYEREND_STEP.TWITTER_SENDMESSAGE:			
			if(TwitterAndroidManager.socialstate == "SUCCESS"){
				Set_Step(PLAYEREND_STEP.SOCIAL_SUCCESS);
			}
			else if(TwitterAndroidManager.socialstate == "FAIL"){
				Set_Step(PLAYEREND_STEP.SOCIAL_FAIL);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Closes the selected popup and leaves the step unchanged.
	/// </summary>
	void Popup_NetDelayDelegate () {
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
	}

	/// <summary>
	/// Picks an image by post type and returns it encoded as PNG bytes. Types 0 to 3 use image 0,
	/// and higher types map to type - 2, so type 4 uses image 2 and type 5 uses image 3.
	/// </summary>
	byte[] Get_ImageEncording(int _type){
		int _selectimage = 0;

		if(_type > 3){
			_selectimage = _type - 3 + 1;
		}

		return _socialimage[_selectimage].EncodeToPNG();
	}

	/// <summary>
	/// The default is 2. In game mode 1, a finishing rank below 3 gives 3 + rank, so rank 0 gives 3
	/// and rank 2 gives 5. In other modes, the first of isGameReward[0], [1] and [2] that equals
	/// the player's line number gives 0, 1 or 2.
	/// </summary>
	int Get_PostType(){
		int _rewardtype = 2;
		if(BaseGame.gameMode == 1){
			if(BaseGame.baseValues[BaseGame.myLineNumber].rank < 3){
				_rewardtype = 3 + BaseGame.baseValues[BaseGame.myLineNumber].rank;
			}
			else if(BaseGame.isGameReward[2] == BaseGame.myLineNumber){
				_rewardtype = 2;
			}
		}
		else{		
			if(BaseGame.isGameReward[0] == BaseGame.myLineNumber)
			{
				_rewardtype = 0;
			}
			else if(BaseGame.isGameReward[1] == BaseGame.myLineNumber)
			{
				_rewardtype = 1;
			}
			else if(BaseGame.isGameReward[2] == BaseGame.myLineNumber)
			{
				_rewardtype = 2;
			}		
		}
		return _rewardtype;
	}
}
