/// <summary>
/// Where an archery arrow is sent: the ten, the target's sides, or past its edges.
/// </summary>
public enum TARGET_TYPE
{
	TARGET_TEN,
	TARGET_LEFT,
	TARGET_RIGHT,
	TARGET_OUTSIDE_LEFT,
	TARGET_OUTSIDE_RIGHT,
}
