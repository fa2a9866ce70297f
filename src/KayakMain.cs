using UnityEngine;

/// <summary>
/// The kayak scene's main script, on KayakStarter: the match manager.
/// </summary>
public class KayakMain : MonoBehaviour
{
	private KayakManager _manager;

	void Awake()
	{
		_manager = new KayakManager();
	}

	public KayakManager getManager()
	{
		return _manager;
	}
}
