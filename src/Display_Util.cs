using UnityEngine;

/// <summary>
/// Helpers for what the event scenes show.
/// </summary>
public static class Display_Util
{
	/// <summary>
	/// Shows one banner of the image font under game_font (font_ready, font_go, ...) and hides the
	/// others; the banner's own clip plays when it has one.
	/// </summary>
	public static void Show_FontUI(string fontName)
	{
		GameObject fonts = GameObject.Find("game_font");
		foreach (Transform font in fonts.transform)
		{
			bool show = font.name == fontName;
			font.gameObject.SetActiveRecursively(show);
			if (show && font.animation != null)
				font.animation.Play();
		}
	}

	/// <summary>
	/// The flags in the stands wave each at its own speed.
	/// </summary>
	public static void Set_standFlag_RamdomSpeed()
	{
		GameObject stand = GameObject.Find("flag_point_stand");
		// As in obj_background.Set_standFlag_Active, a stadium may have no stand flags.
		if (stand == null) return;

		foreach (Animation flag in stand.GetComponentsInChildren<Animation>())
			foreach (AnimationState state in flag)
				state.speed = Random.Range(0.5f, 1.5f);
	}

	/// <summary>
	/// Hides the main menu's slot buttons (10_btn_back, 11_btn_next): a hidden one takes no tap.
	/// </summary>
	public static void Hide_SlotBtn()
	{
		Set_SlotBtnHidden(true);
	}

	public static void Show_SlotBtn()
	{
		Set_SlotBtnHidden(false);
	}

	static void Set_SlotBtnHidden(bool hide)
	{
		foreach (string name in new string[] { "10_btn_back", "11_btn_next" })
		{
			GameObject go = GameObject.Find(name);
			if (go != null)
				go.GetComponent<UIButton>().Hide(hide);
		}
	}
	/// <summary>
	/// Of a screen's two titles under root, the first shows in the olympic mode (BaseGame.gameMode
	/// 1) and the second in the others.
	/// </summary>
	public static void Set_TitleToggle(GameObject root, string name1, string name2)
	{
		ObjectTools.findChild(root, name1).SetActiveRecursively(BaseGame.gameMode == 1);
		ObjectTools.findChild(root, name2).SetActiveRecursively(BaseGame.gameMode != 1);
	}
}
