/// <summary>
/// How well a swim turn was timed; the value is the state of the result toggle.
/// </summary>
public enum EClickTiming
{
	Miss,
	Good,
	Awesome,
}
