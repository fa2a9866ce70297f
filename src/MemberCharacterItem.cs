/// <summary>
/// Plain data row linking a member to a charged character, with its get_type, source ids and item.
/// </summary>
public class MemberCharacterItem
{
	public long member_id;
	public long charged_character_id;
	public long member_charged_character_id;
	public string get_type;
	public long pp_pay_id;
	public long reward_id;
	public long quest_id;
	public long coupon_id;
	public CharacterItem item;

	public MemberCharacterItem() { }
}
