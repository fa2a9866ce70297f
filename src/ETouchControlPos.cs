/// <summary>
/// The sides of a two-handed touch control. LControl and RControl index the controls' arrays; Max
/// means both sides at once.
/// </summary>
public enum ETouchControlPos
{
	Invalid = -1,
	LControl = 0,
	RControl = 1,
	Max = 2,
}
