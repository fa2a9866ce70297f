/// <summary>
/// The commands of MainCommon's queue: the screens it opens.
/// </summary>
public enum EMainProcessType
{
	ShopUIOpen,
	LockerUIOpen,
}
