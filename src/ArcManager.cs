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
	/// The board shows the arrows shot and the match's score.
	/// </summary>
	public void UpdateScore()
	{
		Debug.Log("[ArcManager] arrows " + ArcGame.getArrowCount() + ", score " + ArcGame.getScore());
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
	/// The match goes to that step; a restart is a new match with no arrow shot.
	/// </summary>
	public void setState(GGameState state)
	{
		Debug.Log("[ArcManager] " + state);
		if (state == GGameState.RESTART)
		{
			ArcGame.init();
			UpdateScore();
		}
	}
}
