using UnityEngine;

/// <summary>
/// The kayak HUD (UI_Kayak_Main_Prefab): the race clock ("record").
/// </summary>
public static class UIKayakMainMgmt
{
	/// <summary>
	/// The clock starts at the zero time.
	/// </summary>
	public static void create()
	{
		CommonMisc.GetComponent<SpriteText>(GameObject.Find("UI_Kayak_Main_Prefab"), "record").Text = Util.Convert_RecordText(BaseGame.gameIndex, 0, true);
	}
}
