using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main menu's command queue: the shop and the locker open through it, one at a time. A
/// command runs its screen's Open on that screen, and the screen ends it with
/// FinishMainProcessCommand, which starts the next.
/// </summary>
public class MainCommon
{
	static MainCommon _instance = null;
	public static MainCommon Instance
	{
		get
		{
			if (_instance == null)
				_instance = new MainCommon();
			return _instance;
		}
	}

	protected Queue<EMainProcessType> _commands = new Queue<EMainProcessType>();
	protected bool _isProcessing = false;

	public void PushMainProcessCommand(EMainProcessType type, int param)
	{
		_commands.Enqueue(type);
		if (!_isProcessing)
			NextMainProcessCommand();
	}

	public void FinishMainProcessCommand(EMainProcessType type, EMainProcessResultType result, object data)
	{
		Debug.Log("MainCommon - " + type + " : " + result);
		_isProcessing = false;
		NextMainProcessCommand();
	}

	/// <summary>
	/// Starts the next command; one whose screen is not in the scene is dropped (logged).
	/// </summary>
	protected void NextMainProcessCommand()
	{
		while (_commands.Count > 0)
		{
			EMainProcessType type = _commands.Dequeue();
			MonoBehaviour screen = null;
			IEnumerator open = null;
			switch (type)
			{
			case EMainProcessType.ShopUIOpen:
				if (UIMenuShop.Instance != null) { screen = UIMenuShop.Instance; open = UIMenuShop.Instance.Open(); }
				break;
			case EMainProcessType.LockerUIOpen:
				if (UIMenuLocker.Instance != null) { screen = UIMenuLocker.Instance; open = UIMenuLocker.Instance.Open(); }
				break;
			}

			if (screen == null)
			{
				Debug.LogError("MainCommon - " + type + " - no screen");
				continue;
			}
			_isProcessing = true;
			screen.StartCoroutine(open);
			return;
		}
	}
}
