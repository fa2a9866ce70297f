/// <summary>
/// Plain data for one gold charge entry; the constructor sets nothing.
/// </summary>
public class GoldChargeItem
{
	public long gold_charge_id;
	public long gold;
	public string display_yn;
	public string resources;

	public GoldChargeItem() { }
}
