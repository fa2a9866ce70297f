/// <summary>
/// Plain data row for one member's best record in one game and record type.
/// </summary>
public class MemberBestRecord
{
	public long member_id;
	public string record_type;
	public string game_id;
	public long record;

	public MemberBestRecord() { }
}
