/// <summary>
/// What an item is paid with: WWW is the game's stars, USD money through the store.
/// </summary>
public enum ECurrencyType
{
	WWW,
	USD,
}
