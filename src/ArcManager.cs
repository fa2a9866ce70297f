using UnityEngine;

/// <summary>
/// The archery match: the archers and the score board that follows each arrow.
/// </summary>
public class ArcManager
{
	public ArcPlayerManager _playerManager = new ArcPlayerManager();

	public ArcPlayerManager getPlayerManager()
	{
		return _playerManager;
	}

	/// <summary>
	/// The HUD shows the arrows left in the set and the match's score; after the set's last arrow
	/// the match goes on to its result.
	/// </summary>
	public void UpdateScore()
	{
		Debug.Log("[ArcManager] arrows " + ArcGame.getArrowCount() + ", score " + ArcGame.getScore());
		UIArcMainMgmt.SetArrowCnt(ArcGame.getSetRemainedArrow());
		UIArcMainMgmt.SetScore(ArcGame.getScore());
		if (ArcGame.getArrowCount() == ArcGame.SET_ARROW)
			setState(GGameState.TOTAL_RESULT);
	}

	/// <summary>
	/// An arrow that touched nothing scores 0 and the turn passes to the next arrow.
	/// </summary>
	public void ResetTurn()
	{
		ArcGame.setScore(0);
		UpdateScore();
	}

	/// <summary>
	/// The event's UI calls (ArcMain's).
	/// </summary>
	public UIPopupDelegate _uiPopupDelegate;

	/// <summary>
	/// The match goes to that step: a restart is a new match with no arrow shot; at the total result
	/// the player's score takes its place and the results show; then the awards or the abilities.
	/// </summary>
	public void setState(GGameState state)
	{
		Debug.Log("[ArcManager] " + state);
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
			ArcGame.init();
			_uiPopupDelegate.openMainUIMgmt();
			UpdateScore();
			break;
		case GGameState.TOTAL_RESULT:
			_uiPopupDelegate.hideMainUIMgmt();
			BaseGame.baseValues[BaseGame.myLineNumber].record = ArcGame.getScore();
			Util.Check_RankRecord();
			Util.Check_NewGameRocord();
			_uiPopupDelegate.openResultListView();
			break;
		}
	}
}
