/// <summary>
/// The characters of a swim event: CharManager's manager while a swim event is played.
/// </summary>
public class SwimCharMgmt : CharManager
{
	public static new SwimCharMgmt GetInstance()
	{
		return (SwimCharMgmt)CharManager.GetInstance();
	}

	protected override CharAsset CreateCharAsset(int lineNumber)
	{
		return new SwimCharAsset(lineNumber);
	}
}
