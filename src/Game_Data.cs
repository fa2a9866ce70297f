/// <summary>
/// The players of the race being run, one per line.
/// </summary>
public static class Game_Data
{
	public static PlayerData[] player_data;
}
