/// <summary>
/// Plain data row linking a member to a lasting stat item, with its get_type, source ids, use_yn
/// and item.
/// </summary>
public class MemberStatItem
{
	public long member_id;
	public long member_lasting_stat_id;
	public long lasting_stat_id;
	public string get_type;
	public long pp_pay_id;
	public long reward_id;
	public long quest_id;
	public long coupon_id;
	public string use_yn;
	public StatItem item;

	public MemberStatItem() { }
}
