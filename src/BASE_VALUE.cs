/// <summary>
/// The columns of BaseChar._playerStats: the stat, its experience, the experience the level needs
/// (Util.Check_MaxStetLv) and the stat's limit.
/// </summary>
public enum BASE_VALUE
{
	NUM,
	EXPNOW,
	EXPMAX,
	NUMMAX,
}
