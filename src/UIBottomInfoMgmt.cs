using UnityEngine;

/// <summary>
/// The bottom info bar of an event (UI_Bottom_Info_Prefab): the player's name ("name") and nation
/// ("nation"). setData takes them from the player's character, UpdateToData shows them.
/// </summary>
public static class UIBottomInfoMgmt
{
	static SpriteText _nameText;
	static SpriteText _nationText;
	static string _name;
	static string _nation;

	public static void create()
	{
		GameObject root = GameObject.Find("UI_Bottom_Info_Prefab");
		_nameText = CommonMisc.GetComponent<SpriteText>(root, "name");
		_nationText = CommonMisc.GetComponent<SpriteText>(root, "nation");
	}

	public static void setData()
	{
		BaseChar player = BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs;
		_name = player._playerName;
		_nation = Util.Get_NationName(player._nationality);
	}

	public static void UpdateToData()
	{
		_nameText.Text = _name;
		_nationText.Text = _nation;
	}
}
