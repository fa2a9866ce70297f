/// <summary>
/// Where a wear item goes on a character; None for items that are not worn.
/// </summary>
public enum ENWItemWearType
{
	None,
	HAIR,
	FACE,
	MAKE_UP,
	CAP,
	TOP,
	BOTTOM,
	SHOES,
	GOGGLE,
	POLE,
	OAR,
	GUN,
	CANOE,
	ARROW,
}
