/// <summary>
/// A swimmer's control: the strokes, and how well the last turn was timed.
/// </summary>
public class SwimCharControl : CharControl
{
	protected EClickTiming _uiTurnClickResult = EClickTiming.Miss;

	public EClickTiming UiTurnClickResult
	{
		get { return _uiTurnClickResult; }
	}

	public void SetUiTurnClickResult(EClickTiming clickTiming)
	{
		_uiTurnClickResult = clickTiming;
	}
}
