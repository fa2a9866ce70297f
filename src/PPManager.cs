using UnityEngine;

/// <summary>
/// The platform (sign-in and storage) side of the game. A command runs with _ppCommand set and
/// _ppProcess telling how it ended.
/// </summary>
public class PPManager : MonoBehaviour
{
	public bool _ppInitialize;
	public PPCommand _ppCommand = PPCommand.PPC_EMPTY;
	public PP_PROCESS _ppProcess = PP_PROCESS.NULL;

	public void Set_StateProcess(PPCommand command, PP_PROCESS process)
	{
		_ppCommand = command;
		_ppProcess = process;
	}

	/// <summary>
	/// Signs the player in to the platform; _ppInitialize is set, and Data_NetWork.pp_id holds the
	/// account, once the plug-in answers.
	/// </summary>
	public void InitPmangPlus()
	{
		_ppInitialize = false;
		PPPlugController.Init(Util_Setting.Get_PPServer().ToString(), OnLogin);
	}

	private void OnLogin(long ppId)
	{
		Data_NetWork.instance.pp_id = ppId;
		_ppInitialize = true;
	}

	/// <summary>
	/// Keeps value under key in the platform's storage: PPC_SAVEDATA runs until _ppProcess tells
	/// how it ended.
	/// </summary>
	public void saveValueToStorage(string value, string key)
	{
		Set_StateProcess(PPCommand.PPC_SAVEDATA, PP_PROCESS.NULL);
		PPPlugController.SaveValue(key, value, OnSaveValue);
	}

	private void OnSaveValue(bool saved)
	{
		Set_StateProcess(PPCommand.PPC_SAVEDATA, saved ? PP_PROCESS.SUCCESS : PP_PROCESS.FAIL);
	}
}
