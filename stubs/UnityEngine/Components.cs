// Stand-in for the game engine's built-in components: Animation (clips by name played over
// frame time), AudioSource (play state and time over frame time), Renderer, Camera, Collider,
// ParticleSystem. Nothing is drawn or heard; each keeps the state the scripts read.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationState
    {
        internal bool playing;
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public bool enabled { get { return playing; } set { playing = value; } }
        public WrapMode wrapMode { get; set; } = WrapMode.Default;
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
    }

    /// <summary>Clips by name; a playing clip's time advances with the frames and a clip that is not looped stops at its end.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();
        readonly Queue<string> m_queue = new Queue<string>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode = WrapMode.Default;

        public AnimationState this[string name] { get { return State(name); } }
        AnimationState State(string name) { return m_states.FirstOrDefault(s => s.name == name); }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = State(newName);
            if (s == null) m_states.Add(s = new AnimationState { name = newName });
            s.clip = clip;
        }
        public void RemoveClip(string clipName) { m_states.RemoveAll(s => s.name == clipName); }
        public int GetClipCount() { return m_states.Count; }
        public AnimationClip GetClip(string name) { return State(name)?.clip; }

        public bool isPlaying { get { return m_states.Any(s => s.playing); } }
        public bool IsPlaying(string name) { AnimationState s = State(name); return s != null && s.playing; }

        public bool Play() { return clip != null ? Play(clip.name) : m_states.Count > 0 && Play(m_states[0].name); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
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
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
        public AnimationState PlayQueued(string animation, QueueMode mode)
        {
            if (mode == QueueMode.PlayNow || !isPlaying) { Play(animation); return State(animation); }
            m_queue.Enqueue(animation);
            return State(animation);
        }
        public void Stop() { foreach (AnimationState s in m_states) { s.playing = false; s.time = 0f; } m_queue.Clear(); }
        public void Stop(string name) { AnimationState s = State(name); if (s != null) { s.playing = false; s.time = 0f; } }
        public void Sample() { }
        public IEnumerator GetEnumerator() { return m_states.ToList().GetEnumerator(); }

        void Update()
        {
            foreach (AnimationState s in m_states.ToArray())
            {
                if (!s.playing) continue;
                s.time += Time.deltaTime * s.speed;
                WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                if (s.length <= 0f || s.time < s.length) continue;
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
        public bool mute;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        public float time { get; set; }
        /// <summary>Every clip started on this source, one-shots too, in order.</summary>
        public readonly List<string> played = new List<string>();

        public void Play() { if (clip == null) return; time = 0f; isPlaying = true; played.Add(clip.name); }
        public void PlayOneShot(AudioClip clip) { if (clip != null) played.Add(clip.name); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { PlayOneShot(clip); }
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
        public Material sharedMaterial { get { return m_material ?? (m_material = new Material(name)); } set { m_material = value; } }
        public Material material { get { return sharedMaterial; } set { m_material = value; } }
        public Material[] materials { get { return new[] { material }; } set { m_material = value.Length > 0 ? value[0] : null; } }
    }
    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 100f;
        public float fieldOfView = 60f;
        public bool orthographic = true;
        public float depth;
        public int cullingMask = -1;
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
        float Aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }
        /// <summary>Orthographic view: the viewport's centre is the camera's position, its half height orthographicSize.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2f * orthographicSize * Aspect, c.y + (p.y - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(Screen.width > 0 ? p.x / Screen.width : 0f, Screen.height > 0 ? p.y / Screen.height : 0f, p.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float vx = (p.x - c.x) / (2f * orthographicSize * Aspect) + 0.5f, vy = (p.y - c.y) / (2f * orthographicSize) + 0.5f;
            return new Vector3(vx * Screen.width, vy * Screen.height, p.z - c.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
    }
    public class SphereCollider : Collider { public float radius = 0.5f; }

    /// <summary>Keeps play state only; its particles are not simulated.</summary>
    public class ParticleSystem : Component
    {
        bool m_playing;
        public bool isPlaying { get { return m_playing; } }
        public bool isStopped { get { return !m_playing; } }
        public void Play() { m_playing = true; }
        public void Play(bool withChildren) { m_playing = true; }
        public void Stop() { m_playing = false; }
        public void Stop(bool withChildren) { m_playing = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public bool IsAlive() { return m_playing; }
        public bool IsAlive(bool withChildren) { return m_playing; }
    }
}
