/// <summary>
/// Plain data row linking a member to a stamina item, with its get_type, source ids, remain_cnt and
/// item.
/// </summary>
public class MemberStaminaItem
{
	public long member_id;
	public long member_stamina_id;
	public long stamina_id;
	public string get_type;
	public long pp_pay_id;
	public long reward_id;
	public long quest_id;
	public long coupon_id;
	public long remain_cnt;
	public StaminaItem item;

	public MemberStaminaItem() { }
}
