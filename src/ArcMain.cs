using System.Collections;
using UnityEngine;

/// <summary>
/// The archery scene's main script, on ArcStarter: a new match and its manager with the event's UI
/// calls (a UIPopupDelegate set to this script; the honour platform is the scene's
/// "honor_platform"); it sets up the stadium and starts the match.
/// </summary>
public class ArcMain : MonoBehaviour
{
	private ArcManager _manager;

	void Awake()
	{
		Util.Create_LineUpBodies();
		ArcGame.init();
		_manager = new ArcManager { _uiPopupDelegate = new UIPopupDelegate { _arcMain = this, honorPlatformObj = GameObject.Find("honor_platform") } };
	}

	void Start()
	{
		Util.Init_Stadium();
		_manager.setState(GGameState.RESTART);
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
