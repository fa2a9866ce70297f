/*
 * Drives the weekly ranking menu: a national leaderboard and, after a nation row is tapped, that
 * nation's character leaderboard. Set_RankingStep is the one step switch. A GET step sends a
 * request through the shared Data_NetWork net manager, and Update polls that manager every frame,
 * moving GET_NATIONAL_DATA or GET_CHR_DATA two values forward to its INIT step. An INIT step calls
 * Set_Data_Init, which rebuilds the scroll list from the lists stored on Data_NetWork. Row taps
 * feed the chosen index back into GET_CHR_DATA, and start_moveAni and stop_moveAni slide the panel
 * named in m_panelname in and out.
 */
using UnityEngine;
using System;
using Data_NetWork_Struct;

public class menu_ranking : MonoBehaviour
{
	/// <summary>
	/// Current step; Update only acts while it is GET_NATIONAL_DATA or GET_CHR_DATA.
	/// </summary>
	private GAMERANKING_STEP m_rankingIndex;
	private GameSaveLoad m_saveload;
	/// <summary>
	/// Name of the panel that is currently slid in. It is empty until the first Set_Data_Init,
	/// which is why that method only dismisses a panel when this is non-empty.
	/// </summary>
	private string m_panelname = string.Empty;

	public UIScrollList national_list;
	public UIScrollList chr_list;

	public GameObject ranking_chr_my;
	public GameObject ranking_chr_other;
	public GameObject ranking_national_my;
	public GameObject ranking_national_other;

	/// <summary>
	/// Children of the national panel, looked up on the first national build and reused afterwards.
	/// </summary>
	GameObject national_ranking_nodata;
	GameObject national_ranking_middlebar;
	GameObject national_ranking_bottombar;
	GameObject chr_ranking_bottombar;

	/// <summary>
	/// Player's 1-based character rank, or -1 when the server sent no entry for the player.
	/// </summary>
	int m_mychrrank;
	/// <summary>
	/// Index of the player's nation in the rank-sorted national list, or -1 when it is not listed.
	/// </summary>
	int m_mynationalindex;
	/// <summary>
	/// Index into nationalRankingList of the tapped nation, used by the GET_CHR_DATA request.
	/// </summary>
	int m_slectlistitem;

	/// <summary>
	/// The numeric order matters: Update adds 2 to a GET step to reach its INIT step, so
	/// GET_NATIONAL_DATA (1) becomes NATIONAL_DATA_INIT (3) and GET_CHR_DATA (2) becomes
	/// CHR_DATA_INIT (4).
	/// </summary>
	enum GAMERANKING_STEP{
		NULL = 0,
		GET_NATIONAL_DATA,
		GET_CHR_DATA,
		NATIONAL_DATA_INIT,
		CHR_DATA_INIT,
	}

	// Use this for initialization
	void Start ()
	{
		// Starts idle; nothing is requested until the parameterless Set_RankingStep starts the
		// flow at GET_NATIONAL_DATA.
		Set_RankingStep(GAMERANKING_STEP.NULL);
	
		// Fills the shared sound and network managers from scene objects only when they have not
		// been set yet.
		if(BaseGame.sound == null)
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		if(Data_NetWork.instance.netmgmt == null)
			Data_NetWork.instance.netmgmt = GameObject.Find("Network_Mgmt").GetComponent<Network_Mgmt>();
	}

	/// <summary>
	/// Rebuilds one leaderboard from the data already stored on Data_NetWork and slides its panel
	/// in. NATIONAL_DATA_INIT selects the national board; any other value selects the character
	/// board.
	/// </summary>
	void Set_Data_Init (GAMERANKING_STEP _rankingIndex) {
		if(m_panelname != string.Empty)
			stop_moveAni();

		int _datacount = 0;
		int _showlistcount = 0;
		GameObject _selectobj = null;

		GameObject _panel = null;
		GameObject _frontbar = null;
 		UISlider _scrollbar = null;

		SpriteText _text = null;
		GameObject _newrow = null;
		GameObject _row = null;
		UIButton _button = null;
		UIStateToggleBtn _toggle = null;

		if(_rankingIndex == GAMERANKING_STEP.NATIONAL_DATA_INIT){
			national_list.ClearList(true);
			m_panelname = "00_national_rank";
			_panel = GameObject.Find(m_panelname);

			if(national_ranking_middlebar == null){
				national_ranking_nodata = ObjectTools.findChild(_panel, "03_nodata");
				national_ranking_middlebar = ObjectTools.findChild(_panel, "01_middlebar");
				national_ranking_bottombar = ObjectTools.findChild(_panel, "02_buttonbar");
			}

			_scrollbar = (UISlider)GameObject.Find("02_nationalscrollbar").GetComponent("UISlider");

			_datacount = Data_NetWork.instance.nationalRankingList.Count;
			// Number of rows visible at once; it is passed with the data count to init_scrollBar
			// to size the scrollbar.
			_showlistcount = 5;
		}
		else{
			chr_list.ClearList(true);
			m_panelname = "01_chracter_rank";
			_panel = GameObject.Find(m_panelname);

			// Computed before the rows are built so the player's own row can be swapped in below.
			m_mychrrank = Check_myChrRank();

			if(chr_ranking_bottombar == null){
				chr_ranking_bottombar = ObjectTools.findChild(_panel, "02_buttonbar");
			}			
			_scrollbar = (UISlider)GameObject.Find("02_chrscrollbar").GetComponent("UISlider");
			_datacount = Data_NetWork.instance.chrRakingList.ranks.Count;
			_showlistcount = 5;
		}

		if(_rankingIndex == GAMERANKING_STEP.NATIONAL_DATA_INIT){
			if(Data_NetWork.instance.nationalRankingList.Count > 0){
				national_ranking_nodata.SetActiveRecursively(false);
				national_ranking_middlebar.SetActiveRecursively(true);
				national_ranking_bottombar.SetActiveRecursively(true);

				// Sorting by rank before reading element 0 makes the week id come from the top
				// entry; the player's own row is looked up after the sort.
				Data_NetWork.instance.nationalRankingList.Sort((WeeklyLbNew p1, WeeklyLbNew p2) => p1.rank.CompareTo(p2.rank));
				m_mynationalindex = Check_myNationalRank();
				// Appending an empty string turns the id into text for slicing, and the text must
				// have at least eight characters. For an id of 12345678 the week label reads
				// 1234.56 and the toggle state is set to 78.
				string _weeklyid = Data_NetWork.instance.nationalRankingList[0].weekly_lb_id + string.Empty;

				_frontbar = ObjectTools.findChild(_panel, "00_topbar");
				_text = (SpriteText)ObjectTools.findChild(_frontbar, "01_week_text").GetComponent("SpriteText"); 
				_text.Text = string.Format("{0}.{1}", _weeklyid.Substring(0, 4), _weeklyid.Substring(4, 2));
				_toggle = (UIStateToggleBtn)ObjectTools.findChild(_frontbar, "02_week_toggle").GetComponent("UIStateToggleBtn");
				_toggle.SetToggleState(_weeklyid.Substring(6, 2));

				for (int i = 0; i < Data_NetWork.instance.nationalRankingList.Count; i++)
				{
					_row = ranking_national_other;
					// The player's own nation gets the highlighted row prefab; every other row
					// uses the plain one.
					if(m_mynationalindex == i){
						_row = ranking_national_my;
					}
					_newrow = (GameObject)Instantiate(_row);
					
					_text = ObjectTools.findChild(_newrow, "01_num_text").GetComponent<SpriteText>();
					// The label holds i + 1, which SelectButtonDelegate later reads back to
					// recover the list index.
					_text.text = (i + 1) + string.Empty;
					// Numbers of five or more digits (10000 and up) are shrunk to 40 percent scale
					// so they fit the cell.
					if(_text.Text.Length > 4)
						_text.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
	
					_button = ObjectTools.findChild(_newrow, "ranking_item_button").GetComponent<UIButton>();
					_button.AddInputDelegate(SelectButtonDelegate);
					Set_NationalRank(_newrow, Data_NetWork.instance.nationalRankingList[i]);
					
					national_list.AddItem(_newrow);
				}

				_frontbar = national_ranking_bottombar;
				_text = (SpriteText)ObjectTools.findChild(_frontbar, "01_num_text").GetComponent("SpriteText"); 
				// When the player's nation is not listed, the bottom bar shows a dash, the nation
				// name and default medal counts. It gets no tap handler, so it cannot open a
				// character list.
				if(m_mynationalindex == -1){
					WeeklyLbNew _rankData = new WeeklyLbNew();
					BaseChar _mychrdata = Util.Get_MyChrData(BaseGame.slotIndex);
					_rankData.local_cd = Util.Get_NationName(_mychrdata._nationality);
					_text.Text = "-";
					Set_NationalRank(_frontbar, _rankData);
				}
				else{
					// The bottom bar shows the entry's server rank field rather than its row
					// position.
					_text.Text = Data_NetWork.instance.nationalRankingList[m_mynationalindex].rank + string.Empty;
					Set_NationalRank(_frontbar, Data_NetWork.instance.nationalRankingList[m_mynationalindex]);
					
					_button = _frontbar.GetComponent<UIButton>();
					_button.AddInputDelegate(SelectButtonDelegate);
				}
			}
			else{
				// When the list is empty, only the no-data message is shown.
				national_ranking_nodata.SetActiveRecursively(true);
				national_ranking_middlebar.SetActiveRecursively(false);
				national_ranking_bottombar.SetActiveRecursively(false);				
				_frontbar = national_ranking_nodata;
				_text = (SpriteText)ObjectTools.findChild(_frontbar, "00_message_text").GetComponent("SpriteText"); 
				Util_Language.instance.Set_spriteText(_text, CM_TEXT.POPUP, "4046");
			}
		}
		else{
			_frontbar = ObjectTools.findChild(_panel, "00_topbar");
			_button = (UIButton)ObjectTools.findChild(_frontbar, "00_back_img").GetComponent("UIButton"); 
			// The back arrow calls Set_BackNationList by name through the button's invoke fields.
			_button.scriptWithMethodToInvoke = this;
			_button.methodToInvoke = "Set_BackNationList";
			_toggle = (UIStateToggleBtn)ObjectTools.findChild(_frontbar, "01_flags").GetComponent("UIStateToggleBtn");
			// The header flag and nation name come from the first entry's local_cd, which is read
			// before the sort below.
			_toggle.SetToggleState(Data_NetWork.instance.chrRakingList.ranks[0].local_cd);
			_text = (SpriteText)ObjectTools.findChild(_frontbar, "02_national_text").GetComponent("SpriteText"); 
			_text.Text = Data_NetWork.instance.chrRakingList.ranks[0].local_cd;

			_frontbar = chr_ranking_bottombar;

			Data_NetWork.instance.chrRakingList.ranks.Sort((WeeklyLbNew p1, WeeklyLbNew p2) => p1.rank.CompareTo(p2.rank));
			// rank holds the player's own entry. When it is present, the bottom bar is shown and
			// the list sits at y -0.5 with a viewable height of 10. When it is absent, the bar is
			// hidden, the list moves to y -1.6 with a height of 12, and six visible rows are
			// counted instead of five.
			if(Data_NetWork.instance.chrRakingList.rank != null){
				chr_ranking_bottombar.SetActiveRecursively(true);
				chr_list.gameObject.transform.localPosition = new Vector3(0f, -0.5f, 0f);
				chr_list.viewableArea.y = 10f;

				_text = (SpriteText)ObjectTools.findChild(_frontbar, "01_num_text").GetComponent("SpriteText");
				_text.Text = Data_NetWork.instance.chrRakingList.rank.rank + string.Empty;
				Set_ChrRank(_frontbar, Data_NetWork.instance.chrRakingList.rank);
			}
			else{
				chr_ranking_bottombar.SetActiveRecursively(false);
				chr_list.gameObject.transform.localPosition = new Vector3(0f, -1.6f, 0f);
				chr_list.viewableArea.y = 12f;
				_showlistcount = 6;
			}
			// The list's collider is resized to the new viewable area so touch input matches the
			// visible list.
			BoxCollider _boxcollider = (BoxCollider)chr_list.gameObject.GetComponent("BoxCollider");
			_boxcollider.size = new Vector3(chr_list.viewableArea.x, chr_list.viewableArea.y, 0.001f);

			for (int i = 0; i < Data_NetWork.instance.chrRakingList.ranks.Count; i++)
			{
				_row = ranking_chr_other;
				// m_mychrrank is 1-based, so rank 3 highlights row i = 2. With -1 the test
				// compares against -2 and never matches.
				if(m_mychrrank - 1 == i){
					_row = ranking_chr_my;
				}
				_newrow = (GameObject)Instantiate(_row);
				_text = ObjectTools.findChild(_newrow, "01_num_text").GetComponent<SpriteText>();
				_text.text = (i + 1) + string.Empty;
				Set_ChrRank(_newrow, Data_NetWork.instance.chrRakingList.ranks[i]);

				chr_list.AddItem(_newrow);
			}

			chr_list.UpdateCamera();
		}

		// Both branches end here: the scrollbar is set from the visible and total row counts, then
		// the chosen panel is slid in.
		ObjectTools.init_scrollBar(_scrollbar, _showlistcount, _datacount);
		start_moveAni();
	}

	/// <summary>
	/// Slides the character panel out and the national panel back in without rebuilding it, so the
	/// national rows from the last build stay in place.
	/// </summary>
	void Set_BackNationList(){
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		stop_moveAni();
		m_panelname = "00_national_rank";
		m_rankingIndex = GAMERANKING_STEP.NATIONAL_DATA_INIT;
		start_moveAni();
	}

    /// <summary>
    /// Only taps react. The tapped object's 01_num_text label is converted back to an index: a row
    /// labelled 3 gives 2, and GET_CHR_DATA then requests the nation at nationalRankingList[2].
    /// Convert.ToInt32 throws on a label that is not a number.
    /// </summary>
    private void SelectButtonDelegate(ref POINTER_INFO ptr )
    {
        if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
        {	
			BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
			SpriteText _text  = null;
			_text = ObjectTools.findChild(ptr.targetObj.gameObject, "01_num_text").GetComponent<SpriteText>();
			m_slectlistitem = Convert.ToInt32(_text.text) - 1;
			Set_RankingStep(GAMERANKING_STEP.GET_CHR_DATA);
		}
    }

	/// <summary>
	/// Fills a national row: the flag toggle state and the nation text both come from local_cd,
	/// followed by the shared medal columns.
	/// </summary>
	void Set_NationalRank(GameObject _row, WeeklyLbNew _data){
		SpriteText _text = null;

		UIStateToggleBtn _toggle = (UIStateToggleBtn)ObjectTools.findChild(_row, "02_flags").GetComponent("UIStateToggleBtn");
		_toggle.SetToggleState(_data.local_cd);

		_text = (SpriteText)ObjectTools.findChild(_row, "04_national_text").GetComponent("SpriteText"); 
		_text.Text = _data.local_cd;

		Set_MedalRank(_row, _data);
	}

	/// <summary>
	/// Fills a character row with the character name and the shared medal columns.
	/// </summary>
	void Set_ChrRank(GameObject _row, WeeklyLbNew _data){
		SpriteText _text = null;

		_text = (SpriteText)ObjectTools.findChild(_row, "04_chr_text").GetComponent("SpriteText"); 
		_text.Text = _data.character_name;

		Set_MedalRank(_row, _data);
	}

	/// <summary>
	/// Writes the gold, silver, bronze and total counts. Any value over 999999, that is seven
	/// digits or more, is shrunk to 40 percent scale.
	/// </summary>
	void Set_MedalRank(GameObject _row, WeeklyLbNew _data){
		SpriteText _text = null;

		_text = (SpriteText)ObjectTools.findChild(_row, "05_gold_text").GetComponent("SpriteText"); 
		_text.Text = _data.first_cnt + string.Empty;
		if(_data.first_cnt > 999999)
			_text.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
	
		_text = (SpriteText)ObjectTools.findChild(_row, "06_silver_text").GetComponent("SpriteText"); 
		_text.Text = _data.second_cnt + string.Empty;
		if(_data.second_cnt > 999999)
			_text.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
		
		_text = (SpriteText)ObjectTools.findChild(_row, "07_bronze_text").GetComponent("SpriteText"); 
		_text.Text = _data.third_cnt + string.Empty;
		if(_data.third_cnt > 999999)
			_text.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
		
		_text = (SpriteText)ObjectTools.findChild(_row, "08_total_text").GetComponent("SpriteText"); 
		_text.Text = _data.total_cnt + string.Empty;
		if(_data.total_cnt > 999999)
			_text.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
	}

	/// <summary>
	/// Searches the sorted national list in order for the first entry whose local_cd equals the
	/// nation name of the character in the current save slot. Returns its index, or -1 when there
	/// is no match.
	/// </summary>
	int Check_myNationalRank(){
		BaseChar _mychrdata = Util.Get_MyChrData(BaseGame.slotIndex);

		if(Data_NetWork.instance.nationalRankingList.Count > 0){
			for (int i = 0; i < Data_NetWork.instance.nationalRankingList.Count; i++)
			{
				if(Data_NetWork.instance.nationalRankingList[i].local_cd == Util.Get_NationName(_mychrdata._nationality)){
					return i;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns the player's character rank as an int, or -1 when no entry for the player came back.
	/// </summary>
	int Check_myChrRank(){
		if(Data_NetWork.instance.chrRakingList.rank == null)
			return -1;

		return (int)Data_NetWork.instance.chrRakingList.rank.rank;
	}

	// Update is called once per frame
	void Update ()
	{
		// Only the two GET steps poll the network; every other step leaves Update idle.
		switch ( m_rankingIndex )
		{
		case GAMERANKING_STEP.GET_NATIONAL_DATA:
		case GAMERANKING_STEP.GET_CHR_DATA:
			// After automatic login completes, re-entering the same step sends the request that
			// Set_RankingStep skipped.
			if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_SUCCESS){
				Set_RankingStep(m_rankingIndex);
			}else if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_FAIL){
				Show_NetDelayPOPUP();
			} else if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.WEEK_NATION_GET
				|| Data_NetWork.instance.netmgmt.netstate == NET_STATE.WEEK_CHRNATION_GET){
				// When either ranking request succeeds, the step moves to the INIT step two enum
				// values later.
				if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS){
					Set_RankingStep(m_rankingIndex + 2);
				}
				else if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL){
					// On a failed request, a positive retrycount shows the error popup. At zero,
					// the same step is re-entered, which resets the process state and sends the
					// request again.
					if(Data_NetWork.instance.netmgmt.retrycount > 0){
						Show_NetDelayPOPUP();
					}else{
						Set_RankingStep(m_rankingIndex);
					}
				}
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Entry point that starts the flow at the national fetch.
	/// </summary>
	void Set_RankingStep(){
		Set_RankingStep(GAMERANKING_STEP.GET_NATIONAL_DATA);
	}

	void Set_RankingStep(GAMERANKING_STEP _index){
		m_rankingIndex = _index;
		// Clears the net process before every step so that Update does not read a result left over
		// from the previous request.
		Data_NetWork.instance.netmgmt.set_netprocess(NET_PROCESS.NULL);

		switch(m_rankingIndex){
		case GAMERANKING_STEP.GET_NATIONAL_DATA:
			// When Check_AutoLogin returns false, no request is sent here; Update re-enters this
			// step once the net state reaches AUTO_SUCCESS.
			if(Data_NetWork.instance.netmgmt.Check_AutoLogin()){
				Data_NetWork.instance.netmgmt.Request_Week_Nation_GET();
			}
			break;
		case GAMERANKING_STEP.GET_CHR_DATA:
			if(Data_NetWork.instance.netmgmt.Check_AutoLogin()){
				Data_NetWork.instance.netmgmt.Request_Week_ChrNation_GET(Data_NetWork.instance.nationalRankingList[m_slectlistitem].local_cd);
			}
			break;
		case GAMERANKING_STEP.NATIONAL_DATA_INIT:
		case GAMERANKING_STEP.CHR_DATA_INIT:
			Set_Data_Init(m_rankingIndex);
			break;
		}
	}

	/// <summary>
	/// Shows the network error popup with this component as its target, then passes NULL state and
	/// process to the net and pp managers. While netstate is NULL, none of Update's branches fire.
	/// </summary>
	void Show_NetDelayPOPUP () {
		Popup_Util.View_NetWorkErrorPopup(this);

		Data_NetWork.instance.netmgmt.set_netprocess(NET_STATE.NULL, NET_PROCESS.NULL);
		Data_NetWork.instance.ppmgmt.Set_StateProcess(PPCommand.PPC_EMPTY, PP_PROCESS.NULL);
	}

	/// <summary>
	/// Closes the selected popup, sets the step to NULL so Update stops polling, and calls GoHome
	/// on the menu_cmd object.
	/// </summary>
	void Popup_NetDelayDelegate () {
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
		Set_RankingStep(GAMERANKING_STEP.NULL);
		ObjectTools.Use_GameObj_Method("menu_cmd", "GoHome");
	}

	/// <summary>
	/// Menu buttons are re-enabled whenever the national panel is the target, even when the ranking
	/// menu is not active. The panel itself is brought forward only while the ranking menu is
	/// current.
	/// </summary>
	public void start_moveAni() {
		if(m_panelname == "00_national_rank"){
			ObjectTools.Use_GameObj_Method("menu_cmd", "RunMenuBtnEnable");
		}
		if(BaseMenu.menuIndex != CM_MENU.RANKING)
			return;

		ObjectTools.panelBringInForward(m_panelname);
	}

	/// <summary>
	/// Dismisses whichever panel m_panelname names.
	/// </summary>
	public void stop_moveAni() {
		ObjectTools.panelDismissBack(m_panelname);
	}
}
