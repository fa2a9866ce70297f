/// <summary>
/// The seven stats of a character, in the row order of BaseChar._playerStats; STATE_MAX is none.
/// </summary>
public enum BASE_STATE
{
	LV,
	STR,
	BAL,
	AGI,
	ACC,
	FLX,
	MND,
	STATE_MAX,
}
