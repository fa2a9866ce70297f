using System.Collections;
using UnityEngine;

/// <summary>
/// The double-trap scene's main script, on DtrapStarter: it makes the match manager with the
/// event's UI calls (a UIPopupDelegate set to this script; the honour platform is the scene's
/// "honor_platform") and the round prompts, sets up the stadium, starts the match and runs both
/// every frame.
/// </summary>
public class DtrapMain : MonoBehaviour
{
	private DtrapManager _manager;
	private DtrapGuiManager _guiManager;

	void Awake()
	{
		Util.Create_LineUpBodies();
		// The prompts find the manager through this script, so the manager comes first.
		_manager = new DtrapManager(this) { _uiPopupDelegate = new UIPopupDelegate { _dtrapMain = this, honorPlatformObj = GameObject.Find("honor_platform") } };
		_guiManager = new DtrapGuiManager();
	}

	void Start()
	{
		Util.Init_Stadium();
		_manager.setState(GGameState.RESTART);
	}

	void Update()
	{
		_guiManager.Update();
		_manager.Update(Time.deltaTime);
	}

	public DtrapManager getManager()
	{
		return _manager;
	}

	public DtrapGuiManager getGuiManager()
	{
		return _guiManager;
	}

	/// <summary>
	/// The prompt on screen is done: the prompts go on to their next step.
	/// </summary>
	public void nextGuiStep()
	{
		_guiManager.nextStep();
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

	private StatInfluence _statInfluence = new StatInfluence();

	/// <summary>
	/// What one stat of the shooter does in the match (StatInfluence); basic is the value the
	/// flexibility roll may cut.
	/// </summary>
	public float getStatInfluence(BASE_STATE state, float basic)
	{
		switch (state)
		{
		case BASE_STATE.BAL: return _statInfluence.GetDoubleTrap_BAL();
		case BASE_STATE.ACC: return _statInfluence.GetDoubleTrap_ACC();
		case BASE_STATE.FLX: return _statInfluence.GetDoubleTrap_FLX(basic);
		case BASE_STATE.MND: return _statInfluence.GetDoubleTrap_MND();
		}
		return basic;
	}
}
