using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game scene's command queue, on its own object made by GetInstance. Each command waits
/// its delay, then runs: the UI commands through JoinGameUIMgmt.ShowCommonUI (connected while the
/// queue lives), SceneStateChange makes subType the scene's state (SceneState, which the event
/// follows; state 11 brings on the awards), SceneChangeSportMenu goes back to menu_main and
/// RestartPlay plays the event again.
/// </summary>
public class SceneStageManager : MonoBehaviour
{
	protected class StageCommand
	{
		public ESceneCommand command;
		public int subType;
		public float parameter;
		public float delay;
	}

	protected static SceneStageManager _instance;

	protected List<StageCommand> _commands = new List<StageCommand>();
	protected int _sceneState;

	public static SceneStageManager GetInstance()
	{
		if (_instance == null)
			_instance = new GameObject("SceneStageManager").AddComponent<SceneStageManager>();
		return _instance;
	}

	public int SceneState
	{
		get { return _sceneState; }
	}

	void Awake()
	{
		JoinGameUIMgmt.GetInstance().Connect();
	}

	void OnDestroy()
	{
		JoinGameUIMgmt.ReleaseInstance();
	}

	public void PushOneStageCommand(ESceneCommand command, int subType, float parameter, float delay)
	{
		_commands.Add(new StageCommand { command = command, subType = subType, parameter = parameter, delay = delay });
	}

	/// <summary>
	/// Commands run in the order they were pushed once their delay is over; one pushed while
	/// another runs waits for the next frame.
	/// </summary>
	void Update()
	{
		foreach (StageCommand stage in _commands.ToArray())
		{
			stage.delay -= Time.deltaTime;
			if (stage.delay > 0f)
				continue;
			_commands.Remove(stage);
			RunCommand(stage);
		}
	}

	protected void RunCommand(StageCommand stage)
	{
		switch (stage.command)
		{
		case ESceneCommand.SceneStateChange:
			Debug.Log("SceneStageManager - scene state " + stage.subType);
			_sceneState = stage.subType;
			// Next on an olympic result: the awards, as AWARDS_INIT brings them for events 6-8, with
			// the UI camera that the result turned off back on.
			if (_sceneState == 11)
			{
				iTweenCameraMgmt.GetInstance().SetEnableScreenGuiCamera(true);
				UIPopupDelegate awards = new UIPopupDelegate { honorPlatformObj = GameObject.Find("honor_platform") };
				awards.ShowHonorPlatform(true);
				awards.openRankersUI();
			}
			break;
		case ESceneCommand.SceneChangeSportMenu:
			Util.Set_LoadLevel("menu_main");
			break;
		case ESceneCommand.RestartPlay:
			Util.Set_LoadLevel(Application.loadedLevelName);
			break;
		default:
			JoinGameUIMgmt.GetInstance().ShowCommonUI((int)stage.command, stage.subType, stage.parameter);
			break;
		}
	}
}
