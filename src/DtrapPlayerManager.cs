using Evbefen;
using UnityEngine;

/// <summary>
/// The shooters of the double trap: a DtrapAni on each line's body plays the shooter's clips.
/// </summary>
public class DtrapPlayerManager
{
	public const string ANI_STAY = "chr_sho_wait_01";
	public const string ANI_AIM = "chr_sho_01";
	public const string ANI_EMPTY = "chr_sho_02";
	public const string ANI_SHOT = "chr_sho_03";

	private DtrapAni[] _ani;

	public DtrapPlayerManager()
	{
		_ani = new DtrapAni[BaseGame.humanObj.Length];
		for (int i = 0; i < _ani.Length; i++)
			_ani[i] = BaseGame.humanObj[i]._body.AddComponent<DtrapAni>();
	}

	public bool IsPlaying(int lineNumber, string aniName)
	{
		return _ani[lineNumber].isPlaying(aniName);
	}

	public void playStayAnimation(int lineNumber, bool bImmediately)
	{
		_ani[lineNumber].AniStart(ANI_STAY, bImmediately);
	}

	/// <summary>
	/// The player's shooter raises the gun and waits for the clay.
	/// </summary>
	public void playAimAndWaitAnimation()
	{
		_ani[BaseGame.myLineNumber].AniStart(ANI_AIM, false);
	}

	public void playEmptyAnimation()
	{
		_ani[BaseGame.myLineNumber].AniStart(ANI_EMPTY, true);
	}

	public void playShotAnimation()
	{
		_ani[BaseGame.myLineNumber].AniStart(ANI_SHOT, true);
	}

	/// <summary>
	/// The record of each line's character.
	/// </summary>
	public cm_logSystem[] _logSystem = cm_logSystem.ForLines();
}
