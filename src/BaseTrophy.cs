/// <summary>
/// The player's trophies: the trophy table of NmbManager, a trophy won once its Goal is set.
/// </summary>
public class BaseTrophy
{
	static BaseTrophy _instance = null;

	public static BaseTrophy instance()
	{
		if (_instance == null)
		{
			_instance = new BaseTrophy();
			NmbManager.instance();
		}
		return _instance;
	}

	/// <summary>
	/// The grade of the character's platform in the main menu, 0 to 3: the share of all trophy
	/// points won, in thirds (none 0, all 3).
	/// </summary>
	public int GetPlatformGrade()
	{
		NMB_Reader.CNMB_TROPHY trophy = NmbManager.GetTrophy();
		if (trophy == null)
			return 0;

		int total = 0;
		int won = 0;
		foreach (CommonVariables.CTROPHY data in trophy.m_Container)
		{
			total += data.Point;
			if (data.Goal > 0)
				won += data.Point;
		}
		return total > 0 ? won * 3 / total : 0;
	}
}
