/// <summary>
/// The platform command PPManager runs.
/// </summary>
public enum PPCommand
{
	PPC_EMPTY,
	PPC_SAVEDATA,
}
