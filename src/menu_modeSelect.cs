using UnityEngine;

/// <summary>
/// The mode select's script, on "menu_modeSelect_panel", which the main menu's play control opens
/// (Set_Data_Init). It has a button for each event that has a main ("FreestyleModeBtn",
/// "ButterflyModeBtn", "CanoeModeBtn", "DoubleModeBtn", "ArcheryModeBtn") and the mode toggle
/// "ModeToggleBtn", whose state is BaseGame.gameMode (eGameMode: training or the olympic mode). A
/// pick with no stamina left in the selected slot opens the menu's stamina popup and starts nothing.
/// Otherwise the game's stamina is spent and the match is lined up: the slot's character on line
/// 0 (BaseGame.myLineNumber), the event's competitors from the game server on the others; then the
/// event's scene loads.
/// </summary>
public class menu_modeSelect : MonoBehaviour
{
	/// <summary>
	/// The scene that the match lined up goes to, while the competitors are asked for; else null.
	/// </summary>
	private string m_scene;

	public void Set_Data_Init()
	{
		string[] ObjectNames = new string[] {"FreestyleModeBtn", "ButterflyModeBtn", "CanoeModeBtn", "DoubleModeBtn", "ArcheryModeBtn"};
		string[] MethodNames = new string[] {"set_btn_freestyle", "set_btn_butterfly", "set_btn_kayak", "set_btn_doubletrap", "set_btn_archery"};
		for (int i = 0; i < ObjectNames.Length; i++) {
			ModeSelectBtn btn				= ObjectTools.findChild(gameObject, ObjectNames[i]).GetComponent<ModeSelectBtn>();
			btn.scriptWithMethodToInvoke	= this;
			btn.methodToInvoke			= MethodNames[i];
		}
		ModeToggle().SetToggleState(BaseGame.gameMode);
	}

	private UIStateToggleBtn ModeToggle()
	{
		return ObjectTools.findChild(gameObject, "ModeToggleBtn").GetComponent<UIStateToggleBtn>();
	}

	public void set_btn_freestyle()		{ Start_Game(CM_GAMEINDEX.FREESTYLE, "Swimming"); }
	public void set_btn_butterfly()		{ Start_Game(CM_GAMEINDEX.BUTTERFLY, "Swimming"); }
	public void set_btn_kayak()			{ Start_Game(CM_GAMEINDEX.KAYAK, "Kayak"); }
	public void set_btn_doubletrap()	{ Start_Game(CM_GAMEINDEX.DOUBLETRAP, "DoubleTrap"); }
	public void set_btn_archery()		{ Start_Game(CM_GAMEINDEX.ARCHERY, "Archery"); }

	private void Start_Game(CM_GAMEINDEX game, string scene)
	{
		if (m_scene != null)
			return;
		if (Util.Get_Stamina(BaseGame.slotIndex) <= 0) {
			GameObject.Find("menu_cmd").GetComponent<cm_menucmd>().Active_StaminaPanel();
			return;
		}
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);

		BaseGame.clearGameData();
		Util.Use_Stamina(1, true);
		BaseGame.gameIndex = (int)game;
		BaseGame.gameMode = ModeToggle().StateNum;
		m_scene = scene;
		Data_NetWork.instance.competitorList = null;
		Request_Competitors();
	}

	/// <summary>
	/// Asks the server for the game's competitors (the game id as the result screen logs it); when
	/// the member is not signed in, the auto login runs first and Update asks again.
	/// </summary>
	private void Request_Competitors()
	{
		if (Data_NetWork.instance.netmgmt.Check_AutoLogin())
			Data_NetWork.instance.netmgmt.Request_Competitors_Get((long)BaseGame.gameMode + (GameSaveLoad.instance.Get_Data().gameslot[BaseGame.gameIndex] - 1));
	}

	/// <summary>
	/// Waits for the competitors; a failed login or request starts the match with the player alone.
	/// </summary>
	void Update()
	{
		if (m_scene == null)
			return;
		Network_Mgmt netmgmt = Data_NetWork.instance.netmgmt;
		if (netmgmt.netstate == NET_STATE.AUTO_SUCCESS) {
			Request_Competitors();
		} else if (netmgmt.netstate == NET_STATE.AUTO_FAIL || netmgmt.net_process != NET_PROCESS.NULL) {
			Set_LineUp();
			string scene = m_scene;
			m_scene = null;
			Util.Set_LoadLevel(scene);
		}
	}

	/// <summary>
	/// The match's lines: the selected slot's character, then each competitor (Data_NetWork.ChrData)
	/// with his record, which takes its place among the results when the match ends.
	/// </summary>
	private void Set_LineUp()
	{
		int competitors = Data_NetWork.instance.competitorList == null ? 0 : Mathf.Min(Data_NetWork.instance.competitorList.Count, Data_NetWork.instance.ChrData.Length);
		BaseGame.playerMaxCout = 1 + competitors;
		BaseGame.myLineNumber = 0;
		BaseGame.humanObj = new playerObject[BaseGame.playerMaxCout];
		BaseGame.baseValues = new BaseValues[BaseGame.playerMaxCout];
		for (int i = 0; i < BaseGame.playerMaxCout; ++i) {
			BaseGame.humanObj[i] = new playerObject();
			BaseGame.baseValues[i] = new BaseValues();
		}
		BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs = Util.Get_MyChrData(BaseGame.slotIndex);
		for (int i = 0; i < competitors; ++i) {
			BaseGame.humanObj[i + 1]._playerAttrs.chr_readfile(i);
			BaseGame.baseValues[i + 1].record = (int)Data_NetWork.instance.competitorList[i].record;
		}
	}
}
