/// <summary>
/// The popup of the main menu's top bar that is open: none, the stars' or the stamina's.
/// </summary>
public enum TOPPANEL_TYPE
{
	NULL,
	STAR,
	STAMINA,
}
