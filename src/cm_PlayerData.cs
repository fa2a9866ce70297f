/*
 * Holds one player's movement and animation state: speed, boost, direction, record and submerge
 * timing. It also wraps Unity's legacy Animation component to switch clips while tracking the
 * current clip name in nowAniName. AniStart plays the new clip directly when the tracked clip is
 * not playing. Otherwise it crossfades only inside the last crosfadeLength seconds of the current
 * clip and drops the request before then. The percent variants start a clip frozen or reversed at
 * a given point. Check_ani_EndTime reaches the player's current clip through the global
 * BaseGame.humanObj and Game_Data.player_data.
 */
using UnityEngine;

public class cm_PlayerData {

    public float maxSpeed = 5.0f;
    public float speed;
    public float boostStartTime;
    public float boostEnergy;
    public float direction = 1.0f;
    public string nowAniName;
    public float record;
    public float submergeLength = 4.0f;
    public float submergeStart = 0.0f;
    public GameObject waterEffect=null;

    /// <summary>
    /// Restores the same values as the field initializers. waterEffect is only dereferenced here,
    /// not destroyed.
    /// </summary>
    public void init()
    {
        maxSpeed = 5.0f;
        speed = 0.0f;
        boostStartTime = 0.0f;
        boostEnergy = 0.0f;
        direction = 1.0f;
        nowAniName = null;
        record = 0.0f;
        submergeLength = 4.0f;
        submergeStart = 0.0f;

        waterEffect = null;
    }

    public bool IsAniPlaying(GameObject root)
    {
        if (root == null)
            return false;

        return root.animation.isPlaying;
    }

    public bool IsAniPlaying(GameObject root, string newAniName)
    {
        if (root == null)
            return false;

        return root.animation.IsPlaying(newAniName);
    }

    /// <summary>
    /// Returns false for a null root, or when the tracked clip is still playing and bImmediately is
    /// set. With bStoptoplay, Stop runs first, so the playing check fails and AniStart always runs.
    /// </summary>
    public bool AniStartIdle(GameObject root, string newAniName, float crosfadeLength, bool bImmediately, bool bStoptoplay)
    {
        if (root == null)
            return false;

        if(bStoptoplay) root.animation.Stop();

        if (root.animation.IsPlaying(nowAniName) && bImmediately)
            return false;

        AniStart(root, newAniName, crosfadeLength, bImmediately);

        return true;
    }

    public void AniStart(GameObject root, string newAniName, float crosfadeLength, bool bImmediately)
    {
        if (root == null)
            return;

        // Stopping every clip makes the playing check below fail, so the new clip is always played
        // directly.
        if(bImmediately)
            root.animation.Stop();

        // An empty name is only logged, and execution continues with it.
        if (newAniName.Length <= 0)
        {
            Debug.Log("nowAniName="+nowAniName+"newAniName="+newAniName);
        }

        // ------------------  만일 nowAniName 플레이 중이면 그 애니매이션을 newAniName로 crosfadeLength 시간안에 변경
        if (root.animation.IsPlaying(nowAniName) == false)
        {
            nowAniName = newAniName;
            root.animation.Play(nowAniName);
        }
        else
        {
            // Example: a 2 s clip at time 1.5 has 0.5 s left. With crosfadeLength 0.8 it
            // crossfades; with 0.3 the request is ignored and nowAniName keeps its old value.
            if (root.animation[nowAniName].length - root.animation[nowAniName].time < crosfadeLength)
            {
                root.animation.CrossFade(newAniName, crosfadeLength);
                nowAniName = newAniName;
            }
        }
    }

    public void AniStart(GameObject root, string newAniName, float crosfadeLength)
    {
        AniStart(root, newAniName, crosfadeLength, false);
    }

    public void AniStart(GameObject root, string newAniName, bool bImmediately)
    {
        AniStart(root, newAniName, 0.0f, bImmediately);
    }

    public void AniStartPercent(GameObject root, string newAniName, float percent)
    {
        float crosfadeLength;
        bool bImmediately = true;

        crosfadeLength = 0.0f;

        if (root == null)
            return;

        if(bImmediately)
            root.animation.Stop();

        // Speed 0 freezes the clip, so the pose stays at the time set below. Because Stop already
        // ran, the direct Play branch is always taken.
        root.animation[newAniName].speed = 0;
        // ------------------  만일 nowAniName 플레이 중이면 그 애니매이션을 newAniName로 crosfadeLength 시간안에 변경
        if (root.animation.IsPlaying(nowAniName) == false)
        {
            nowAniName = newAniName;
            root.animation.Play(nowAniName);
        }
        else
        {
            if (root.animation[nowAniName].length - root.animation[nowAniName].time < crosfadeLength)
            {
                root.animation.CrossFade(newAniName, crosfadeLength);
                nowAniName = newAniName;
            }
        }
       
        // percent runs 0–100 of the clip length. For example, a 2 s clip at 25 is posed at 0.5 s.
        float time = (root.animation[newAniName].length * percent) / 100.0f;
        root.animation[newAniName].time = time;
    }

    public void ReverseAniStartPercent(GameObject root, string newAniName, float percent)
    {
        float crosfadeLength;
        bool bImmediately = true;

        crosfadeLength = 0.0f;

        if (root == null)
            return;

        if (bImmediately)
            root.animation.Stop();

        // Plays the clip backwards at three times normal speed, from percent of its length.
        root.animation[newAniName].speed = -3f;
        // ------------------  만일 nowAniName 플레이 중이면 그 애니매이션을 newAniName로 crosfadeLength 시간안에 변경
        if (root.animation.IsPlaying(nowAniName) == false)
        {
            nowAniName = newAniName;
            root.animation.Play(nowAniName);
        }
        else 
        {
            if (root.animation[nowAniName].length - root.animation[nowAniName].time < crosfadeLength)
            {
                root.animation.CrossFade(newAniName, crosfadeLength);
                nowAniName = newAniName;
            }
        }

        // Example: a 2 s clip at percent 50 starts at 1 s and, at speed -3, reaches the start in
        // about 0.33 s.
        root.animation[newAniName].time = (root.animation[newAniName].length * percent) / 100.0f;
    }

    #region chrcheck===========
    /// <summary>
    /// Both indexes must be valid for BaseGame.humanObj and Game_Data.player_data, and the player's
    /// nowAniName must name a clip on that body.
    /// </summary>
    public bool Check_ani_EndTime(int _chrindex, float _time)
    {
        AnimationState _curAni = BaseGame.humanObj[_chrindex]._body.animation[Game_Data.player_data[_chrindex].nowAniName];

        // True when less than _time seconds remain or the clip is at time 0. The time is then
        // moved back one length and clamped at 0. Example: length 2, time 1.9, _time 0.2 gives
        // -0.1, which is clamped to 0.
        if (_curAni.length - _curAni.time < _time || _curAni.time == 0)
        {
            _curAni.time -= _curAni.length;
            if (_curAni.time < 0)
            {
                _curAni.time = 0;
            }

            return true;
        }
        else return false;
    }
    #endregion
}
