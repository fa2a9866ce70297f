using UnityEngine;

/// <summary>
/// The archery HUD (UI_Arc_Main_Prefab): the arrows left in the set ("arrow_cnt"), the wind
/// ("wind") and the match's score ("score").
/// </summary>
public static class UIArcMainMgmt
{
	static SpriteText _arrowCnt;
	static SpriteText _wind;
	static SpriteText _score;

	public static void create()
	{
		GameObject root = GameObject.Find("UI_Arc_Main_Prefab");
		_arrowCnt = CommonMisc.GetComponent<SpriteText>(root, "arrow_cnt");
		_wind = CommonMisc.GetComponent<SpriteText>(root, "wind");
		_score = CommonMisc.GetComponent<SpriteText>(root, "score");
	}

	/// <summary>
	/// A new set starts in still air.
	/// </summary>
	public static void ResetWind()
	{
		_wind.Text = "0.0";
	}

	public static void SetArrowCnt(int count)
	{
		_arrowCnt.Text = count.ToString();
	}

	public static void SetScore(int score)
	{
		_score.Text = score.ToString();
	}
}
