/// <summary>
/// A character of the event on its line, with the control that takes what the touch controls send.
/// </summary>
public class CharAsset
{
	protected int _lineNumber;
	protected CharControl _charControl;

	public CharAsset(int lineNumber, CharControl charControl)
	{
		_lineNumber = lineNumber;
		_charControl = charControl;
		_charControl.CharLogSystem = new Evbefen.cm_logSystem(lineNumber);
	}

	public CharControl CharControl
	{
		get { return _charControl; }
	}

	protected ECharAssetState _charAssetState = ECharAssetState.PlayState;

	public ECharAssetState CharAssetState
	{
		get { return _charAssetState; }
		set { _charAssetState = value; }
	}

	public const string ANI_MISSION_SUCCESS = "chr_mission_success";
	public const string ANI_MISSION_FAIL = "chr_mission_fail";

	/// <summary>
	/// The character's body plays its clip for the mission won or lost.
	/// </summary>
	public void MissionPlayAnimation(bool success)
	{
		BaseGame.humanObj[_lineNumber]._body.animation.Play(success ? ANI_MISSION_SUCCESS : ANI_MISSION_FAIL);
	}
}
