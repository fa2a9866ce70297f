/// <summary>
/// The medals, in the order of BaseChar._playerMedal.
/// </summary>
public enum EME_MEDALTYPE
{
	GOLD,
	SILVER,
	BRONZE,
}
