using Evbefen;
using UnityEngine;

/// <summary>
/// The archers and their arrows' clips.
/// </summary>
public class ArcPlayerManager
{
	/// <summary>
	/// The arrow in the target shakes: its own clip plays.
	/// </summary>
	public void StartArrowAnimation(GameObject target)
	{
		target.animation.Play();
	}

	public void StopArrowAnimation(GameObject target)
	{
		target.animation.Stop();
	}

	private cm_logSystem[] _logs;

	/// <summary>
	/// The record of each line's character, made when first asked for.
	/// </summary>
	public cm_logSystem[] _logSystem
	{
		get
		{
			if (_logs == null)
				_logs = cm_logSystem.ForLines();
			return _logs;
		}
	}
}
