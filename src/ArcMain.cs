using System.Collections;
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

	public void delayStateChange(GGameState state, float delay)
	{
		StartCoroutine(ChangeStateAfter(state, delay));
	}

	IEnumerator ChangeStateAfter(GGameState state, float delay)
	{
		yield return new WaitForSeconds(delay);
		_manager.setState(state);
	}
}
