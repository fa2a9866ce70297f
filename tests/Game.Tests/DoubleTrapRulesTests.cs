/*
 * Exercises the double-trap rules on DtrapGameState and dtrapInfo. The tests cover a whole match
 * stepped turn by turn, the clay counter and its refill, bullet reload and the shot cooldown, and
 * a set lookup past the match. Each test starts from the clean engine and statics that EngineTest
 * sets up.
 */
using Xunit;

public class DoubleTrapRulesTests : EngineTest
{
    [Fact]
    public void MatchSteppedThroughItsSets()
    {
        var state = new DtrapGameState();
        state.gameInit();
        int turns = 0, sets = 0;
        DT_RET_NEXTTURN r;
        do
        {
            // Each turn adds 2 to player 0's score before advancing. The final totals are then 2
            // per turn: 20 turns give 40, and 5 turns give 10 for one set.
            state.addSetScore(0, 2);
            r = state.nextTurn(0);
            turns++;
            // Every RET_NEXT_IS_SET result is counted. At that moment the state's nowSet must
            // equal the static BaseGame.setNumber.
            if (r == DT_RET_NEXTTURN.RET_NEXT_IS_SET) { sets++; Assert.Equal(state.nowSet, BaseGame.setNumber); }
        } while (r != DT_RET_NEXTTURN.RET_END_GAME_SET);

        // 20 turns with 3 set changes, ending on set index 3, means four sets of five turns (4 * 5
        // * 2 below).
        Assert.Equal(20, turns);
        Assert.Equal(3, sets);
        Assert.Equal(3, state.nowSet);
        Assert.Equal(4 * 5 * 2, state.getTotalScore(0));
        Assert.Equal(10, state.getSetScore(0, 1));
        Assert.Equal(40, state.TotalCountForCaly(0));
        Assert.Equal(2, state.getInfoTurn(0).leftClay());
    }

    [Fact]
    public void ClayCounterStopsAtZeroAndRefillsEachSet()
    {
        var state = new DtrapGameState();
        state.gameInit();
        // DecClay returns the count after decrementing, so a fresh set of 10 yields 9 down to 0. A
        // further call holds at 0.
        for (int i = 9; i >= 0; i--) Assert.Equal(i, state.DecClay());
        Assert.Equal(0, state.DecClay());
        Assert.Equal(0, state.getSetLeftClay(3));
        // Five turns end the set, and the next set starts again with 10 clays.
        for (int i = 0; i < 5; i++) state.nextTurn(0);
        Assert.Equal(10, state.getSetLeftClay(0));
    }

    [Fact]
    public void BulletsReloadToTenAndCooldownPasses()
    {
        var state = new DtrapGameState();
        state.bullerIsAdd(3);
        state.bullerIsReloaded();
        // Reload sets the count to 10, dropping the 3 added before, so adding 2 returns 12.
        Assert.Equal(12, state.bullerIsAdd(2));
        UnityEngine.EngineHost.RunFor(1f);
        // A passing check restarts the wait. The immediate second call fails, and it passes again
        // only after another 0.6 s of engine time.
        Assert.True(state.isPassedCooltime(0.5f));
        Assert.False(state.isPassedCooltime(0.5f));
        UnityEngine.EngineHost.RunFor(0.6f);
        Assert.True(state.isPassedCooltime(0.5f));
    }

    [Fact]
    public void SetOutsideTheMatchIsNone()
    {
        var info = new dtrapInfo();
        // maxSet() is past the last valid index, so the lookup returns null rather than a set.
        Assert.Null(info.getSet(info.maxSet()));
        Assert.Equal(10, info.getSet(0).getTotalClay());
    }
}
