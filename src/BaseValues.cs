/// <summary>
/// One line's result in a match: its place and its record.
/// </summary>
public class BaseValues
{
	public int rank;
	public int record;
}
