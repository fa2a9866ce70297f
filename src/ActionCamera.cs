/*
 * Moves the camera along per-state paths. StartMoving or StartFreeMoving reads the duration,
 * easing and loop type from one entry of _path. It then starts an iTween value tween from 0 to 1,
 * which writes percentage through IntroPercentage. While isStartAni is set, each FixedUpdate
 * places the camera and that entry's look target at percentage and aims the camera at the matching
 * look-path point. When the tween completes, finish picks the next state: some states chain into
 * others, play and default states repeat when _loop is set, and the rest stop.
 */
using UnityEngine;

public class ActionCamera : MonoBehaviour
{
	public CameraState camera_state = CameraState.CAM_STATE_EMPTY;
	public bool _isShowDebugUI;
	public PathAdapter[] _path;
	
	private bool _isFreeMoving;
	private int _extendState;
	public float percentage;
	public bool isStartAni;
	
	void Start( ) {
		StartMoving(camera_state);
		// Cleared after StartMoving has started the tween; the tween's onupdate callback
		// overwrites it on the next update.
		percentage = 0;
	}

	void FixedUpdate( ) { 
		// Selects the _path entry: the free-moving index when StartFreeMoving was last used,
		// otherwise the integer value of camera_state, so every state value must be a valid index
		// into _path.
		int idx = 0;
		if (isStartAni == false)
		{
			return; 
		}
		
		if (_isFreeMoving)
		{ 
			idx = _extendState;
		}
		else
		{
			idx = (int) camera_state;
		}

		// The camera and the entry's look target are moved by the same percentage, so the look
		// target stays at the matching point of its own path.
		iTween.PutOnPath(this.gameObject, _path[idx]._movePath, percentage);
		iTween.PutOnPath(this._path[idx]._lookTarget, _path[idx]._lookPath, percentage);
		transform.LookAt(iTween.PointOnPath(_path[idx]._lookPath, percentage));
	}
  
	void finish () {
		// Indexes by camera_state even after StartFreeMoving, because _extendState is not read
		// here.
		int idx = (int) camera_state;
		// With any loop type other than none, the state switch below is skipped and isStartAni
		// stays set.
		if(_path[idx]._loopType != iTween.LoopType.none)
		{
			return;
		}
		
		// Stops FixedUpdate from moving the camera until the next StartMoving or StartFreeMoving
		// call sets the flag again.
		isStartAni = false; 
		switch(camera_state) {
		case CameraState.CAM_STATE_INTRO_PLAYERS_1:
			StartMoving (CameraState.CAM_STATE_INTRO_PLAYERS_2);
			break;

		case CameraState.CAM_STATE_INTRO_PLAYERS_2:
			if (_path[idx]._loop)
			{
				StartMoving (CameraState.CAM_STATE_INTRO_PLAYERS_2);
			}
			break;

		case CameraState.CAM_STATE_INTRO_USER:
			break;

		case CameraState.CAM_STATE_PLAY_1:
		case CameraState.CAM_STATE_PLAY_2:
		case CameraState.CAM_STATE_PLAY_3:
		case CameraState.CAM_STATE_PLAY_4:
		case CameraState.CAM_STATE_PLAY_5:
			if (_path[idx]._loop == true)
			{
				StartMoving (camera_state);
			}
			else
			{
				// A non-looping play path ends with the camera facing the last point of its look
				// path.
				transform.LookAt(_path[idx]._lookPath[_path[idx]._lookPath.Length - 1]);
			}
			break;
			
		case CameraState.CAM_STATE_PERSON_RECORD:
			break;

		case CameraState.CAM_STATE_WIN_OR_FAILED:
			break;

		// RECORD_1, RECORD_2 and RECORD_3 restart each other in a ring, so this sequence repeats
		// until another state is started.
		case CameraState.CAM_STATE_RECORD_1:
			StartMoving (CameraState.CAM_STATE_RECORD_2);
			break;
			
		case CameraState.CAM_STATE_RECORD_2:
			StartMoving (CameraState.CAM_STATE_RECORD_3);
			break;
			
		case CameraState.CAM_STATE_RECORD_3:
			StartMoving (CameraState.CAM_STATE_RECORD_1);
			break;
			
		case CameraState.CAM_STATE_AWARD_1:
			// Chooses the follow-up shot from this player's place in the ranking: first goes to
			// AWARD_2, second to AWARD_3, any other to AWARD_4, and each of those returns to
			// AWARD_1.
			if (BaseGame.ranking[0] == BaseGame.myLineNumber)
			{
				StartMoving(CameraState.CAM_STATE_AWARD_2);
			}
			else if (BaseGame.ranking[1] == BaseGame.myLineNumber)
			{
				StartMoving(CameraState.CAM_STATE_AWARD_3);
			}
			else
			{
				StartMoving(CameraState.CAM_STATE_AWARD_4);
			}
			break;

		case CameraState.CAM_STATE_AWARD_2:
			StartMoving(CameraState.CAM_STATE_AWARD_1);
			break;

		case CameraState.CAM_STATE_AWARD_3:
			StartMoving(CameraState.CAM_STATE_AWARD_1);
			break;
			
		case CameraState.CAM_STATE_AWARD_4:
			StartMoving(CameraState.CAM_STATE_AWARD_1);
			break;
			
		default:
			if (_path[idx]._loop == true)
			{
				StartMoving (camera_state);
			}
			else
			{
				transform.LookAt(_path[idx]._lookPath[_path[idx]._lookPath.Length - 1]);
			}
			break;
		}
	}
	
	void IntroPercentage (float p) { 
		percentage = p; 
	}
	
	public void StartMoving(CameraState state) {
		float from = 1f; 
		float to = 0f;
		float time = 10f;
		
		camera_state = state; 
		_isFreeMoving = false;
		iTween.EaseType easeType = iTween.EaseType.linear;
		iTween.LoopType loopType = iTween.LoopType.none;
		int camera_state_index = (int)state;
		// The path entry's time, easing and loop type replace the local defaults.
		time = _path[camera_state_index]._sec;
		easeType = _path[camera_state_index]._easeType;
		loopType = _path[camera_state_index]._loopType;
		
		// Stops any running tween first, so only one ValueTo is writing percentage.
		iTween.Stop(this.gameObject);
		// The local names are swapped: "from" is given to (0) and "to" is given from (1), so
		// percentage rises from 0 to 1 over _sec seconds.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", to, "to", from, "time", time, "easetype", easeType, "looptype", loopType, "onupdate", "IntroPercentage", "oncomplete", "finish"));
		isStartAni = true;
	}
	
	public void StartFreeMoving(int idx_) {
		float from = 1f; 
		float to = 0f;
		float time = 10f;
		
		_isFreeMoving = true;
		_extendState = idx_; 
		iTween.EaseType easeType = iTween.EaseType.linear;
		iTween.LoopType loopType = iTween.LoopType.none;
		
		time = _path[idx_]._sec;
		easeType = _path[idx_]._easeType;
		loopType = _path[idx_]._loopType;
		
		iTween.Stop(this.gameObject);
		iTween.ValueTo(this.gameObject, iTween.Hash("from", to, "to", from, "time", time, "easetype", easeType, "looptype", loopType, "onupdate", "IntroPercentage", "oncomplete", "finish"));
		isStartAni = true;
	}
}
