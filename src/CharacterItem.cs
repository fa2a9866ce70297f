/// <summary>
/// Holds a character item's values as plain public fields, with one nested CharacterItemLocal that
/// a new item always has, so local is never null after construction.
/// </summary>
public class CharacterItem
{
	public long charged_character_id;
	public string explain;
	public long pp_product_id;
	public string display_yn;
	public string init_name;
	public string local_cd;
	public long init_max_stamina;
	public long init_max_str;
	public long init_max_bal;
	public long init_max_agi;
	public long init_max_acc;
	public long init_max_flx;
	public long init_max_mnd;
	public long init_str;
	public long init_bal;
	public long init_agi;
	public long init_acc;
	public long init_flx;
	public long init_mnd;
	public string sex;
	public string resources;
	public string recommend_yn;
	public long list_order;
	public CharacterItemLocal local;

	/// <summary>
	/// The parser fills the nested parts in place, so they are created here.
	/// </summary>
	public CharacterItem()
	{
		local = new CharacterItemLocal();
	}
}

/// <summary>
/// Holds a name and lang, alongside the charged_character_id that CharacterItem also has; the empty
/// constructor leaves all three at their defaults.
/// </summary>
public class CharacterItemLocal
{
	public long charged_character_id;
	public string lang;
	public string name;

	public CharacterItemLocal() { }
}
