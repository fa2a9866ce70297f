using UnityEngine;
using System.Collections;

/// <summary>
/// The olympic mode's top bar over the result screen (on "UI_Toppoint_Prefab"). At the end of an
/// olympic match it leads on from the awards to the ability view.
/// </summary>
public class cm_toppoint : MonoBehaviour {

	/// <summary>
	/// Seconds the awards show before the ability view follows.
	/// </summary>
	const float AWARDS_WAIT = 3.0f;

	public void start_moveAni()
	{
		ObjectTools.panelBringInForward("UI_Toppoint_Prefab");
	}
	public void stop_moveAni()
	{
		ObjectTools.panelDismissBack("UI_Toppoint_Prefab");
	}

	public void Active_StaminaPanel()
	{
		ObjectTools.panelBringInForward("11_stamina_poup");
	}

	public void end_process()
	{
		StartCoroutine(AbilityAfterAwards());
	}

	/// <summary>
	/// After the wait the awards leave and the ability view comes as Next brings it in training.
	/// </summary>
	IEnumerator AbilityAfterAwards()
	{
		yield return new WaitForSeconds(AWARDS_WAIT);
		ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "stop_moveAni");
		switch(BaseGame.gameIndex){
		case (int)CM_GAMEINDEX.RUN100:
		case (int)CM_GAMEINDEX.RUN110:
		case (int)CM_GAMEINDEX.RUNTRI:
		case (int)CM_GAMEINDEX.KAYAK:
		case (int)CM_GAMEINDEX.DOUBLETRAP:
		case (int)CM_GAMEINDEX.ARCHERY:
			GameObject.Find("Game_Process").SendMessage("Change_state", GAME_STATE.ABILITY_INIT);
			break;
		case (int)CM_GAMEINDEX.POLEJUMP:
		case (int)CM_GAMEINDEX.FREESTYLE:
		case (int)CM_GAMEINDEX.BUTTERFLY:
			SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIPlayerAbility, 0, 0.0f, 0.0f);
			break;
		}
	}
}
