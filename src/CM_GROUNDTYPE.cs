/// <summary>
/// The stadium's sky; the value indexes the sky textures (blue, night, gray, orange).
/// </summary>
public enum CM_GROUNDTYPE
{
	DAY,
	NIGHT,
	GRAY,
	ORANGE,
}
