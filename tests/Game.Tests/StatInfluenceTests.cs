/*
 * Tests that the event factors StatInfluence returns come from the stats of the player at
 * BaseGame.myLineNumber in BaseGame.humanObj, and that the archery accuracy value has a lower
 * limit.
 */
using Xunit;

public class StatInfluenceTests : EngineTest
{
    [Fact]
    public void EventFactorsFollowThePlayersStats()
    {
        var me = new playerObject();
        me._playerAttrs._playerStats[(int)BASE_STATE.ACC, (int)BASE_VALUE.NUM] = 1000;
        me._playerAttrs._playerStats[(int)BASE_STATE.MND, (int)BASE_VALUE.NUM] = 200;
        me._playerAttrs._playerStats[(int)BASE_STATE.BAL, (int)BASE_VALUE.EXPNOW] = 20;
        me._playerAttrs._playerStats[(int)BASE_STATE.AGI, (int)BASE_VALUE.NUM] = 280;
        // The player at index 1 is the one the factors should read. Index 0 holds a default player
        // whose stats must not be used.
        BaseGame.humanObj = new[] { new playerObject(), me };
        BaseGame.myLineNumber = 1;

        // For BAL, only the EXPNOW column is set. Even so, the test expects 1.0 for the balance
        // factor.
        var s = new StatInfluence();
        Assert.Equal(1.0f, s.GetDoubleTrap_ACC(), 4);
        Assert.Equal(1.0f, s.GetDoubleTrap_MND(), 4);
        Assert.Equal(1.0f, s.GetDoubleTrap_BAL(), 4);
        Assert.Equal(1.01f, s.GetKayak_AGI(), 4);
    }

    [Fact]
    public void ArcheryAccuracyHasAFloor()
    {
        var me = new playerObject();
        me._playerAttrs._playerStats[(int)BASE_STATE.ACC, (int)BASE_VALUE.NUM] = 200;
        BaseGame.humanObj = new[] { me };
        BaseGame.myLineNumber = 0;
        // At ACC 200 the result is held at the floor of 2.5. Raising ACC to 600 lifts it above the
        // floor.
        Assert.Equal(2.5f, new StatInfluence().GetArchery_ACC());
        me._playerAttrs._playerStats[(int)BASE_STATE.ACC, (int)BASE_VALUE.NUM] = 600;
        Assert.Equal(11.71875f, new StatInfluence().GetArchery_ACC(), 4);
    }
}
