/// <summary>
/// UITouchControl subclass that declares no members of its own.
/// </summary>
public class UIPolejumpControl : UITouchControl
{

}
