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
	/// The event's UI calls (KayakMain's).
	/// </summary>
	public UIPopupDelegate _uiPopupDelegate;

	/// <summary>
	/// The match goes to that step: a restart puts every paddler back at the start; at the total
	/// result the paddlers' times (seconds, kept in hundredths) take their places and the results
	/// show; then the awards or the abilities.
	/// </summary>
	public void setState(GGameState state)
	{
		UnityEngine.Debug.Log("[KayakManager] " + state);
		switch (state)
		{
		case GGameState.AWARDS_INIT:
			_uiPopupDelegate.ShowHonorPlatform(true);
			_uiPopupDelegate.openRankersUI();
			break;
		case GGameState.ABILITY_INIT:
			_uiPopupDelegate.openAbillityView();
			break;
		case GGameState.RESTART:
			_uiPopupDelegate.ShowHonorPlatform(false);
			foreach (PlayerData data in Game_Data.player_data)
				data.init();
			_uiPopupDelegate.openMainUIMgmt();
			break;
		case GGameState.TOTAL_RESULT:
			_uiPopupDelegate.hideMainUIMgmt();
			for (int i = 0; i < Game_Data.player_data.Length; i++)
				BaseGame.baseValues[i].record = (int)(Game_Data.player_data[i].record * 100f);
			Util.Check_RankRecord();
			Util.Check_NewGameRocord();
			_uiPopupDelegate.openResultListView();
			break;
		}
	}
}
