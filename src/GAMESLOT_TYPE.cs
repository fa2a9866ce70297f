/// <summary>
/// The tiers of an event's games, from the first open one up; GameSaveData.gameslot holds how
/// many are open.
/// </summary>
public enum GAMESLOT_TYPE
{
	ROCK,
	REGIONAL,
	NATIONAL,
	OLYMPIC,
}
