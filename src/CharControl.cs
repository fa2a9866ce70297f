using Evbefen;

/// <summary>
/// Moves a character by what its touch control sends: one value (0-1) per side, a swim stroke's
/// length or a pole-jump press, kept until the next one or a clear.
/// </summary>
public class CharControl
{
	protected float[] _uiSpeedControlResult = new float[(int)ETouchControlPos.Max];

	/// <summary>
	/// The value that side sent last; 0 when none came since the last clear.
	/// </summary>
	public float GetUISpeedControlResult(ETouchControlPos controlType)
	{
		return _uiSpeedControlResult[(int)controlType];
	}

	public void WriteUISpeedControlResult(ETouchControlPos controlType, float value)
	{
		_uiSpeedControlResult[(int)controlType] = value;
	}

	public void ClearUISpeedControlResult()
	{
		for (int i = 0; i < _uiSpeedControlResult.Length; ++i)
			_uiSpeedControlResult[i] = 0.0f;
	}

	protected cm_logSystem _charLogSystem;

	/// <summary>
	/// The record of the character this control moves (its CharAsset sets it).
	/// </summary>
	public cm_logSystem CharLogSystem
	{
		get { return _charLogSystem; }
		set { _charLogSystem = value; }
	}
}
