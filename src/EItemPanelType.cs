/// <summary>
/// The shop's item panels. None comes first and Max last: ShopItemMgmt loops from VCash up to Max
/// and treats anything outside as no panel.
/// </summary>
public enum EItemPanelType
{
	None,
	VCash,
	Stamina,
	Character,
	Hot,
	Special,
	Makeup,
	Begin_Game_group,
	Swimming,
	Archery,
	Canoe,
	Shooting,
	Max_Game_group,
	Max,
}
