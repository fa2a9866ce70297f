/// <summary>
/// The kind of event a character's body is made for.
/// </summary>
public enum EN_GAMETYPE
{
	EN_RUN,
}
