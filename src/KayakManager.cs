/// <summary>
/// The kayak match: one paddler per line of BaseGame.humanObj, each with its player data.
/// </summary>
public class KayakManager
{
	public KayakManager()
	{
		Game_Data.player_data = new PlayerData[BaseGame.humanObj.Length];
		for (int i = 0; i < Game_Data.player_data.Length; i++)
			Game_Data.player_data[i] = new PlayerData { cm_Log = new Evbefen.cm_logSystem(i) };
	}

	public KayakPlayerManager _playerManager = new KayakPlayerManager();

	/// <summary>
	/// The match goes to that step; a restart puts every paddler back at the start.
	/// </summary>
	public void setState(GGameState state)
	{
		UnityEngine.Debug.Log("[KayakManager] " + state);
		if (state == GGameState.RESTART)
		{
			foreach (PlayerData data in Game_Data.player_data)
				data.init();
		}
	}
}
