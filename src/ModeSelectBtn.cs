/// <summary>
/// An event's button on the mode selection pages (the help's event list uses them too): a button
/// that calls its methodToInvoke when tapped.
/// </summary>
public class ModeSelectBtn : UIButton
{
}
