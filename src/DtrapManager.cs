using UnityEngine;

/// <summary>
/// The double-trap match of the player's line: each turn starts with the Ready and Go prompts, then
/// throws the turn's clays for the player to shoot, shows the round's result and goes on to the
/// next turn and set until the last set ends; then the places are taken and the results show.
/// </summary>
public class DtrapManager
{
	/// <summary>
	/// Seconds a clay flies before it falls unbroken.
	/// </summary>
	public const float CLAY_FLIGHT_TIME = 2.0f;
	/// <summary>
	/// Seconds the round's result shows before the next turn.
	/// </summary>
	public const float ROUND_RESULT_TIME = 1.0f;

	public DtrapPlayerManager _playerManager;
	/// <summary>
	/// The event's UI calls (DtrapMain's).
	/// </summary>
	public UIPopupDelegate _uiPopupDelegate;

	private DtrapMain _dtrapMain;
	private DtrapGameState _gameState;
	private float _shotTime;
	private int _clayThrown;
	private int _clayDown;

	public DtrapManager(DtrapMain dtrapMain)
	{
		_dtrapMain = dtrapMain;
		_gameState = new DtrapGameState();
		_playerManager = new DtrapPlayerManager();
	}

	public DtrapGameState getGameState()
	{
		return _gameState;
	}

	public void setState(GGameState state)
	{
		Debug.Log("[DtrapManager] " + state);
		_gameState.state = state;

		int line = BaseGame.myLineNumber;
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
			_uiPopupDelegate.openMainUIMgmt();
			_gameState.gameInit();
			_gameState.bullerIsReloaded();
			StartRound();
			_uiPopupDelegate.openSetScoreNotify();
			break;
		case GGameState.ROUND_GO:
			_dtrapMain.getGuiManager().setRoundGo();
			break;
		case GGameState.ROUND_SHOT:
			_shotTime = 0.0f;
			_clayThrown = 0;
			_clayDown = 0;
			_playerManager.playAimAndWaitAnimation();
			break;
		case GGameState.ROUND_RESULT_START:
			_dtrapMain.delayStateChange(GGameState.FALL_CLAY, ROUND_RESULT_TIME);
			break;
		case GGameState.FALL_CLAY:
			switch (_gameState.nextTurn(line))
			{
			case DT_RET_NEXTTURN.RET_NEXT_IS_SET:
				_gameState.bullerIsReloaded();
				StartRound();
				_uiPopupDelegate.openSetScoreNotify();
				break;
			case DT_RET_NEXTTURN.RET_TURN_IS_NEXT:
				StartRound();
				break;
			case DT_RET_NEXTTURN.RET_END_GAME_SET:
				setState(GGameState.TOTAL_RESULT);
				break;
			}
			break;
		case GGameState.TOTAL_RESULT:
			Debug.Log("[DtrapManager] total score " + _gameState.getTotalScore(line));
			// The places are taken as the other events take them (JoinGameUIMgmt), then the list shows.
			_uiPopupDelegate.hideMainUIMgmt();
			BaseGame.baseValues[line].record = _gameState.getTotalScore(line);
			Util.Check_RankRecord();
			Util.Check_NewGameRocord();
			_uiPopupDelegate.openResultListView();
			break;
		}
	}

	void StartRound()
	{
		_playerManager.playStayAnimation(BaseGame.myLineNumber, true);
		_dtrapMain.getGuiManager().setRoundReady();
	}

	/// <summary>
	/// While the player shoots, throws the turn's clays delayDiffFire apart and lets each one that
	/// is not hit fall after CLAY_FLIGHT_TIME; once all of them are down the round's result starts.
	/// </summary>
	public void Update(float deltaTime)
	{
		if (_gameState.state != GGameState.ROUND_SHOT) return;

		_shotTime += deltaTime;
		dtrapTurn turn = _gameState.getInfoTurn(BaseGame.myLineNumber);
		while (_clayThrown < turn.maxCntClay && _shotTime >= _clayThrown * turn.delayDiffFire)
		{
			_gameState.DecClay();
			_clayThrown++;
		}
		while (_clayDown < _clayThrown && _shotTime >= _clayDown * turn.delayDiffFire + CLAY_FLIGHT_TIME)
			_clayDown++;

		if (_clayDown == turn.maxCntClay)
			setState(GGameState.ROUND_RESULT_START);
	}

	/// <summary>
	/// The player fires: a bullet goes and breaks the first clay still in the air, which scores 1.
	/// With no bullet left the shooter only shows the empty gun. A tap inside the cool time (the
	/// shooter's MND) does nothing.
	/// </summary>
	public void shot()
	{
		if (_gameState.state != GGameState.ROUND_SHOT) return;
		if (!_gameState.isPassedCooltime(_dtrapMain.getStatInfluence(BASE_STATE.MND, 0))) return;

		int line = BaseGame.myLineNumber;
		if (_gameState.getRemainedBullet() <= 0)
		{
			_playerManager.playEmptyAnimation();
			return;
		}

		_gameState.bullerIsAdd(-1);
		_playerManager.playShotAnimation();
		GameObject bullet = new GameObject("dtrap_bullet");
		bullet.transform.position = BaseGame.humanObj[line]._body.transform.position;
		bullet.AddComponent<DtrapBullet>();

		if (_clayDown < _clayThrown)
		{
			_clayDown++;
			_gameState.getInfoTurn(line).thisCntClay++;
			_gameState.addSetScore(line, 1);
		}
	}
}
