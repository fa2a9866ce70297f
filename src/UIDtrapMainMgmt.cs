using UnityEngine;

/// <summary>
/// The double-trap HUD (UI_Dtrap_Main_Prefab): its aim mark ("target"), placed on the screen and
/// sized by the shooter's balance; a tap on it fires the player's shot.
/// </summary>
public static class UIDtrapMainMgmt
{
	static GameObject _target;

	public static void create()
	{
		_target = CommonMisc.GetGameObject(GameObject.Find("UI_Dtrap_Main_Prefab"), "target");
		_target.GetComponent<UIButton>().SetInputDelegate(AimInput);
	}

	static void AimInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			CommonMisc.GetComponent<DtrapMain>("DtrapStarter").getManager().shot();
	}

	/// <summary>
	/// The aim mark goes to that screen point, as the UI camera sees it.
	/// </summary>
	public static void setTargetToScreenPoint(Vector2 target)
	{
		Vector3 pos = iTweenCameraMgmt.GetInstance().GetGuiCamera().ScreenToWorldPoint(new Vector3(target.x, target.y, 0f));
		_target.transform.position = new Vector3(pos.x, pos.y, _target.transform.position.z);
	}

	/// <summary>
	/// The aim mark is bal times its size (StatInfluence.GetDoubleTrap_BAL: 1 at BAL 20).
	/// </summary>
	public static void HudResizeToBal(float bal)
	{
		_target.transform.localScale = new Vector3(bal, bal, 1f);
	}
}
