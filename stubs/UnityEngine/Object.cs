// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform). No renderer or physics: objects, components, the
// hierarchy, messages by name and the script life cycle, driven by EngineHost.RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        static int s_nextId = 1;
        int m_id = s_nextId++;
        string m_name = "";
        internal bool m_destroyed;
        internal bool m_keepOnLoad;

        public virtual string name { get { return m_name; } set { m_name = value; } }
        internal void NewId() { m_id = s_nextId++; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return m_id; }

        /// <summary>Inside a frame the object goes at the frame's end, as in the engine; outside one at once.</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f || EngineHost.InFrame) EngineHost.QueueDestroy(obj, t);
            else DestroyImmediate(obj);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Transform tr) tr.gameObject.DestroyNow();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.m_destroyed = true;
        }
        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.m_keepOnLoad = true;
            else target.m_keepOnLoad = true;
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.Objects)
            {
                if (!go.active) continue;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, rotation); }
        static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component comp)
            {
                GameObject copy = (GameObject)Instantiate(comp.gameObject, position, rotation);
                // When the GameObject has several components of this type, the first one on the
                // copy is returned. Unity returns the copy of the very component passed in.
                return copy.GetComponent(comp.GetType());
            }
            if (original is GameObject go)
            {
                GameObject copy = go.CloneTree(null);
                copy.name = go.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                return copy;
            }
            Object clone = (Object)original.MemberwiseClone();
            clone.NewId();
            clone.name = original.name + "(Clone)";
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        bool m_active = true;
        bool m_awakened;
        Transform m_transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_transform = new Transform();
            AttachComponent(m_transform);
            EngineHost.Register(this);
            m_awakened = true;
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>The object's own flag (the engine of this era has no hierarchy activation).</summary>
        public bool active
        {
            get { return m_active; }
            set
            {
                if (m_active == value || m_destroyed) return;
                m_active = value;
                foreach (Component c in m_components.ToArray())
                {
                    if (!(c is Behaviour b)) continue;
                    if (value) { EngineHost.AwakeIfNeeded(b); if (b.enabled) EngineHost.Message(b, "OnEnable"); }
                    else if (b.enabled && b.m_awake) EngineHost.Message(b, "OnDisable");
                }
            }
        }
        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.Children) child.gameObject.SetActiveRecursively(state);
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains('/'))
            {
                string[] parts = name.TrimStart('/').Split('/');
                foreach (GameObject go in EngineHost.Objects)
                {
                    if (!go.m_active || go.transform.parent != null || go.name != parts[0]) continue;
                    Transform t = go.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) return go;
                    if (t != null && t.gameObject.m_active) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineHost.Objects)
                if (go.m_active && go.name == name) return go;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = EngineHost.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: the class named '" + className + "' could not be found."); return null; }
            return AddComponent(t);
        }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_transform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(c);
            if (c is Behaviour b && m_awakened && m_active)
            {
                EngineHost.AwakeIfNeeded(b);
                if (b.enabled && !IsNull(b)) EngineHost.Message(b, "OnEnable");
            }
            return c;
        }
        void AttachComponent(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is Behaviour b) EngineHost.Track(b);
        }
        internal void RemoveComponent(Component c, bool disable = true)
        {
            if (c is Behaviour b && b.m_awake)
            {
                if (disable && m_active && b.enabled) EngineHost.Message(b, "OnDisable");
                EngineHost.Message(b, "OnDestroy");
            }
            m_components.Remove(c);
            c.m_destroyed = true;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type) return c;
            return null;
        }
        public Component[] GetComponents(Type type) { return m_components.Where(type.IsInstanceOfType).ToArray(); }
        public T[] GetComponents<T>() where T : Component { return m_components.OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }
        void CollectInChildren<T>(List<T> list, bool includeInactive) where T : Component
        {
            if (!m_active && !includeInactive) return;
            list.AddRange(m_components.OfType<T>());
            foreach (Transform child in transform.Children) child.gameObject.CollectInChildren(list, includeInactive);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour mb && !IsNull(mb)) received |= EngineHost.Message(mb, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        /// <summary>OnDisable reaches every behaviour of the tree before any component goes, as in the engine.</summary>
        internal void DisableTree()
        {
            foreach (Transform child in transform.Children.ToArray()) child.gameObject.DisableTree();
            foreach (Component c in m_components.ToArray())
                if (c is Behaviour b && b.m_awake && m_active && b.enabled) EngineHost.Message(b, "OnDisable");
        }
        internal void DestroyNow(bool disabled = false)
        {
            if (m_destroyed) return;
            if (!disabled) DisableTree();
            foreach (Transform child in transform.Children.ToArray()) child.gameObject.DestroyNow(true);
            foreach (Component c in m_components.ToArray())
                if (!(c is Transform)) RemoveComponent(c, false);
            if (transform.parent != null) transform.parent = null;
            m_transform.m_destroyed = true;
            m_destroyed = true;
            EngineHost.Unregister(this);
        }

        /// <summary>Copies this object, its components and children; references inside the copied tree point at the copies.</summary>
        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            bool top = map == null;
            map = map ?? new Dictionary<Object, Object>();
            var copy = new GameObject(name) { tag = tag, layer = layer };
            copy.m_awakened = false;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in m_components)
            {
                if (c is Transform) continue;
                // Every field, private and non-serialized ones too, is copied as is, so a list or
                // other reference-type field is shared by the original and the copy. Unity's
                // Instantiate copies only serialized fields, gives the copy its own lists, and
                // leaves other fields at their initial values.
                var cc = (Component)EngineHost.ShallowCopy(c);
                copy.AttachComponent(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.Children)
                child.gameObject.CloneTree(map).transform.SetParent(copy.transform, false);
            copy.m_active = m_active;
            if (top)
            {
                foreach (Object o in map.Values) if (o is Component cc && !(cc is Transform)) EngineHost.Remap(cc, map);
                copy.AwakeTree();
            }
            return copy;
        }
        void AwakeTree()
        {
            m_awakened = true;
            if (m_active)
                foreach (Component c in m_components.ToArray())
                    if (c is Behaviour b) { EngineHost.AwakeIfNeeded(b); if (b.enabled) EngineHost.Message(b, "OnEnable"); }
            foreach (Transform child in transform.Children) child.gameObject.AwakeTree();
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject?.transform; } }
        public override string name { get { return m_gameObject != null ? m_gameObject.name : base.name; } set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
        public Component[] GetComponents(Type type) { return m_gameObject.GetComponents(type); }
        public T[] GetComponentsInChildren<T>() where T : Component { return m_gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }

        public Animation animation { get { return m_gameObject.animation; } }
        public AudioSource audio { get { return m_gameObject.audio; } }
        public Renderer renderer { get { return m_gameObject.renderer; } }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool m_awake;
        internal bool m_started;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (m_gameObject == null || !m_gameObject.active || !m_awake) return;
                EngineHost.Message(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        internal IEnumerable<Transform> Children { get { return m_children; } }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            m_parent?.m_children.Remove(this);
            m_parent = p;
            p?.m_children.Add(this);
            // With worldPositionStays only the world position is kept. Rotation and scale stay as
            // local values, so the world rotation and scale change with the new parent, unlike
            // Unity, which keeps all three.
            if (worldPositionStays) position = world;
        }
        public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }

        /// <summary>World position: the parent's position plus the local offset scaled by the parents' scale (rotation is not composed).</summary>
        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
            set
            {
                if (m_parent == null) { localPosition = value; return; }
                Vector3 s = m_parent.lossyScale, d = value - m_parent.position;
                localPosition = new Vector3(s.x != 0 ? d.x / s.x : d.x, s.y != 0 ? d.y / s.y : d.y, s.z != 0 ? d.z / s.z : d.z);
            }
        }
        public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }
        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public int childCount { get { return m_children.Count; } }
        public int GetChildCount() { return m_children.Count; }
        public Transform GetChild(int index) { return m_children[index]; }
        public Transform FindChild(string name) { return Find(name); }
        /// <summary>A direct child by name, or a path such as "a/b" down the tree.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.m_children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public IEnumerator GetEnumerator() { return m_children.ToList().GetEnumerator(); }

        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir);
        }
    }
}
