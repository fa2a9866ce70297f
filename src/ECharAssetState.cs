/// <summary>
/// Where a character is in its event: playing, or done (its personal record shown).
/// </summary>
public enum ECharAssetState
{
	PlayState,
	EndState,
}
