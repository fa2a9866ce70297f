using Evbefen;

/// <summary>
/// The paddlers of the kayak match: each line's character record.
/// </summary>
public class KayakPlayerManager
{
	public cm_logSystem[] _logSystem = cm_logSystem.ForLines();
}
