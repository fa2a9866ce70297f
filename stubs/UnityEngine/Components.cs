// Stand-in for the game engine's built-in components: Animation (clips by name played over
// frame time), AudioSource (play state and time over frame time), Renderer, Camera, Collider,
// ParticleSystem. Nothing is drawn or heard; each keeps the state the scripts read.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        internal bool playing;
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public bool enabled { get { return playing; } set { playing = value; } }
        public WrapMode wrapMode { get; set; } = WrapMode.Default;
    }

    /// <summary>Clips by name; a playing clip's time advances with the frames and a clip that is not looped stops at its end.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();
        readonly Queue<string> m_queue = new Queue<string>();
        public AnimationClip clip;
        public WrapMode wrapMode = WrapMode.Default;

        public AnimationState this[string name] { get { return State(name); } }
        AnimationState State(string name) { return m_states.FirstOrDefault(s => s.name == name); }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = State(newName);
            if (s == null) m_states.Add(s = new AnimationState { name = newName });
            s.clip = clip;
        }

        public bool isPlaying { get { return m_states.Any(s => s.playing); } }
        public bool IsPlaying(string name) { AnimationState s = State(name); return s != null && s.playing; }

        public bool Play() { return clip != null ? Play(clip.name) : m_states.Count > 0 && Play(m_states[0].name); }
        public bool Play(string animation)
        {
            AnimationState s = State(animation);
            if (s == null)
            {
                if (clip == null || clip.name != animation) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
                AddClip(clip, animation); s = State(animation);
            }
            foreach (AnimationState o in m_states) o.playing = false;
            m_queue.Clear();
            s.time = 0f;
            s.playing = true;
            return true;
        }
        /// <summary>
        /// fadeLength is ignored here: the clip starts at once and every other state stops, where
        /// Unity blends weights over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public AnimationState PlayQueued(string animation)
        {
            if (!isPlaying) { Play(animation); return State(animation); }
            m_queue.Enqueue(animation);
            return State(animation);
        }
        public void Stop() { foreach (AnimationState s in m_states) { s.playing = false; s.time = 0f; } m_queue.Clear(); }
        public IEnumerator GetEnumerator() { return m_states.ToList().GetEnumerator(); }

        void Update()
        {
            foreach (AnimationState s in m_states.ToArray())
            {
                if (!s.playing) continue;
                s.time += Time.deltaTime * s.speed;
                WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                if (s.length <= 0f || s.time < s.length) continue;
                // PingPong wraps back to the start just like Loop here, whereas Unity plays every
                // other pass of a PingPong clip backwards.
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong) s.time %= s.length;
                else if (mode == WrapMode.ClampForever) s.time = s.length;
                else { s.playing = false; s.time = 0f; if (m_queue.Count > 0) Play(m_queue.Dequeue()); }
            }
        }
    }

    /// <summary>Plays its clip over frame time: isPlaying and time follow the clip's length; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }
        public float time { get; set; }
        /// <summary>Every clip started on this source, one-shots too, in order.</summary>
        public readonly List<string> played = new List<string>();

        public void Play() { if (clip == null) return; time = 0f; isPlaying = true; played.Add(clip.name); }
        public void PlayOneShot(AudioClip clip) { if (clip != null) played.Add(clip.name); }
        public void Stop() { isPlaying = false; time = 0f; }
        public void Pause() { isPlaying = false; }
        void Update()
        {
            if (!isPlaying || clip == null) return;
            time += Time.deltaTime * pitch;
            if (time < clip.length) return;
            if (loop && clip.length > 0f) time %= clip.length; else { isPlaying = false; time = 0f; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_material;
        /// <summary>
        /// material and sharedMaterial give the same object here, whereas Unity's material getter
        /// first gives the renderer its own copy of the shared material.
        /// </summary>
        public Material sharedMaterial { get { return m_material ?? (m_material = new Material(name)); } set { m_material = value; } }
        public Material material { get { return sharedMaterial; } set { m_material = value; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 100f;
        float Aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }
        /// <summary>Orthographic view: the viewport's centre is the camera's position, its half height orthographicSize.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // The camera's rotation and any perspective projection are ignored, where Unity
            // applies both; at the default 960x640 screen and orthographicSize 100, p.x of 1 lands
            // 150 right of the camera (0.5 * 2 * 100 * 1.5).
            return new Vector3(c.x + (p.x - 0.5f) * 2f * orthographicSize * Aspect, c.y + (p.y - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(Screen.width > 0 ? p.x / Screen.width : 0f, Screen.height > 0 ? p.y / Screen.height : 0f, p.z));
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    /// <summary>Keeps play state only; its particles are not simulated.</summary>
    public class ParticleSystem : Component
    {
        bool m_playing;
        public bool isPlaying { get { return m_playing; } }
        public void Play() { m_playing = true; }
        public void Stop() { m_playing = false; }
        public void Clear(bool withChildren) { }
        /// <summary>
        /// Turns false as soon as Stop is called, whereas Unity's IsAlive stays true while already
        /// emitted particles are still alive.
        /// </summary>
        public bool IsAlive() { return m_playing; }
    }
}
