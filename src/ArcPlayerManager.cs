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
}
