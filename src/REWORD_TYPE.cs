/// <summary>
/// What a mission reward pays out.
/// </summary>
public enum REWORD_TYPE
{
	STAR,
}
