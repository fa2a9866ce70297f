using UnityEngine;

/// <summary>
/// The ability view after a match (on "UI_Player_ability_Prefab"): the player's name and stats,
/// as the menu's ability panel shows them, with the result screen's ways on, menu and replay.
/// </summary>
public class cm_player_ability : MonoBehaviour {

	/// <summary>
	/// The two buttons go to the result screen's own set_Menu and set_Retrywait, so stamina, the
	/// retry popup and the scene queue of events 3-5 stay theirs.
	/// </summary>
	void Start () {
		cm_playerlist_result result = GameObject.Find("UI_PlayerList_Result_Prefab").GetComponent<cm_playerlist_result>();

		string[] s_name = {"11_btn_menu", "11_btn_replay"};
		string[] s_func = {"set_Menu", "set_Retrywait"};

		for(int i=0; i< s_name.Length; i++)
		{
			UIButton tmpBtn = ObjectTools.findChild(gameObject, s_name[i]).GetComponent<UIButton>();
			tmpBtn.scriptWithMethodToInvoke = result;
			tmpBtn.methodToInvoke = s_func[i];
		}
	}

	public void initAbilityData()
	{
		menu_main.Set_AbilityText(gameObject, BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs);
		ObjectTools.panelBringInForward("UI_Player_ability_Prefab");
	}
}
