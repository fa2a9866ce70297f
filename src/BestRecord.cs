/// <summary>
/// A best record's fields, all public and left at their defaults by the empty constructor.
/// </summary>
public class BestRecord
{
	public long character_id;
	public string game_id;
	public long pp_id;
	public long record;
	public string character_str;
	public string result;
	public string key;
	public string data;
	public long member_id;

	public BestRecord() { }
}
