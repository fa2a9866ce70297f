/// <summary>
/// Which platform server the game talks to.
/// </summary>
public enum ApiServer
{
	REAL_GLOBAL,
	QA,
}
