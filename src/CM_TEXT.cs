/// <summary>
/// The text packs, one per category; the value is the pack number LanguageManager keeps it under.
/// </summary>
public enum CM_TEXT
{
	MENU,
	MISSION,
	TROPHY,
	ITEM,
	POPUP,
	ETC,
	TIP,
}
