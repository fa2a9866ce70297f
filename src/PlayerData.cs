/// <summary>
/// One line's player in a race: its movement values and the clip its body plays.
/// </summary>
public class PlayerData : cm_PlayerData
{
}
