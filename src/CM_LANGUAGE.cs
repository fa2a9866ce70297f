/// <summary>
/// The game's languages, in the order of the saved language number; MAX is their count.
/// </summary>
public enum CM_LANGUAGE
{
	KOR,
	ENG,
	CHN,
	JPN,
	FRA,
	RUS,
	ESP,
	DEU,
	MAX,
}
