/*
 * Plays the game's voice, sound-effect and background-music clips through two effect sources and
 * two music sources, loading each clip on first use. A fixed list of 101 resource paths is indexed
 * by the CM_SOUND value a caller passes, and GetAudioClip turns that path into an asset-bundle
 * lookup and caches the result. Background music always goes to whichever music source is
 * currently main, and FadeBgm starts the next track on the other source. Update then cross-fades
 * the two sources each frame and makes the new one main. Playback and fade volumes are gated on
 * the saved issoundfx setting.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class cm_sound : MonoBehaviour
{
    /// <summary>
    /// When left unassigned in the Inspector, each of these four sources falls back in Awake to the
    /// AudioSource on this GameObject, so they may all be the same component.
    /// </summary>
    public AudioSource audio_effect = null;
    public AudioSource audio_effect2 = null;
    public AudioSource audio_music = null;
    public AudioSource audio_music2 = null;
    /// <summary>
    /// Either audio_music or audio_music2; all music calls outside a fade target it, and each
    /// finished fade swaps it to the other source.
    /// </summary>
    private AudioSource audio_music_main = null;

    /// <summary>
    /// Cache parallel to _audioClipNames, filled lazily by GetAudioClip; a null slot means not
    /// loaded yet.
    /// </summary>
    private AudioClip[] audio_clips = null;

    /// <summary>
    /// Fade length in seconds; _fadeDeltaTime is the time elapsed so far, and _fadeBgm is true
    /// while a cross-fade runs.
    /// </summary>
    private float _fadeTime = 0f;
    private float _fadeDeltaTime = 0f;
    private bool _fadeBgm = false;

    public bool _testSoundList = false;

    #region AudioClip 경로 목록

    /// <summary>
    /// The position in this array is the clip's index, reached by casting a CM_SOUND value to int,
    /// so entries must keep their order and total 101.
    /// </summary>
    private string[] _audioClipNames = new string[] {
    "Sound/Athletics/voice_onyourmark", "Sound/Athletics/voice_getset", "Sound/Athletics/voice_ready", "Sound/Athletics/voice_go", "Sound/Athletics/voice_foul",
    "Sound/Athletics/voice_timeout", "Sound/Athletics/voice_first_trial", "Sound/Athletics/voice_second_trial", "Sound/Athletics/voice_third_trial", "Sound/newrecord/voice_wr",
    "Sound/newrecord/voice_pb", "Sound/newrecord/voice_or", "Sound/newrecord/voice_level up", "Sound/event/voice_100m", "Sound/event/voice_hurdles",
     "Sound/event/voice_triple jump", "Sound/event/voice_polevault", "Sound/event/voice_freestyle", "Sound/event/voice_butterfly", "Sound/event/voice_kayak",
    "Sound/event/voice_double trap", "Sound/event/voice_achery", "Sound/event/voice_training", "Sound/event/voice_olympics", "Sound/event/voice_challenge",
    "Sound/Athletics/sfx_speed_lock", "Sound/Athletics/sfx_ath_foot1", "Sound/Athletics/sfx_ath_foot2", "Sound/Athletics/sfx_ath_jump", "Sound/Athletics/sfx_ath_land1",
    "Sound/Athletics/sfx_ath_landfail", "Sound/Athletics/sfx_ath_hurdle", "Sound/public/sfx_play_button", "Sound/Athletics/sfx_go1_gun", "Sound/public/sfx_exp_eff",
    "Sound/public/sfx_lock_eff", "Sound/public/sfx_reward_popup", "Sound/public/bg_mode_menu", "Sound/public/bg_olympic_event", "Sound/public/bg_popup_start",
    "Sound/public/bg_popup_result", "Sound/public/sfx_start_line01", "Sound/Athletics/voice_disqualified", "Sound/Athletics/sfx_pole_land1", "Sound/Swim/sfx_swim_swim1",
    "Sound/Swim/sfx_swim_swim2", "Sound/Swim/sfx_swim_diving", "Sound/Swim/sfx_swim_turn", "Sound/public/bg_title_menu", "Sound/public/bg_character_menu",
    "Sound/public/voice_evsavo","Sound/DoubleTrap/voice_set1", "Sound/DoubleTrap/voice_set2", "Sound/DoubleTrap/voice_set3", "Sound/DoubleTrap/voice_set4",
    "Sound/DoubleTrap/voice_set5", "Sound/DoubleTrap/voice_set6", "Sound/DoubleTrap/voice_set7", "Sound/DoubleTrap/voice_set8", "Sound/public/voice_one",
    "Sound/public/voice_two", "Sound/public/voice_three", "Sound/public/voice_four", "Sound/public/voice_five", "Sound/public/voice_six",
    "Sound/public/voice_seven", "Sound/public/voice_eight", "Sound/public/voice_nine", "Sound/public/voice_ten", "Sound/DoubleTrap/sfx_clay_reload",
    "Sound/DoubleTrap/sfx_clay_start", "Sound/DoubleTrap/sfx_clay_shoot", "Sound/DoubleTrap/sfx_clay_empty", "Sound/Archer/sfx_arc_shoot", "Sound/Archer/sfx_arc_target",
    "Sound/Archer/sfx_arc_targetx", "Sound/Archer/sfx_arc_combo", "Sound/Archer/sfx_arc_wind1", "Sound/Archer/sfx_arc_wind2", "Sound/Archer/sfx_arc_wind3",
    "Sound/Archer/sfx_arc_wind3", "Sound/Kayak/sfx_kayak_rapids", "Sound/Kayak/sfx_kayak_row", "Sound/Kayak/sfx_kayak_wall", "Sound/Kayak/sfx_kayak_penalty",
    "Sound/Athletics/voice_foul", "Sound/public/bg_olympic_menu","Sound/public/bg_basic_menu", "Sound/public/sfx_slot_move", "Sound/public/sfx_basic_button",
	"Sound/Athletics/sfx_ath_roll", "Sound/public/sfx_popup_resultind", "Sound/Archer/sfx_arc_bow",	"Sound/Kayak/sfx_kayak_stay",	"Sound/Kayak/sfx_kayak_roll",
	"Sound/Kayak/sfx_kayak_pass", "Sound/Kayak/sfx_kayak_skip",	"Sound/public/sfx_audience_clap", "Sound/public/sfx_audience_1st","Sound/public/sfx_audience_2nd",
    "Sound/public/sfx_audience_3rd",
    };

    #endregion

    /// <summary>
    /// Nulls every cached clip so that the next request for each index loads it from the asset
    /// bundle again.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < 101; ++i)
        {
            audio_clips[i] = null;
        }
    }

    private void Awake()
    {
        if (!audio_effect && audio)
        {
            audio_effect = audio;
        }

        if (!audio_effect2 && audio)
        {
            audio_effect2 = audio;
        }

        if (!audio_music && audio)
        {
            audio_music = audio;
        }

        if (!audio_music2 && audio)
        {
            audio_music2 = audio;
        }
        audio_music_main = audio_music;

        // Size 101 matches the expected count of _audioClipNames; Awake logs an error if the array
        // length differs.
        audio_clips = new AudioClip[101];
        for (int i = 0; i < 101; ++i)
            audio_clips[i] = null;

        if (_audioClipNames.Length != 101)
            Debug.LogError("_audioClipNames에 사운드 파일 경로를 추가나 삭제해 주세요.");

        // Optional check that each path exists under Resources; it reports only the first missing
        // file and then stops.
        if (_testSoundList)
        {
            for (int i = 0; i < 101; ++i)
            {
                if (Resources.Load(_audioClipNames[i]) == null)
                {
                    Debug.LogError(_audioClipNames[i] + " 사운드 파일이 없습니다.");
                    break;
                }
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (_fadeBgm)
        {
            _fadeDeltaTime += Time.deltaTime;
            // Fraction of the fade completed, e.g. fadeTime 2 and 0.5 s elapsed gives 0.25, so the
            // outgoing source plays at 0.75 and the incoming one at 0.25.
            float lerp = _fadeDeltaTime / _fadeTime;

            // Clamping to exactly 1 makes the last frame leave the new track at full volume and
            // the old one silent.
            if (lerp >= 1f)
            {
                lerp = 1f;
                _fadeBgm = false;
            }

            // With sound off, both volumes stay as they are; Play_Music has already set the
            // incoming source to 0.
            if (GameSaveLoad.instance.Get_Data().issoundfx)
            {
                if (audio_music_main == audio_music)
                {
                    audio_music.volume = 1f - lerp;
                    audio_music2.volume = lerp;
                }
                else
                {
                    audio_music2.volume = 1f - lerp;
                    audio_music.volume = lerp;
                }
            }

            // Only on the frame the fade finishes: the incoming source becomes main and the
            // outgoing one is stopped.
            if (!_fadeBgm)
            {
                if (audio_music_main == audio_music)
                {
                    audio_music_main = audio_music2;
                    audio_music.Stop();
                }
                else
                {
                    audio_music_main = audio_music;
                    audio_music2.Stop();
                }
            }
        }
    }

    public AudioClip GetAudioClip(int index)
    {
        AudioClip audioClip = audio_clips[index];
        if (audioClip == null)
        {
            // The bundle is searched by file name only, e.g. "Sound/Athletics/voice_go" becomes
            // "voice_go", so the folder part of the path plays no role in the lookup.
            string clipName = _audioClipNames[index].Substring(_audioClipNames[index].LastIndexOf('/') + 1);

            audioClip = AssetBundleManager._assetBundle.Load(clipName, typeof(AudioClip)) as AudioClip;
            // A failed load is logged and stored as null, so the next call for this index tries
            // the bundle again.
            if (audioClip == null) Debug.Log("GetAudioClip : " + clipName);
            audio_clips[index] = audioClip;
        }

        return audioClip;
    }

    /// <summary>
    /// Until the fade ends, audio_music_main still points at the outgoing source, so Play_Music or
    /// Stop_Music calls during the fade act on the old track.
    /// </summary>
    public void FadeBgm(float fadeTime, CM_SOUND nextBgm)
    {
        _fadeTime = fadeTime;
        _fadeDeltaTime = 0f;
        _fadeBgm = true;

        if (audio_music_main == audio_music)
        {
            audio_music2.volume = 0f;
            // The next track always loops and starts at volume 0 so that Update can raise it.
            Play_Music(nextBgm, true, audio_music2);
        }
        else
        {
            audio_music.volume = 0f;
            Play_Music(nextBgm, true, audio_music);
        }
    }

    /// <summary>
    /// All effects share audio_effect, so starting one replaces the clip that source was playing.
    /// </summary>
    public void Play_Sound(CM_SOUND _index, bool _isloop = false)
    {
        AudioClip audioclip = GetAudioClip((int)_index);

        if (GameSaveLoad.instance.Get_Data().issoundfx)
        {
            audio_effect.loop = _isloop;
            audio_effect.clip = audioclip;
            audio_effect.Play();
        }
    }

    public void Play_Sound_Second(CM_SOUND _index, bool _isloop)
    {
        AudioClip audioclip = GetAudioClip((int)_index);

        if (GameSaveLoad.instance.Get_Data().issoundfx)
        {
            audio_effect2.loop = _isloop;
            audio_effect2.clip = audioclip;
            audio_effect2.Play();
        }
    }

    /// <summary>
    /// PlayOneShot layers the clip over whatever audio_effect is playing instead of replacing its
    /// clip.
    /// </summary>
    public void Play_OneShot(CM_SOUND _index)
    {
        AudioClip audioclip = GetAudioClip((int)_index);

        if (GameSaveLoad.instance.Get_Data().issoundfx)
        {
            audio_effect.PlayOneShot(audioclip);
        }
    }

    private void Play_Music(CM_SOUND _index, bool _isloop, AudioSource source)
    {
        AudioClip audioclip = GetAudioClip((int)_index);

        // With sound off the music still starts, but muted, so turning sound on later only needs a
        // volume change.
        if (!GameSaveLoad.instance.Get_Data().issoundfx)
            source.volume = 0f;

        source.loop = _isloop;
        source.clip = audioclip;
        source.Play();
    }

    public void Play_Music(CM_SOUND _index, bool _isloop)
    {
        Play_Music(_index, _isloop, audio_music_main);
    }

    /// <summary>
    /// True only if the main music source is playing and holds the clip for this index.
    /// </summary>
    public bool Play_MusicIsPlaying(CM_SOUND _index)
    {
        AudioClip audioclip = GetAudioClip((int)_index);

        if (audio_music_main.isPlaying && audio_music_main.clip == audioclip)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Seconds left in the current pass of the main track when it is this clip, e.g. length 120 at
    /// time 30 gives 90; otherwise 0.
    /// </summary>
    public float GetLifeTime(CM_SOUND _index)
    {
        AudioClip audioclip = GetAudioClip((int)_index);

        if (audio_music_main.isPlaying && audio_music_main.clip == audioclip)
        {
            return audio_music_main.clip.length - audio_music_main.time;
        }

        return 0.0f;
    }

    public void Play_SoundOn()
    {
        audio_music_main.volume = 1.0f;
    }

    /// <summary>
    /// Stops the first effect source and mutes the main music without stopping it, so Play_SoundOn
    /// resumes it at full volume.
    /// </summary>
    public void Play_SoundOff()
    {
        Stop_Sound();
        audio_music_main.volume = 0.0f;
    }

    public void Stop_Sound()
    {
        audio_effect.Stop();
    }

    public void Stop_Sound2()
    {
        audio_effect2.Stop();
    }

    public void Stop_Music()
    {
        audio_music_main.Stop();
    }

    /// <summary>
    /// Only audio_effect and the main music source are affected; audio_effect2 and the other music
    /// source keep their state.
    /// </summary>
    public void Pause_Play()
    {
        audio_effect.Pause();
        audio_music_main.Pause();
    }

    public void Stop_ALLPlay()
    {
        audio_effect.Stop();
        audio_music_main.Stop();
    }
}
