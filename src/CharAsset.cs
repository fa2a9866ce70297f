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
	}

	public int LineNumber
	{
		get { return _lineNumber; }
	}

	public CharControl CharControl
	{
		get { return _charControl; }
	}
}
