/*
 * Finds DtrapMain on the "DtrapStarter" object to reach its DtrapManager, and retries in Start if
 * Awake did not get both. Two update routines add up standby time. They pause while the
 * round-result states run or the shot clip is playing. Once the wait is long enough, they pick the
 * player's idle animation from the remaining bullet count.
 */
using UnityEngine;

public class DtrapControl : MonoBehaviour {
	bool _is_attached = false;
	DtrapMain _dtrapMain; 
	DtrapManager	_dtrapManager;
	float _standby_time = 0.0f;
	float _max_standby_time = 1.5f;
	float _max_waiting_and_hand_time = 1.5f;
	// Use this for initialization
	void Awake () 
	{
		Attached();
	}
	
	void Attached()
	{
		// Once both references are found, later calls do nothing.
		if (_is_attached == true)	return;

		// Attached script to finder.
		GameObject dtrapStarter;
		
		dtrapStarter = GameObject.Find ("DtrapStarter");
		_dtrapMain = dtrapStarter.GetComponent<DtrapMain>();
		
		
		if( _dtrapMain != null ) {
			_dtrapManager = _dtrapMain.getManager();
		}		
		if( _dtrapMain != null && _dtrapManager == null ) {
			_dtrapManager = _dtrapMain.getManager();
		}
		
		if( _dtrapMain != null && _dtrapManager != null) _is_attached = true;
	}	
	
	void Start () {
		Attached();
	}
	
	void UpdateToAimAndWait()
	{
		DtrapGameState gameState = _dtrapManager.getGameState();
		// The range check relies on the GGameState enum order: states from ROUND_RESULT_START up
		// to, but not including, FALL_CLAY freeze the idle timer.
		if (gameState.state >= GGameState.ROUND_RESULT_START && gameState.state < GGameState.FALL_CLAY) return;
		
		_standby_time += Time.deltaTime;
		
		// Time still accumulates while the shot clip plays, so the idle animation can start as
		// soon as the clip ends.
		if (_dtrapManager._playerManager.IsPlaying(BaseGame.myLineNumber, "chr_sho_03")) return;
		
		if (_max_standby_time > _standby_time) return;
		
		if (gameState.getRemainedBullet() > 0)
		{
			_standby_time = 0.0f;
			_dtrapManager._playerManager.playAimAndWaitAnimation();
		}
		else
		{
			_standby_time = 0.0f;
			// After the empty-gun animation, the next wait is a random value between 1 and 2
			// seconds instead of the initial 1.5.
			_max_standby_time = Random.Range(1f, 2f);
			_dtrapManager._playerManager.playEmptyAnimation();
		}
	}
	
	void UpdateToWaitingAndHand()
	{
		DtrapGameState gameState = _dtrapManager.getGameState();
		if (gameState.state >= GGameState.ROUND_RESULT_START && gameState.state < GGameState.FALL_CLAY) return;
		
		_standby_time += Time.deltaTime;
		
		if (_dtrapManager._playerManager.IsPlaying(BaseGame.myLineNumber, "chr_sho_03")) return;
		
		if (_max_waiting_and_hand_time > _standby_time) return;
		
		// This routine acts only when no bullets remain.
		if (gameState.getRemainedBullet() > 0) return;

		_standby_time = 0.0f;
		_max_waiting_and_hand_time = Random.Range(1f, 2f);
		_dtrapManager._playerManager.playStayAnimation(BaseGame.myLineNumber, true);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI() {
	}
}
