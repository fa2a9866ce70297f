/// <summary>
/// How full the stadium's stands are.
/// </summary>
public enum STARDIUM_STAND
{
	NULL,
	SMALL,
	LARGE,
}
