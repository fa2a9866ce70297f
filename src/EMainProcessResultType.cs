/// <summary>
/// How a MainCommon command ended.
/// </summary>
public enum EMainProcessResultType
{
	Success,
	Failed,
}
