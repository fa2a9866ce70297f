/*
 * A single shared instance turns integer scene commands into UI actions: it plays voice and effect
 * clips, shows image-font labels, calls named methods on UI prefab objects and starts camera
 * paths. Connect must run before ShowCommonUI, because it fills the sound reference that several
 * branches use. ShowCommonUI casts mainType to ESceneCommand and hands most cases to private
 * Command helpers, which cast subType to EUICommandSubType; values with no case are logged as
 * errors and nothing else happens. ReleaseInstance clears the cached references and drops the
 * instance, so the next GetInstance returns a fresh object that needs Connect again.
 */
using UnityEngine;
using System;

public class JoinGameUIMgmt {

	/// <summary>
	/// Stays null until Connect runs, so every branch that plays a sound or music needs Connect to
	/// have run first.
	/// </summary>
	protected cm_sound _uiSoundMgmt;
	protected UIManager _uiManager;
	protected GameObject _gameImgFont;

	/// <summary>
	/// Protected, so callers outside the class hierarchy get the object through GetInstance and not
	/// by construction.
	/// </summary>
	protected JoinGameUIMgmt(){
	}

	protected static JoinGameUIMgmt _jGUiMgmtInstance = null;
	
	/// <summary>
	/// Creates the instance on the first call and returns that same object on later calls, until
	/// ReleaseInstance clears it.
	/// </summary>
	public static JoinGameUIMgmt GetInstance() {
		if( _jGUiMgmtInstance == null) {
			_jGUiMgmtInstance = new JoinGameUIMgmt();
		}
		
		return _jGUiMgmtInstance;
	}
	
	/// <summary>
	/// Disconnect runs before the static reference is nulled, so the old instance drops its scene
	/// references even if a caller still holds it.
	/// </summary>
	public static void ReleaseInstance() {
		if( _jGUiMgmtInstance != null) {
			_jGUiMgmtInstance.Disconnect();
		}
		_jGUiMgmtInstance = null;
	}	

	public cm_sound UiSoundMgmt{
		get{ return _uiSoundMgmt;}
	}

	/// <summary>
	/// BaseGame.sound is shared across the game: it is looked up by the "Sound_mgmt" object only
	/// when still null, then reused, so a later Connect does not search the scene again.
	/// </summary>
	public virtual void Connect(){
		_uiManager = CommonMisc.GetComponent<UIManager>("UIManager");
		_gameImgFont = GameObject.Find("game_font");

		if( BaseGame.sound == null){
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}		
		_uiSoundMgmt = BaseGame.sound;
	}

	/// <summary>
	/// References are cleared only when the UI manager lookup succeeded; if it returned null, the
	/// sound and font references remain set.
	/// </summary>
	protected void Disconnect(){
		if( _uiManager != null){
			Release();
		}
	}

	protected void Release(){
		_uiManager = null;
		_gameImgFont = null;
		_uiSoundMgmt = null;
	}

	/// <summary>
	/// The meaning of parameter depends on the command: it is a trial number for the set-ready
	/// font, and a non-zero flag for the quest result animation.
	/// </summary>
	public void ShowCommonUI( int mainType, int subType, float parameter){
		switch((ESceneCommand)mainType){
		case ESceneCommand.ShowUIImgFont:
			CommandShowUIImgFont( subType, parameter);
			break;

		case ESceneCommand.ShowUIPlayerList:
			// Each list panel receives its data before its slide animation starts.
			ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "setListData");			
			ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "start_moveAni");			
			break;

		case ESceneCommand.ShowUIPlayer:
			ObjectTools.Use_GameObj_Method("UI_Player_intro_Prefab", "setPlayerData");			
			ObjectTools.Use_GameObj_Method("UI_Player_intro_Prefab", "start_moveAni");

			_uiSoundMgmt.Play_Music( CM_SOUND.SFX_START_LINE01, false);
			break;

		case ESceneCommand.ShowUIGame:
			CommandShowUIGame( subType, parameter);
			break;

		case ESceneCommand.ShowUIWMRecordIntro:
			CommandShowUIWMRecordIntro( subType, parameter);
			break;	

		case ESceneCommand.ShowUISetRecord:
			CommandShowUISetRecord( subType, parameter);
			break;	

		case ESceneCommand.ShowUISetRanking:
			CommandShowUISetRanking( subType, parameter);
			break;	

		case ESceneCommand.ShowUIPersonRecord:
			// Rank and new-record checks run before the end panel reads player data, so the panel
			// can show their results.
			Util.Check_RankRecord();
			Util.Check_NewGameRocord();

			ObjectTools.Use_GameObj_Method("UI_Player_end_Prefab", "setPlayerData");			
			CharManager.GetInstance().PlayerUserActivePersonRecord();
			break;	
			
		case ESceneCommand.ShowUIRewardsPopup:
			CommandShowUIRewardsPopup( subType, parameter);
			break;	

		case ESceneCommand.ShowUIResult:
			CommandShowUIResult(subType, parameter);
			break;

		case ESceneCommand.ShowUIPlayerAbility:
			// The screen GUI camera is enabled before the ability panel loads its data.
			iTweenCameraMgmt.GetInstance().SetEnableScreenGuiCamera(true);
			ObjectTools.Use_GameObj_Method("UI_Player_ability_Prefab", "initAbilityData");			
			break;	

		case ESceneCommand.ShowUIQuestResult:
			// Nothing is shown unless a mission exists; IsQuest picks the success or fail popup,
			// and a non-zero parameter also plays the mission animation with the matching result
			// flag.
			if( BaseQuest.instance().Check_ExistenceMission()){
				if( NmbManager.IsQuest() == true){
					CommandShowUIRewardsPopup( (int)EUICommandSubType.SetMissionSuccessReward, 0);		
						
					if(parameter != 0 ){
						CharManager.GetInstance().PlayerUserAsset.MissionPlayAnimation( true);
					}
				} else {
					CommandShowUIRewardsPopup( (int)EUICommandSubType.SetMissionFailReward, 0);	
						
					if(parameter != 0 ){
						CharManager.GetInstance().PlayerUserAsset.MissionPlayAnimation( false );
					}
				}			
			}			
			break;				

		default:
			Debug.LogError("======= Error - ShowCommonUI - MainType : " + mainType);
			break;
		}
	}

	/// <summary>
	/// Start and judgment cues play a voice clip and show a font image; "on your mark" plays only
	/// the voice, and the score labels from Awesome to Miss show only the image.
	/// </summary>
	void CommandShowUIImgFont( int subType, float parameter){
		switch((EUICommandSubType)subType){
		case EUICommandSubType.ImgFontUIOnyourmark:
			_uiSoundMgmt.Play_Sound(CM_SOUND.VOICE_ONYOURMARK, false);
			break;		

		case EUICommandSubType.ImgFontUIGetset:
			_uiSoundMgmt.Play_Sound(CM_SOUND.VOICE_GETSET, false);
			Display_Util.Show_FontUI("font_getset");
			break;

		case EUICommandSubType.ImgFontUIReady:
			_uiSoundMgmt.Play_Sound(CM_SOUND.VOICE_READY, false);
			Display_Util.Show_FontUI("font_ready");
			break;

		case EUICommandSubType.ImgFontUISetReady:
			// The float is truncated to an int before matching, so 2.7 becomes 2 and selects the
			// second-trial voice and font; values outside 1 to 3 do nothing.
			switch((int)parameter)
			{
				case 1:
					_uiSoundMgmt.Play_Sound(CM_SOUND.VOICE_FIRST_TRIAL, false);
					Display_Util.Show_FontUI("font_1st");
					break;

				case 2:
					_uiSoundMgmt.Play_Sound(CM_SOUND.VOICE_SECOND_TRIAL, false);
					Display_Util.Show_FontUI("font_2st");
					break;

				case 3:
					_uiSoundMgmt.Play_Sound(CM_SOUND.VOICE_THIRD_TRIAL, false);
					Display_Util.Show_FontUI("font_3st");
					break;
			}
			break;

		case EUICommandSubType.ImgFontUIFoul:
			_uiSoundMgmt.Play_Sound(CM_SOUND.VOICE_FOUL, false);
			Display_Util.Show_FontUI("font_foul");
			break;

		case EUICommandSubType.ImgFontUIGo:
			_uiSoundMgmt.Play_Sound(CM_SOUND.VOICE_GO, false);
			Display_Util.Show_FontUI("font_go");
			break;

		case EUICommandSubType.ImgFontUITimeout:
			_uiSoundMgmt.Play_Sound(CM_SOUND.VOICE_TIMEOUT, false);
			Display_Util.Show_FontUI("font_timeout");
			break;				

		case EUICommandSubType.ImgFontUIDisqualify:
			_uiSoundMgmt.Play_Sound(CM_SOUND.VOICE_DISQUALIFIED, false);
			Display_Util.Show_FontUI("font_disqualify");
			break;				

		case EUICommandSubType.ImgFontUISpeedLocked:
			_uiSoundMgmt.Play_Sound(CM_SOUND.SFX_SPEED_LOCK, false);
			Display_Util.Show_FontUI("font_speedlock");
			break;

		case EUICommandSubType.ImgFontUIAwesome:
			Display_Util.Show_FontUI("font_awesome");
			break;		

		case EUICommandSubType.ImgFontUIPerfect:
			Display_Util.Show_FontUI("font_perfect");
			break;					

		case EUICommandSubType.ImgFontUIGood:
			Display_Util.Show_FontUI("font_good");
			break;

		case EUICommandSubType.ImgFontUIMiss:
			Display_Util.Show_FontUI("font_miss");
			break;		

		default:
			Debug.LogError("======= Error - CommandShowUIImgFont - SubType : " + subType);
			break;
		}
	}

	void CommandShowUIGame( int subType, float parameter){
		switch((EUICommandSubType)subType){
		case EUICommandSubType.GameUIVisibleTrue:
			ObjectTools.panelBringInForward("UI_Game_Prefab");
			break;

		case EUICommandSubType.GameUIVisibleFalse:
			ObjectTools.panelDismissBack("UI_Game_Prefab");			
			break;					

		default:
			Debug.LogError("======= Error - CommandShowUIGame - SubType : " + subType);
			break;
		}
	}

	void CommandShowUIWMRecordIntro( int subType, float parameter){
		switch((EUICommandSubType)subType){
		case EUICommandSubType.WMRecordIntroShow:
			ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "setData");			
			ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "start_moveAni");
			break;
					
		case EUICommandSubType.WMRecordIntroHide:
			ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "stop_moveAni");						
			break;					

		default:
			Debug.LogError("======= Error - CommandShowUIWMRecordIntro - SubType : " + subType);
			break;
		}
	}

	void CommandShowUISetRecord( int subType, float parameter){
		switch((EUICommandSubType)subType){
		case EUICommandSubType.SetRecordShow:
			// The slide animation here starts before setData, while the other panels set their
			// data first.
			ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "start_moveAni");
			ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "setData");			

			break;
			
		case EUICommandSubType.SetRecordHide:
			ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "setClear");			
			break;					
			
		default:
			Debug.LogError("======= Error - CommandShowUISetRecord - SubType : " + subType);
			break;
		}
	}

	void CommandShowUISetRanking( int subType, float parameter){
		switch((EUICommandSubType)subType){
		case EUICommandSubType.SetRankingShow:
			ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "setRankData");			
			ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "start_moveAni");
				
			break;
			
		case EUICommandSubType.SetRankingHide:
			ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "stop_moveAni");						
			break;					
			
		default:
			Debug.LogError("======= Error - CommandShowUISetRanking - SubType : " + subType);
			break;
		}
	}


	void CommandShowUIRewardsPopup( int subType, float parameter){
		switch((EUICommandSubType)subType){
		case EUICommandSubType.SetMissionSuccessReward:
			ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_MissionSuccessReward");			
			break;

		case EUICommandSubType.SetMissionFailReward:
			ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_MissionFailReward");			
			break;

		case EUICommandSubType.SetRewardStarType:
			ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_RewardStarType");			
			break;

		default:
			Debug.LogError("======= Error - CommandShowUIRewardsPopup - SubType : " + subType);
			break;
		}
	}	

	/// <summary>
	/// The result list is always filled; the camera path depends on the game and on the player's
	/// asset state.
	/// </summary>
	void CommandShowUIResult(int subType, float parameter){
		ObjectTools.Use_GameObj_Method("UI_PlayerList_Result_Prefab", "setListData");

		if( BaseGame.gameIndex == (int)CM_GAMEINDEX.POLEJUMP){
			// The integer overload of Random.Range excludes its upper bound, so this picks path
			// 15, 16 or 17.
			int movieIndex = UnityEngine.Random.Range( 15, 18);
			
			iTweenCameraMgmt.GetInstance().PlayPath( movieIndex);
		}
		else if( CharManager.GetInstance().PlayerUserAsset.CharAssetState == ECharAssetState.EndState ){
			// Picks path 10 or 11, since 12 is excluded.
			int movieIndex = UnityEngine.Random.Range( 10,12);

			iTweenCameraMgmt.GetInstance().PlayPath( movieIndex);
		}
	}
}
