/*
 * Checks the paddler animation helpers of PlayerData in the kayak scene: a cross-faded start that
 * waits while too much of the current clip remains, a hold at a percent of a clip, the end-time
 * check that rewinds, and the force flag of the idle start.
 */
using UnityEngine;
using Xunit;

public class KayakAnimationTests : EventSceneTest
{
    [Fact]
    public void PaddlerClipsPlayCrossFadeFreezeAndEnd()
    {
        Players(2, "kay_row", "kay_roll");
        GameObject body = BaseGame.humanObj[1]._body;
        // A 2 s roll makes the later figures plain seconds: 50% holds at 1 s.
        body.animation["kay_roll"].clip.length = 2f;
        Make("KayakStarter").AddComponent<KayakMain>();
        EngineHost.RunFrame(0.01f);
        PlayerData paddler = Game_Data.player_data[1];

        paddler.AniStart(body, "kay_row", 0.3f);
        Assert.True(paddler.IsAniPlaying(body));
        Assert.Equal("kay_row", paddler.nowAniName);
        EngineHost.RunFor(0.5f);
        // Too much of the row is left to fade: the roll waits.
        paddler.AniStart(body, "kay_roll", 0.3f);
        Assert.Equal("kay_row", paddler.nowAniName);
        EngineHost.RunFor(0.3f);
        paddler.AniStart(body, "kay_roll", 0.3f);
        Assert.Equal("kay_roll", paddler.nowAniName);
        Assert.True(body.animation.IsPlaying("kay_roll"));

        // Held at half of the roll.
        paddler.AniStartPercent(body, "kay_roll", 50f);
        EngineHost.RunFor(0.5f);
        Assert.Equal(1f, body.animation["kay_roll"].time);
        Assert.False(paddler.Check_ani_EndTime(1, 0.3f));
        // At 1.8 s of 2 s, 0.2 s remain, inside the 0.3 s window, so the check reports the end and
        // rewinds the clip to 0.
        body.animation["kay_roll"].time = 1.8f;
        Assert.True(paddler.Check_ani_EndTime(1, 0.3f));
        Assert.Equal(0f, body.animation["kay_roll"].time);

        Assert.False(paddler.AniStartIdle(body, "kay_row", 0f, true, false));
        Assert.True(paddler.AniStartIdle(body, "kay_row", 0f, true, true));
        Assert.Equal("kay_row", paddler.nowAniName);
    }
}
