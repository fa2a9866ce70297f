using Evbefen;

/// <summary>
/// One line's player in a race: its movement values, the clip its body plays and its character's
/// record.
/// </summary>
public class PlayerData : cm_PlayerData
{
	public cm_logSystem cm_Log;
}
