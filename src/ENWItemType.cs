/// <summary>
/// Which shop table an item comes from.
/// </summary>
public enum ENWItemType
{
	VCashItem,
	StaminaItem,
	CharacterItem,
	ConsumeItem,
	StatItem,
	GameOpenItem,
	WearItem,
}
