public class StaminaItem
{
	public long stamina_id;
	public string explain;
	public long pp_product_id;
	public string display_yn;
	public long add_stamina;
	public long stamina_cnt;
	public string resources;
	public string recommend_yn;
	public long list_order;
	public StaminaItemLocal local;

	/// <summary>
	/// The parser fills the nested parts in place, so they are created here.
	/// </summary>
	public StaminaItem()
	{
		local = new StaminaItemLocal();
	}
}

public class StaminaItemLocal
{
	public long stamina_id;
	public string lang;
	public string name;

	public StaminaItemLocal() { }
}
