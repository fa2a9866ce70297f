using System.Collections;
using UnityEngine;

/// <summary>
/// The kayak scene's main script, on KayakStarter: the match manager with the event's UI calls (a
/// UIPopupDelegate set to this script; the honour platform is the scene's "honor_platform"); it
/// sets up the stadium and starts the match.
/// </summary>
public class KayakMain : MonoBehaviour
{
	private KayakManager _manager;

	void Awake()
	{
		Util.Create_LineUpBodies();
		_manager = new KayakManager { _uiPopupDelegate = new UIPopupDelegate { _kayakMain = this, honorPlatformObj = GameObject.Find("honor_platform") } };
	}

	void Start()
	{
		Util.Init_Stadium();
		_manager.setState(GGameState.RESTART);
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
