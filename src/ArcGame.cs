/// <summary>
/// The archery match's running score: each arrow adds its score.
/// </summary>
public static class ArcGame
{
	private static int _score;
	private static int _arrowCount;

	/// <summary>
	/// A new match: no arrow shot yet.
	/// </summary>
	public static void init()
	{
		_score = 0;
		_arrowCount = 0;
	}

	public static void setScore(int score)
	{
		_score += score;
		_arrowCount++;
	}

	public static int getScore()
	{
		return _score;
	}

	public static int getArrowCount()
	{
		return _arrowCount;
	}

	/// <summary>
	/// Arrows a set has.
	/// </summary>
	public const int SET_ARROW = 3;

	/// <summary>
	/// The arrows still to shoot in the set being played: all of them before the first, none after
	/// the last.
	/// </summary>
	public static int getSetRemainedArrow()
	{
		return _arrowCount == 0 ? SET_ARROW : (SET_ARROW - _arrowCount % SET_ARROW) % SET_ARROW;
	}
}
