/// <summary>
/// How the platform command in PPManager._ppCommand ended; NULL while it runs.
/// </summary>
public enum PP_PROCESS
{
	NULL,
	SUCCESS,
	FAIL,
}
