/// <summary>
/// What DtrapGameState.nextTurn moved to.
/// </summary>
public enum DT_RET_NEXTTURN
{
	RET_TURN_IS_NEXT,
	RET_NEXT_IS_SET,
	RET_END_GAME_SET,
}
