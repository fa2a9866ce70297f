/// <summary>
/// A swimmer: its control also takes the turn's timing, and its stats tune the turn.
/// </summary>
public class SwimCharAsset : CharAsset
{
	public SwimCharAsset(int lineNumber) : base(lineNumber, new SwimCharControl())
	{
	}

	/// <summary>
	/// One value of one stat of the swimmer (BaseGame.humanObj on its line).
	/// </summary>
	public int GetPlayerAbility(BASE_STATE state, BASE_VALUE value)
	{
		return Util.Get_MyAbility(_lineNumber, state, value);
	}
}
