/*
 * Plays one-shot sounds after a delay. The static Add queues entries in a shared list, and Update
 * subtracts the frame time from each one, plays every entry that reaches zero through
 * BaseGame.sound, then removes those entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class DelaySound
{
	public float 		_time;
	public CM_SOUND 	_index;

	//=========================================================================================================================

	public DelaySound(CM_SOUND index, float time)
	{
		this._index = index;
		this._time = time;
	}

}


public class DelaySoundPlayer : MonoBehaviour
{
	private static List<DelaySound> _delaySounds = new List<DelaySound>();
	private List<DelaySound> _removedDelaySounds = new List<DelaySound>();

	//=========================================================================================================================

	void Start()
	{
		if (BaseGame.sound == null)
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
	}

	void Update()
	{
		if (_delaySounds.Count == 0)
			return;

		float deltaTime = Time.deltaTime;
		for (int i=0; i<_delaySounds.Count; ++i)
		{
			DelaySound delay = _delaySounds[i];
			delay._time -= deltaTime;
			if (delay._time <= 0.0f)
			{
				BaseGame.sound.Play_OneShot(delay._index);

				// Removal waits until the second loop so the index-based loop is not shifted
				// mid-iteration. For example, Add(x, 0.5f) at 60 fps plays after about 30 frames.
				this._removedDelaySounds.Add(delay);
			}
		}

		// 다시 뺌.
		for (int i=0; i<this._removedDelaySounds.Count; ++i)
		{
			_delaySounds.Remove(this._removedDelaySounds[i]);
		}

		this._removedDelaySounds.Clear();
	}

	//=========================================================================================================================

	public static void Add(CM_SOUND index, float delayTime)
	{
		_delaySounds.Add(new DelaySound(index, delayTime));
	}
}
