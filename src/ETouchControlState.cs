/// <summary>
/// What an event tells its touch control (ShowControlUI, as an int).
/// </summary>
public enum ETouchControlState
{
	Reset,
	EnableTrue,
	EnableFalse,
	ShowTurnClick,
}
