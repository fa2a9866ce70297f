using UnityEngine;

/// <summary>
/// The archery scene's main script, on ArcStarter: a new match and its manager.
/// </summary>
public class ArcMain : MonoBehaviour
{
	private ArcManager _manager;

	void Awake()
	{
		ArcGame.init();
		_manager = new ArcManager();
	}

	public ArcManager getManager()
	{
		return _manager;
	}
}
