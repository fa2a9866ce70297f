/*
 * Checks a double trap match started from the menu. Scene loads the level, builds bodies with the
 * stay, aim, empty and shot animations, the result list, a GUI camera and DtrapControl, and
 * returns DtrapMain. RunUntil steps 0.1 s frames until DtrapGameState reaches the wanted state.
 * Count tallies exact log lines so the Ready and Go announcements can be counted. The tests shoot
 * with TapAim and check set scores, bullets, animations and the turn and set flow.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DoubleTrapMatchTests : EventSceneTest
{
    DtrapMain Scene()
    {
        StartMatch("DoubleModeBtn");
        Application.LoadLevel(BaseGame.loadState);
        Bodies(DtrapPlayerManager.ANI_STAY, DtrapPlayerManager.ANI_AIM, DtrapPlayerManager.ANI_EMPTY, DtrapPlayerManager.ANI_SHOT);
        Make("UI_PlayerList_Result_Prefab");
        GuiCamera();
        var main = DoubleTrap();
        Make("shooter").AddComponent<DtrapControl>();
        return main;
    }

    static void RunUntil(DtrapGameState state, GGameState wanted)
    {
        // The cap of 2000 frames × 0.1 s = 200 s ends the loop, and a state never reached fails
        // the assert instead of hanging.
        for (int i = 0; i < 2000 && state.state != wanted; i++) EngineHost.RunFrame(0.1f);
        Assert.Equal(wanted, state.state);
    }

    static int Count(string line) { return EngineHost.Log.Count(l => l == line); }

    [Fact]
    public void MatchGoesReadyGoShotThroughEveryTurnAndSet()
    {
        DtrapManager manager = Scene().getManager();
        DtrapGameState state = manager.getGameState();
        // MND 1000: no cool time between shots.
        BaseGame.humanObj[0]._playerAttrs._playerStats[(int)BASE_STATE.MND, (int)BASE_VALUE.NUM] = 1000;

        RunUntil(state, GGameState.ROUND_SHOT);
        Assert.Equal(1, Count("Ready - start"));
        Assert.Equal(1, Count("Go - start"));
        Assert.True(GameObject.Find("game_font").transform.Find("font_go").gameObject.active);
        Assert.False(GameObject.Find("game_font").transform.Find("font_ready").gameObject.active);
        EngineHost.RunFor(0.6f);
        // With no cool time, two taps both break a clay: set score 2 and 8 of the 10 bullets left.
        TapAim();
        TapAim();
        Assert.Equal(2, state.getSetScore(0));
        Assert.Equal(8, state.getRemainedBullet());
        Assert.True(manager._playerManager.IsPlaying(0, DtrapPlayerManager.ANI_SHOT));
        Assert.NotNull(GameObject.Find("dtrap_bullet"));
        // The bullet object is gone within 2.1 s.
        EngineHost.RunFor(2.1f);
        Assert.Null(GameObject.Find("dtrap_bullet"));

        RunUntil(state, GGameState.TOTAL_RESULT);
        // Twenty Ready and Go pairs cover the whole match, which ends in set 3 with a total of 2
        // and bullets back at 10.
        Assert.Equal(20, Count("Ready - start"));
        Assert.Equal(20, Count("Go - start"));
        Assert.Equal(3, state.nowSet);
        Assert.Equal(2, state.getTotalScore(0));
        Assert.Equal(10, state.getRemainedBullet());
        Assert.Contains("[DtrapManager] total score 2", EngineHost.Log);
    }

    [Fact]
    public void ShotsHitOnlyClaysInTheAirAndNeedBullets()
    {
        DtrapManager manager = Scene().getManager();
        DtrapGameState state = manager.getGameState();
        EngineHost.RunFrame(0.1f);
        // A tap before ROUND_SHOT costs no bullet.
        TapAim();
        Assert.Equal(10, state.getRemainedBullet());

        // MND 900: a cool time of 0.125 s, so a second tap at once does not fire.
        BaseGame.humanObj[0]._playerAttrs._playerStats[(int)BASE_STATE.MND, (int)BASE_VALUE.NUM] = 900;
        RunUntil(state, GGameState.ROUND_SHOT);
        // The second tap falls inside the cool time and is ignored: score 1, bullets 9.
        TapAim();
        TapAim();
        Assert.Equal(1, state.getSetScore(0));
        Assert.Equal(9, state.getRemainedBullet());

        // With no bullets, a tap plays ANI_EMPTY and scores nothing.
        state.remainedBullet = 0;
        EngineHost.RunFor(0.5f);
        TapAim();
        Assert.Equal(1, state.getSetScore(0));
        Assert.True(manager._playerManager.IsPlaying(0, DtrapPlayerManager.ANI_EMPTY));

        // The second clay falls unbroken after its flight; the round's result then starts.
        EngineHost.RunFor(2.0f);
        Assert.Equal(GGameState.ROUND_RESULT_START, state.state);
        // Eight clays are left in the set, and this turn counts one clay.
        Assert.Equal(8, state.getSetLeftClay(0));
        Assert.Equal(1, state.getInfoTurn(0).thisCntClay);
    }
}
