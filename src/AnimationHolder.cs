/*
 * Keeps a persistent object and, over successive frames, adds every AnimationClip under
 * Resources/animation to the Animation found on the object named AnimationHolder, keyed by clip
 * name.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Animation holder.
/// 
/// Animationを保持しておくオブジェクトのスクリプト
/// AnimationHolder.prefab 参照
/// </summary>


public class AnimationHolder : MonoBehaviour
{
    private Animation _animation;
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        _animation = GameObject.Find("AnimationHolder").GetComponent<Animation>();
        StartCoroutine(Load(_animation));
    }

    // ロードを行うコルーチン
    private IEnumerator Load(Animation animation)
    {
        Object[] objs = Resources.LoadAll("animation", typeof(AnimationClip));

        int i = 0;
        while (i < objs.Length)
        {
            animation.AddClip((AnimationClip)objs[i], objs[i].name);
            // Adds one clip per frame, so a large folder does not stall a single frame.
            yield return null;
            i++;
        }
        yield return null;
    }
}
