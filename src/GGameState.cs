/// <summary>
/// The steps of a double-trap match. A round's result runs from ROUND_RESULT_START up to FALL_CLAY.
/// </summary>
public enum GGameState
{
	EMPTY,
	AWARDS_INIT,
	ABILITY_INIT,
	RESTART,
	ROUND_GO,
	ROUND_SHOT,
	ROUND_RESULT_START,
	FALL_CLAY,
	TOTAL_RESULT,
}
