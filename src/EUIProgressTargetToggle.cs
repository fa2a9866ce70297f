/// <summary>
/// The states of a pole-jump gauge target marker.
/// </summary>
public enum EUIProgressTargetToggle
{
	Off,
	On,
}
