public class StatItem
{
	public long lasting_stat_id;
	public string explain;
	public long pp_product_id;
	public string display_yn;
	public string target_type;
	public string stat_type;
	public long add_stat;
	public long stamina_cnt;
	public string resources;
	public string recommend_yn;
	public long list_order;
	public StatItemLocal local;

	/// <summary>
	/// The parser fills the nested parts in place, so they are created here.
	/// </summary>
	public StatItem()
	{
		local = new StatItemLocal();
	}
}

public class StatItemLocal
{
	public long lasting_stat_id;
	public string lang;
	public string name;

	public StatItemLocal() { }
}
