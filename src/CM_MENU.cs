/// <summary>
/// The screens of the main menu.
/// </summary>
public enum CM_MENU
{
	MAIN,
	SHOP,
	LOCKER,
	HELP,
	TROPHY,
	RANKING,
	MISSION,
	OPTION,
	GAME_SELECT,
}
