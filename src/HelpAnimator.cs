/*
 * Steps a UIStateToggleBtn through its states as a timed animation. It is driven from OnGUI
 * repaint events and measures elapsed time with the real-time clock, so Time.timeScale does not
 * affect it.
 */
using UnityEngine;

public class HelpAnimator : MonoBehaviour {
	private	float	_updateTime;
	private	float	_updateDeltaTime;
	private	int		_stateCount;
	private	int		_currentState;
	private	bool	_start;
	private	bool	_end;
	private	float	_endDeltaTime;
	
	public	float	_startDelay;
	public	float	_endDelay;
	public	float	_frame;
	public	int[]	_delayFrames;
	public	float[]	_delays;
	
	float	_delayTime;
	
	/// <summary>
	/// Restarts from state 0 after the given delay; _toggleBtn must be assigned.
	/// </summary>
	public	void	Reset(float delay)
	{
		_start = false;
		_end = false;
		_startDelay = delay;
		_currentState = 0;
		_lastTime = Time.realtimeSinceStartup;
		_endDeltaTime = 0;
		_toggleBtn.SetState(_currentState);
	}
	
	// Use this for initialization
	void Start () {
		
		_updateTime = 1.0f / _frame;
		
		// The last state is left out of the cycle. With 4 states, states 0 to 2 show in turn, the
		// button then holds state 2 for _endDelay, and then returns to state 0.
		if ( _toggleBtn != null )
			_stateCount = _toggleBtn.States.Length - 1;
		
		_lastTime = Time.realtimeSinceStartup;
	}
	
	float	_lastTime;
	private	void	OnGUI()
	{
		if ( Event.current.type != EventType.Repaint )
			return;
		
		float	deltaTime = Time.realtimeSinceStartup - _lastTime;
		_lastTime = Time.realtimeSinceStartup;
		
		if ( !_start )
		{
			_startDelay -= deltaTime;
			if ( _startDelay <= 0.0f )
			{
				_start = true;
			}
			else
				return;
		}
		
		if ( _end )
		{
			_endDeltaTime += deltaTime;
			 if ( _endDeltaTime >= _endDelay )
			 {
				_end = false;
				_toggleBtn.SetState(_currentState);
			 }
			else
				return;
		}
 
		if ( _delayTime > 0.0f )
		{
			_delayTime -= deltaTime;
			return;
		}
		
		_updateDeltaTime += deltaTime;
		if ( _updateDeltaTime >= _updateTime )
		{
			_updateDeltaTime = 0.0f;
			_currentState++;
			if ( _currentState >= _stateCount )
			{
				_end = true;
				_currentState = 0;
				_endDeltaTime = 0.0f;
			}
			else
			{
				_toggleBtn.SetState(_currentState);
			}
			
			// Entering a state listed in _delayFrames holds that state for the matching _delays
			// entry.
			for(int ii=0;ii<_delayFrames.Length;ii++)
			{
				if ( _currentState == _delayFrames[ii] )
				{
					_delayTime = _delays[ii];
					break;
				}
			}
		}
	}
	
	public	UIStateToggleBtn	_toggleBtn;
}
