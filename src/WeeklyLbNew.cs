/// <summary>
/// Plain data for one ranked entry: character and member ids, name, rank, and total, first, second
/// and third counts.
/// </summary>
public class WeeklyLbNew
{
	public long character_id;
	public string character_name;
	public long member_id;
	public long rank;
	public string local_cd;
	public long total_cnt;
	public long first_cnt;
	public long second_cnt;
	public long third_cnt;
	public string weekly_lb_id;

	public WeeklyLbNew() { }
}
