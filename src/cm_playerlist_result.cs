/*
 * Drives the player-list result screen. setListData decides whether to upload the round's log,
 * Set_step starts each step's request or UI action, and Update polls the network and storage
 * managers every frame to move between steps. The upload runs NET_ADDLOG, then NET_STORAGE, then
 * PP_LOGSAVE unless storage is already saved, and each path ends at SETDATA, which fills the
 * ranking rows and shows the panel. The menu, replay and next buttons are bound by method name at
 * Start and lead either to Game_Process state changes or to SceneStageManager commands, depending
 * on the event.
 */
using UnityEngine;
using System.Collections;
using Evbefen;

public class cm_playerlist_result : MonoBehaviour {

	/// <summary>
	/// Upload steps use enum order, so Set_step(m_stepindex+1) moves NET_ADDLOG to NET_STORAGE;
	/// NET_STORAGE goes on to PP_LOGSAVE by name. Reordering these members changes that flow.
	/// </summary>
	enum RESULT_STEP
	{
		/// <summary>
		/// Idle step: Update has no case for it, so nothing is polled until setListData or a popup
		/// callback calls Set_step.
		/// </summary>
		NULL,
		NET_ADDLOG,
		NET_STORAGE,
		/// <summary>
		/// Shows the retry popup whose buttons call PopupNetReTryNo or PopupNetReTryOk; Update only
		/// picks it in game mode 1.
		/// </summary>
		NET_ERRORPOPUP,
		PP_LOGSAVE,
		/// <summary>
		/// Last step of the upload flow: fills and shows the result list.
		/// </summary>
		SETDATA,
		/// <summary>
		/// Spends stamina and leaves for a replay; entered from the stamina popup callbacks, never
		/// from Update.
		/// </summary>
		RETRY_STAMINA,
	}
	RESULT_STEP m_stepindex = RESULT_STEP.NULL;
	/// <summary>
	/// Holds the step that was current before the latest Set_step call. When NET_ERRORPOPUP is
	/// entered this is the upload step that failed, so PopupNetReTryOk can run it again.
	/// </summary>
	RESULT_STEP m_savestepindex = RESULT_STEP.NULL;

	void Start () {

		// Keeps Update idle until setListData picks the first step.
		m_stepindex = RESULT_STEP.NULL;
		// Caches the sound manager found by object name when nothing has set it yet; the button
		// handlers below call it without a null check.
		if(BaseGame.sound == null){
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}

		Set_MethodToInvoke();

	}

	/// <summary>
	/// Binds each button in s_name to the handler at the same index in s_func, so the two arrays
	/// must stay in step. Returns without binding when the root prefab is not in the scene.
	/// </summary>
	void Set_MethodToInvoke ()
	{
		GameObject go_Root = GameObject.Find("UI_PlayerList_Result_Prefab");
		if(go_Root == null) return;

		UIButton tmpBtn;
		string[] s_name = {"11_btn_menu", "11_btn_replay", "11_btn_next"};
		string[] s_func = {"set_Menu", "set_Retrywait", "set_Next"};

		for(int i=0; i< s_name.Length; i++)
		{
			tmpBtn = ObjectTools.findChild(go_Root, s_name[i]).GetComponent<UIButton>();
			tmpBtn.scriptWithMethodToInvoke = this;
			tmpBtn.methodToInvoke = s_func[i];

		}
	}

	/// <summary>
	/// Waits 1.5 seconds after the fade panel is brought forward, then moves it to local x 100,
	/// keeping its z.
	/// </summary>
	IEnumerator DissmissUI_Result_Fade_Prefab() {
		yield return new WaitForSeconds(1.5f);
		GameObject go = GameObject.Find("UI_Result_Fade_Prefab");
		if(go != null) {
			go.transform.localPosition = new Vector3(100f, 0f, go.transform.localPosition.z);
		}
	}
	/// <summary>
	/// Running, kayak, trap and archery events switch Game_Process to AWARDS_INIT in game mode 1 or
	/// ABILITY_INIT otherwise; pole jump and swimming events push SceneStageManager commands
	/// instead. Any other game index only plays the button sound.
	/// </summary>
	public void set_Next()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		switch(BaseGame.gameIndex){
		case (int)CM_GAMEINDEX.RUN100:
		case (int)CM_GAMEINDEX.RUN110:
		case (int)CM_GAMEINDEX.RUNTRI:
		case (int)CM_GAMEINDEX.KAYAK:
		case (int)CM_GAMEINDEX.DOUBLETRAP:
		case (int)CM_GAMEINDEX.ARCHERY:
			stop_moveAni();
			if(BaseGame.gameMode == 1) {
				GameObject.Find("Game_Process").SendMessage("Change_state", GAME_STATE.AWARDS_INIT);
				// The fade panel is brought forward for the change to awards, and the coroutine
				// moves it away 1.5 seconds later.
				ObjectTools.panelBringInForward("UI_Result_Fade_Prefab");
				StartCoroutine(DissmissUI_Result_Fade_Prefab());
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "end_process");
			} else {
				GameObject.Find("Game_Process").SendMessage("Change_state", GAME_STATE.ABILITY_INIT);
			}
			break;
		case (int)CM_GAMEINDEX.POLEJUMP:
		case (int)CM_GAMEINDEX.FREESTYLE:
		case (int)CM_GAMEINDEX.BUTTERFLY:
			stop_moveAni();
			iTweenCameraMgmt.GetInstance().SetEnableScreenGuiCamera(false);
			if(BaseGame.gameMode == 1) {
				iTweenCameraMgmt.GetInstance().CameraFadeIn();
				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.SceneStateChange, 11, 0.0f, 0.8f);
				ObjectTools.panelBringInForward("UI_Result_Fade_Prefab");
				StartCoroutine(DissmissUI_Result_Fade_Prefab());
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "end_process");
			} else {
				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIPlayerAbility, 0, 0.0f, 0.0f);
			}
			break;
		}
	}

	/// <summary>
	/// Stops the result and top-point panels, then leaves: running-family events load "menu_main"
	/// directly, pole jump and swimming push a sport-menu scene command.
	/// </summary>
	public void set_Menu()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		switch(BaseGame.gameIndex){
		case (int)CM_GAMEINDEX.RUN100:
		case (int)CM_GAMEINDEX.RUN110:
		case (int)CM_GAMEINDEX.RUNTRI:
		case (int)CM_GAMEINDEX.KAYAK:
		case (int)CM_GAMEINDEX.DOUBLETRAP:
		case (int)CM_GAMEINDEX.ARCHERY:
			stop_moveAni();
			if(BaseGame.gameMode == 1) {
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "stop_moveAni");
			}
			Util.Set_LoadLevel("menu_main");
			break;
		case (int)CM_GAMEINDEX.POLEJUMP:
		case (int)CM_GAMEINDEX.FREESTYLE:
		case (int)CM_GAMEINDEX.BUTTERFLY:
			stop_moveAni();
			if(BaseGame.gameMode == 1) {
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "stop_moveAni");
			}
			SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.SceneChangeSportMenu, 0, 0.0f, 0.5f);
			break;
		}
	}

	/// <summary>
	/// Leaves the result screen (and the ability view, whose replay leads here) for a replay. It is
	/// reached only through RETRY_STAMINA, after stamina has been handled.
	/// </summary>
	public void go_Retrywait()
	{
		ObjectTools.panelDismissBack("UI_Player_ability_Prefab");
		switch(BaseGame.gameIndex){
		case (int)CM_GAMEINDEX.RUN100:
		case (int)CM_GAMEINDEX.RUN110:
		case (int)CM_GAMEINDEX.RUNTRI:
		case (int)CM_GAMEINDEX.KAYAK:
		case (int)CM_GAMEINDEX.DOUBLETRAP:
		case (int)CM_GAMEINDEX.ARCHERY:
			stop_moveAni();
			if(BaseGame.gameMode == 1) {
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "stop_moveAni");
			}
			
			GameObject.Find("Game_Process").SendMessage("Change_state", GAME_STATE.RETRYWAIT);
			break;
		case (int)CM_GAMEINDEX.POLEJUMP:
		case (int)CM_GAMEINDEX.FREESTYLE:
		case (int)CM_GAMEINDEX.BUTTERFLY:
			stop_moveAni();
			if(BaseGame.gameMode == 1) {
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "stop_moveAni");
			}
			SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.RestartPlay, 0, 0.0f, 0.0f);
			break;
		}
	}

	/// <summary>
	/// Only opens the retry popup with this script as target; the replay itself starts once a
	/// stamina handler below enters RETRY_STAMINA.
	/// </summary>
	public void set_Retrywait()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		Popup_Util.View_RetryPopup(BaseGame.myLineNumber, this);
	}
	/// <summary>
	/// Marks stamina as used in the game, closes the popup and enters RETRY_STAMINA, which charges
	/// PopupMgmt.popup_pay and restarts.
	/// </summary>
	public void PopupStaminaEnoughOk()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		BaseGame.isStaminainGame = true;
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);

		Set_step(RESULT_STEP.RETRY_STAMINA);

	}
	/// <summary>
	/// Only closes the popup; the result screen stays as it is.
	/// </summary>
	public void PopupStaminaUseNo()
	{
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
	}

	/// <summary>
	/// In game mode 1 this opens the stamina panel on the top-point prefab instead of replaying;
	/// other modes clear isStaminainGame and replay through RETRY_STAMINA anyway.
	/// </summary>
	public void PopupStaminaEmptyOk()
	{
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
		if(BaseGame.gameMode == 1) {
			ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "Active_StaminaPanel");
		} else {
			BaseGame.isStaminainGame = false;
			Set_step(RESULT_STEP.RETRY_STAMINA);
		}
		
	}
	/// <summary>
	/// Gives up the upload and shows the results without it.
	/// </summary>
	public void PopupNetReTryNo()
	{
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
		Set_step(RESULT_STEP.SETDATA);
	}
	/// <summary>
	/// m_savestepindex still holds the step before NET_ERRORPOPUP, so the failed upload step is
	/// sent again.
	/// </summary>
	public void PopupNetReTryOk()
	{

		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
		Set_step(m_savestepindex);
	}

	/// <summary>
	/// Polls only the three upload steps; every other step waits for a button or popup. A failed
	/// request repeats itself while retrycount is 0; once retrycount is above 0 the failure opens
	/// the error popup in game mode 1 or goes straight to SETDATA otherwise.
	/// </summary>
	void Update () {

		switch(m_stepindex)
		{
		case RESULT_STEP.NET_ADDLOG:
			if(Data_NetWork.instance.netmgmt != null) {
				if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_SUCCESS) {
					// Re-entering NET_ADDLOG runs its login check and log request in Set_step
					// again.
					Set_step(m_stepindex);
				} else if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_FAIL) {
					if(BaseGame.gameMode == 1) {
						Set_step(RESULT_STEP.NET_ERRORPOPUP);
					} else {
						Set_step(RESULT_STEP.SETDATA);
					}
				} else if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.GAMELOG_ADD) {
					if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS) {
						// Enum order makes this NET_STORAGE.
						Set_step(m_stepindex+1);
					} else if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL) {
						if(Data_NetWork.instance.netmgmt.retrycount > 0) {
							if(BaseGame.gameMode == 1) {
								Set_step(RESULT_STEP.NET_ERRORPOPUP);
							} else {
								Set_step(RESULT_STEP.SETDATA);
							}
						} else {
							Set_step(m_stepindex);
						}
					}
				}
			}
			break;

		case RESULT_STEP.NET_STORAGE:
			if(Data_NetWork.instance.netmgmt != null) {
				if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS) {
					// With isSavestorage set, PP_LOGSAVE is skipped.
					if(Data_NetWork.instance.isSavestorage) {
						Set_step(RESULT_STEP.SETDATA);
					} else {
						Set_step(RESULT_STEP.PP_LOGSAVE);
					}
				} else if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL) {
					if(Data_NetWork.instance.netmgmt.retrycount > 0) {
						if(BaseGame.gameMode == 1) {
							Set_step(RESULT_STEP.NET_ERRORPOPUP);
						} else {
							Set_step(RESULT_STEP.SETDATA);
						}
					} else {
						Set_step(m_stepindex);
					}
				}
			}
			break;

		case RESULT_STEP.PP_LOGSAVE:
			// Only a result for the save command counts; while the pp manager holds another
			// command the step keeps waiting.
			if(Data_NetWork.instance.ppmgmt._ppCommand == PPCommand.PPC_SAVEDATA) {
				if(Data_NetWork.instance.ppmgmt._ppProcess == PP_PROCESS.SUCCESS) {
					Set_step(RESULT_STEP.SETDATA);
				} else if(Data_NetWork.instance.ppmgmt._ppProcess == PP_PROCESS.FAIL) {
					if(Data_NetWork.instance.netmgmt.retrycount > 0) {
						if(BaseGame.gameMode == 1) {
							Set_step(RESULT_STEP.NET_ERRORPOPUP);
						} else {
							Set_step(RESULT_STEP.SETDATA);
						}
					} else {
						Set_step(m_stepindex);
					}
				}
			}
			break;
		}		
	}

	/// <summary>
	/// Records the outgoing step in m_savestepindex, then clears net_process to NULL so Update does
	/// not act on the SUCCESS or FAIL left by the previous request. Setting the current step again
	/// re-sends its request. It can recurse: NET_ADDLOG without a net manager goes straight on to
	/// SETDATA.
	/// </summary>
	void Set_step(RESULT_STEP _index)
	{
		m_savestepindex = m_stepindex;
		m_stepindex = _index;

		if(Data_NetWork.instance.netmgmt != null) {
			Data_NetWork.instance.netmgmt.set_netprocess(NET_PROCESS.NULL);
		}
		switch(m_stepindex)
		{
		case RESULT_STEP.NET_ADDLOG:
			//네트웍 사용요청
			if(Data_NetWork.instance.netmgmt != null) {
				if(Data_NetWork.instance.netmgmt.Check_AutoLogin()) {
					string logdata = Util_Network.EncodeTo64(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs.readChrdata);
					// The first argument adds the game mode to the slot number minus one: mode 1
					// with gameslot 3 gives 1 + 2 = 3. Rank is sent plus one, so rank 0 goes up as
					// 1.
					Data_NetWork.instance.netmgmt.Request_GameLog_Add(
								((long)BaseGame.gameMode+(GameSaveLoad.instance.Get_Data().gameslot[BaseGame.gameIndex]-1)),
								BaseGame.baseValues[BaseGame.myLineNumber].record,
								BaseGame.baseValues[BaseGame.myLineNumber].rank+1,
								logdata,
								BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName,
								(int)BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality);
				}
			} else {
				Set_step(RESULT_STEP.SETDATA);
			}
			break;
		case RESULT_STEP.NET_STORAGE:
		case RESULT_STEP.PP_LOGSAVE:
			//네트웍 사용요청
			cm_logSystem _logS = null;

			// Picks the local player's log system by event: Game_Data for running, the character
			// manager for pole jump and swimming, and the starter object's player manager, indexed
			// by myLineNumber, for archery, trap and kayak.
			switch(BaseGame.gameIndex)
			{
			case (int)CM_GAMEINDEX.RUN100:
			case (int)CM_GAMEINDEX.RUN110:
			case (int)CM_GAMEINDEX.RUNTRI:
				_logS = Game_Data.player_data[BaseGame.myLineNumber].cm_Log;
				break;
			case (int)CM_GAMEINDEX.POLEJUMP:
			case (int)CM_GAMEINDEX.FREESTYLE:
			case (int)CM_GAMEINDEX.BUTTERFLY:
				_logS = CharManager.GetInstance().PlayerUserAsset.CharControl.CharLogSystem;
				break;
			case (int)CM_GAMEINDEX.ARCHERY:
				GameObject arcObj  = GameObject.Find ("ArcStarter");
				_logS = arcObj.GetComponent<ArcMain>().getManager()._playerManager._logSystem[BaseGame.myLineNumber];
				break;
			case (int)CM_GAMEINDEX.DOUBLETRAP:
				GameObject dtrObj  = GameObject.Find ("DtrapStarter");
				_logS = dtrObj.GetComponent<DtrapMain>().getManager()._playerManager._logSystem[BaseGame.myLineNumber];
				break;
			case (int)CM_GAMEINDEX.KAYAK:
				GameObject kayObj  = GameObject.Find ("KayakStarter");
				_logS = kayObj.GetComponent<KayakMain> ().getManager()._playerManager._logSystem[BaseGame.myLineNumber];
				break;
			}

			if(m_stepindex == RESULT_STEP.PP_LOGSAVE)
			{
				if(Data_NetWork.instance.ppmgmt != null)
				{

					// The key joins game name, pp_id and slot name with underscores.
					string chrValue_Key = Util_Network.Get_GameName(BaseGame.gameIndex) + "_"
										+ Data_NetWork.instance.pp_id + "_"
										+ GameSaveLoad.instance.Get_Data().slotname[BaseGame.slotIndex];
														  
					Data_NetWork.instance.ppmgmt.saveValueToStorage(_logS.BufChrString, chrValue_Key);
				}
			} else {
				if(Data_NetWork.instance.netmgmt != null) {
					// NET_STORAGE sends the same buffered string to the network manager instead of
					// local storage.
					Data_NetWork.instance.netmgmt.Request_Storage_Save(_logS.BufChrString);
				}
			}
			break;
		case RESULT_STEP.NET_ERRORPOPUP:
			// Closes whichever popup is current before replacing it with the retry popup.
			PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);

			PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_600;

			PopupMgmt.setListData(PopupMgmt._slectpopup);
			
			PopupMgmt._text = LanguageManager.GetText(4, "4060");
			PopupMgmt.AddButtonInputDelegate("no", this, "PopupNetReTryNo");
			PopupMgmt.AddButtonInputDelegate("ok", this, "PopupNetReTryOk");

			PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);

			ObjectTools.init_blockInput();
			break;
		case RESULT_STEP.SETDATA:
			set_Result_Data();
			start_moveAni();
			break;
		case RESULT_STEP.RETRY_STAMINA:

			// Charges the stamina price held in PopupMgmt.popup_pay, then leaves for the replay.
			Util.Use_Stamina(PopupMgmt.popup_pay, true);

			go_Retrywait();

			break;

		}		
	}

	/// <summary>
	/// Chooses whether the upload runs. In game mode 1 a top-three rank (below 3) or holding
	/// isGameReward[2] starts NET_ADDLOG; in other modes only isGameReward[2] does. Everyone else
	/// goes straight to SETDATA, e.g. mode 1 with rank 4 and no reward.
	/// </summary>
	public void setListData()
	{
		if(BaseGame.gameMode == 1) {
			if(BaseGame.baseValues[BaseGame.myLineNumber].rank < 3
			|| BaseGame.isGameReward[2] == BaseGame.myLineNumber) {
				Set_step(RESULT_STEP.NET_ADDLOG);
			} else {
				Set_step(RESULT_STEP.SETDATA);
			}
		} else {
			if(BaseGame.isGameReward[2] == BaseGame.myLineNumber) {
				Set_step(RESULT_STEP.NET_ADDLOG);
			} else {
				Set_step(RESULT_STEP.SETDATA);
			}
		}
	}

	/// <summary>
	/// Fills the rows, badges and buttons from BaseGame. Row i shows the player at position i:
	/// ranking[i] gives that player's line number for humanObj lookups, while record[i] is read by
	/// position.
	/// </summary>
	public void set_Result_Data()
	{
		GameObject go_Root = this.gameObject;
		if(go_Root == null) return;
		Util.Check_RewardValue();

		Display_Util.Set_TitleToggle(go_Root, "00_title01", "00_title02");

		GameObject go_Bar;
		GameObject go_Child = ObjectTools.findChild(go_Root, "00_star_text");
		SpriteText tmpText = (SpriteText)go_Child.GetComponent("SpriteText");
		tmpText.Text = BaseGame.rewardStar+"";

		// Rows missing from the prefab are skipped, so playerMaxCout may exceed the rows present.
		for(int i=0; i<BaseGame.playerMaxCout; i++)
		{
			go_Bar = ObjectTools.findChild(go_Root, "0"+(i+1)+"_bar");
			if(go_Bar == null) continue;

			UIStateToggleBtn tmpToggle_bar = (UIStateToggleBtn)go_Bar.GetComponent("UIStateToggleBtn");

			// Bar states: 3 for the player's own row in the top three, 1 for it below, 2 for
			// others in the top three, 0 otherwise.
			if(BaseGame.ranking[i] == BaseGame.myLineNumber) {
				if(i > 2) {
					tmpToggle_bar.SetState(1);
				} else {
					tmpToggle_bar.SetState(3);
				}
			} else {
				if(i > 2) {
					tmpToggle_bar.SetState(0);
				} else {
					tmpToggle_bar.SetState(2);
				}
			}

			go_Child = ObjectTools.findChild(go_Bar, "02_nation");
			tmpText = (SpriteText)go_Child.GetComponent("SpriteText");
			tmpText.Text = Util.Get_NationName(BaseGame.humanObj[BaseGame.ranking[i]]._playerAttrs._nationality);

			go_Child = ObjectTools.findChild(go_Bar, "03_flags");
			tmpToggle_bar = (UIStateToggleBtn)go_Child.GetComponent("UIStateToggleBtn");
			tmpToggle_bar.SetState((int)BaseGame.humanObj[BaseGame.ranking[i]]._playerAttrs._nationality);


			go_Child = ObjectTools.findChild(go_Bar, "04_PlayerName");
			tmpText = (SpriteText)go_Child.GetComponent("SpriteText");
			string tmpName = BaseGame.humanObj[BaseGame.ranking[i]]._playerAttrs._playerName;
			// With a zero record the name may be shortened: _length ends as the index of the first
			// '\0', or the last index if there is none. At 10 or more the name becomes its first
			// six characters plus a dot, so a 12-character name (last index 11) is cut while a
			// 10-character name (index 9) stays whole.
			if(BaseGame.record[i] == 0) {
				int _length = 0;
				char[] c_array = tmpName.ToCharArray();
				for(int _index = 0; _index < c_array.Length; _index++){
					_length = _index;
					if(c_array[_index] == '\0') {
						break;
					}
				}
				if(_length >= 10) {
					tmpName = tmpName.Substring(0, 6);
					tmpName +=".";
				}
			}
			tmpText.Text = tmpName;

			go_Child = ObjectTools.findChild(go_Bar, "06_record");
			tmpText = (SpriteText)go_Child.GetComponent("SpriteText");
			tmpText.Text = Util.Convert_RecordText(BaseGame.gameIndex, BaseGame.record[i], true);

			UIStateToggleBtn tmpToggle_OrReward = (UIStateToggleBtn)ObjectTools.findChild(go_Bar, "07_OrReward").GetComponent("UIStateToggleBtn");
			UIStateToggleBtn tmpToggle_TrReward = (UIStateToggleBtn)ObjectTools.findChild(go_Bar, "07_TrReward").GetComponent("UIStateToggleBtn");

			// Both badges start hidden; each branch shows only what it needs.
			tmpToggle_OrReward.Hide(true);
			tmpToggle_TrReward.Hide(true);
			// Checks run in order, so a player holding several rewards shows the first of wr, or,
			// pb1; a top-three finisher with none gets medal, anyone else no badge.
			if(BaseGame.gameMode == 1) {
				tmpToggle_OrReward.Hide(false);
				if(BaseGame.isGameReward[0] == BaseGame.ranking[i]) {
					tmpToggle_OrReward.SetToggleState("wr");
				} else if(BaseGame.isGameReward[1] == BaseGame.ranking[i]) {
					tmpToggle_OrReward.SetToggleState("or");
				} else if(BaseGame.isGameReward[2] == BaseGame.ranking[i]) {
					tmpToggle_OrReward.SetToggleState("pb1");
				} else if(i < 3) {
					tmpToggle_OrReward.SetToggleState("medal");
				} else {
					tmpToggle_OrReward.Hide(true);
				}
			} else {
				// Other modes hide the medal button on the top three rows and show pb1 only on the
				// player's own row when the player holds isGameReward[2].
				if(i < 3) {
					UIButton tmpbutton = (UIButton)ObjectTools.findChild(go_Bar, "05_medal").GetComponent("UIButton");
					if(tmpbutton != null) tmpbutton.Hide(true);
				}
				if(BaseGame.ranking[i] == BaseGame.myLineNumber
				&&BaseGame.isGameReward[2] == BaseGame.myLineNumber) {
					tmpToggle_TrReward.Hide(false);
					tmpToggle_TrReward.SetToggleState("pb1");
				}
			}

		}

		UIButton btn_Replay, btn_Next;
		UIButton btn_Menu = ObjectTools.findChild(go_Root, "11_btn_menu").GetComponent<UIButton>();
		btn_Next = ObjectTools.findChild(go_Root, "11_btn_next").GetComponent<UIButton>();
		btn_Replay = ObjectTools.findChild(go_Root, "11_btn_replay").GetComponent<UIButton>();

		// Mode 1 shows next for a top-three rank and menu plus replay otherwise; other modes show
		// only next.
		btn_Next.Hide(true);
		btn_Menu.Hide(true);
		btn_Replay.Hide(true);

		if(BaseGame.gameMode == 1) {
			if(BaseGame.baseValues[BaseGame.myLineNumber].rank < 3) {
				btn_Next.Hide(false);
			} else {
				btn_Menu.Hide(false);
				btn_Replay.Hide(false);
			}
		} else {
			btn_Next.Hide(false);
		}
	}

	/// <summary>
	/// Plays the result music, starts the top-point panel's animation in game mode 1 and brings the
	/// list panel forward; stop_moveAni only sends the list panel back.
	/// </summary>
	public void start_moveAni()
	{
		//BGM - result
		BaseGame.sound.Play_Music(CM_SOUND.BG_POPUP_RESULT, false);

		if(BaseGame.gameMode == 1) {
			ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "start_moveAni");
		}
		ObjectTools.panelBringInForward("UI_PlayerList_Result_Prefab");
	}
	public void stop_moveAni()
	{
		ObjectTools.panelDismissBack("UI_PlayerList_Result_Prefab");
	}

}
