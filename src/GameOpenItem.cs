public class GameOpenItem
{
	public long game_open_id;
	public string explain;
	public string open_type;
	public string game_id;
	public long pp_product_id;
	public string display_yn;
	public string resources;
	public string recommend_yn;
	public long list_order;
	public GameOpenItemLocal local;

	/// <summary>
	/// The parser fills the nested parts in place, so they are created here.
	/// </summary>
	public GameOpenItem()
	{
		local = new GameOpenItemLocal();
	}
}

public class GameOpenItemLocal
{
	public long game_open_id;
	public string lang;
	public string name;

	public GameOpenItemLocal() { }
}
