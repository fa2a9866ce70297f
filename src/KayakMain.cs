using System.Collections;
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
