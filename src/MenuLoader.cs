using UnityEngine;

/// <summary>
/// Loads the sprite atlases of each main-menu screen through MaterialLoader and, once they are in,
/// has menu_cmd open the screen (its set_btn_*); the Unload calls free them when the screen goes.
/// The main menu's own atlases stay loaded while the menu scene runs.
/// </summary>
public static class MenuLoader
{
	static readonly string[] s_mainMenu = { "Sprite Atlases/Main/main menu 0" };
	static readonly string[] s_shop = { "Sprite Atlases/Shop/shop 0" };
	static readonly string[] s_locker = { "Sprite Atlases/Locker/locker 0" };
	static readonly string[] s_trophy = { "Sprite Atlases/Trophy/trophy 0" };
	static readonly string[] s_option = { "Sprite Atlases/Option/option 0" };

	const float OPEN_DELAY = 0.1f;
	const float UNLOAD_DELAY = 1f;

	public static void MainMenuLoad() { MaterialLoader.Load(s_mainMenu, null, null, 0f, false); }

	public static void ShopLoad() { Load(s_shop, "set_btn_shop"); }
	public static void LockerLoad() { Load(s_locker, "set_btn_locker"); }
	public static void TrophyLoad() { Load(s_trophy, "set_btn_trophy"); }
	public static void OptionLoad() { Load(s_option, "set_btn_option"); }

	public static void ShopUnload() { MaterialLoader.Unload(s_shop, UNLOAD_DELAY); }
	public static void LockerUnload() { MaterialLoader.Unload(s_locker, UNLOAD_DELAY); }
	public static void TrophyUnload() { MaterialLoader.Unload(s_trophy, UNLOAD_DELAY); }
	public static void OptionUnload() { MaterialLoader.Unload(s_option, UNLOAD_DELAY); }

	static void Load(string[] atlases, string openMethod)
	{
		MaterialLoader.Load(atlases, GameObject.Find("menu_cmd"), openMethod, OPEN_DELAY, false);
	}
}
