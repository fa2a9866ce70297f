/// <summary>
/// A request to the game server as a value. The social post makes one and sends nothing through
/// it: posting goes to the social plug-ins.
/// </summary>
public class NMRequest
{
}
