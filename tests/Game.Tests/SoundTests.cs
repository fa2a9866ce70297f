/*
 * Tests cm_sound: music play state and remaining life time, one-shots, effects delayed through
 * DelaySoundPlayer, muting when effects are off, and the cross-fade between the two music sources.
 * Played clip names are read in play order from the AudioSource's played list.
 */
using UnityEngine;
using Xunit;

public class SoundTests : StartTest
{
    public SoundTests()
    {
        // xUnit makes a new instance for each test, so every test starts with a new asset bundle.
        AssetBundleManager._assetBundle = new AssetBundle();
    }

    [Fact]
    public void MusicEffectsAndDelayedSounds()
    {
        BaseGame.sound = BuildSound();
        AudioSource source = BaseGame.sound.GetComponent<AudioSource>();
        // The title music does not loop: 0.25 s in, its life time is 0.75 s.
        BaseGame.sound.Play_Music(CM_SOUND.BG_TITLE_MENU, false);
        EngineHost.RunFrame(0.25f);
        Assert.True(BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.BG_TITLE_MENU));
        Assert.Equal(0.75f, BaseGame.sound.GetLifeTime(CM_SOUND.BG_TITLE_MENU), 3);

        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        Make("delay").AddComponent<DelaySoundPlayer>();
        // The delayed effect has not played at 0.25 s but has by 0.55 s, after the music and the
        // button sound.
        DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.5f);
        EngineHost.RunFrame(0.25f);
        Assert.DoesNotContain("sfx_slot_move", source.played);
        EngineHost.RunFrame(0.3f);
        Assert.Equal(new[] { "bg_title_menu", "sfx_basic_button", "sfx_slot_move" }, source.played);

        // By 1.1 s the non-looping track has stopped and its life time reads 0.
        EngineHost.RunFrame(0.3f);
        Assert.False(BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.BG_TITLE_MENU));
        Assert.Equal(0f, BaseGame.sound.GetLifeTime(CM_SOUND.BG_TITLE_MENU));
    }

    [Fact]
    public void SoundOffSilencesEffectsWhileMusicRunsMuted()
    {
        // With effects off, neither Play_Sound nor Play_OneShot plays anything. Music still plays,
        // at volume 0.
        GameSaveLoad.instance.Get_Data().issoundfx = false;
        cm_sound sound = BuildSound();
        AudioSource source = sound.GetComponent<AudioSource>();
        sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        Assert.Empty(source.played);

        sound.Play_Music(CM_SOUND.BG_BASIC_MENU, true);
        Assert.True(sound.Play_MusicIsPlaying(CM_SOUND.BG_BASIC_MENU));
        Assert.Equal(0f, source.volume);
    }

    [Fact]
    public void FadeBgmCrossesOverToTheOtherSource()
    {
        GameObject go = Make("Sound_mgmt");
        // The object stays inactive while both music sources are assigned, so the component's
        // start-up on activation already finds them in place.
        go.active = false;
        cm_sound sound = go.AddComponent<cm_sound>();
        AudioSource first = Make("music").AddComponent<AudioSource>();
        AudioSource second = Make("music2").AddComponent<AudioSource>();
        sound.audio_music = first;
        sound.audio_music2 = second;
        go.active = true;

        sound.Play_Music(CM_SOUND.BG_BASIC_MENU, true);
        // Halfway through a 1 s fade both sources are at 0.5. After the fade the first has stopped
        // and the second plays the title music at full volume.
        sound.FadeBgm(1f, CM_SOUND.BG_TITLE_MENU);
        EngineHost.RunFrame(0.5f);
        Assert.Equal(0.5f, first.volume, 3);
        Assert.Equal(0.5f, second.volume, 3);

        EngineHost.RunFrame(0.6f);
        Assert.False(first.isPlaying);
        Assert.Equal(1f, second.volume);
        Assert.True(sound.Play_MusicIsPlaying(CM_SOUND.BG_TITLE_MENU));
    }
}
