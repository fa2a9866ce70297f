/// <summary>
/// The values of BaseGame.gameMode, an int: 0 single play (training), 1 the olympic mode whose
/// results go to the server, 2 the tutorial.
/// </summary>
public static class eGameMode
{
	public const int KGM_SINGLE_PLAY = 0;
	public const int KGM_TUTORIAL = 2;
}
