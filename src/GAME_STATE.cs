/// <summary>
/// The result-flow states of the events run by Starter (6 kayak, 7 double trap, 8 archery), sent
/// to it by name as Change_state on Game_Process.
/// </summary>
public enum GAME_STATE
{
	AWARDS_INIT,
	ABILITY_INIT,
	RETRYWAIT,
	PROCESS_CHECK,
	NEW_RECORD,
}
