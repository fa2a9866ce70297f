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
}
