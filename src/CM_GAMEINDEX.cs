/// <summary>
/// The events; the value is BaseGame.gameIndex and the index of an event's record.
/// </summary>
public enum CM_GAMEINDEX
{
	RUN100,
	RUN110,
	RUNTRI,
	POLEJUMP,
	FREESTYLE,
	BUTTERFLY,
	KAYAK,
	DOUBLETRAP,
	ARCHERY,
}
