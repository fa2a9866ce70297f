/// <summary>
/// The kayak match: one paddler per line of BaseGame.humanObj, each with its player data.
/// </summary>
public class KayakManager
{
	public KayakManager()
	{
		Game_Data.player_data = new PlayerData[BaseGame.humanObj.Length];
		for (int i = 0; i < Game_Data.player_data.Length; i++)
			Game_Data.player_data[i] = new PlayerData();
	}
}
