// Engine stand-in (Unity): objects, game objects, components, transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model: objects that test false once destroyed, game objects that
    /// hold a transform and a list of components, transform parenting with world and local
    /// position, rotation and scale, and the Invoke and coroutine calls of MonoBehaviour, which
    /// hand their work to the Engine class. Activation changes, added components and re-parenting
    /// call into Engine, which runs the Awake, OnEnable and OnDisable calls.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public enum Space { World, Self }

    public class Object
    {
        [NonSerialized] string m_Name = "";
        [NonSerialized] internal bool destroyed;

        public string name
        {
            get => this is Component c ? ((Object)c.gameObject).m_Name : m_Name;
            set { if (this is Component c) ((Object)c.gameObject).m_Name = value; else m_Name = value; }
        }

        // Like Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a ? !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o is null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal virtual Object CloneAsset() => (Object)MemberwiseClone();

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity accepts only root objects here and warns for any other; this stub keeps the
            // whole tree of any object by marking its root.
            if (go) go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, false, null, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent, false, null, default);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Engine.Instantiate(original, parent, worldPositionStays, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Instantiate(original, parent, false, position, rotation);

        // Active objects only, as in Unity.
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Cast<Object>().Prepend(g).Prepend(g.transform)).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        [NonSerialized] internal bool m_Active = true, isAsset, kept;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            isAsset = parent != null ? parent.gameObject.isAsset : Engine.assetDepth > 0;
            m_Transform = new Transform { m_GO = this };
            if (!isAsset) Engine.objects.Add(this);
            if (parent != null) m_Transform.SetParent(parent, false);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is taken as a tag here, where Unity throws for a tag that is not defined in
        /// its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => !isAsset && !destroyed && m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == m_Active) return;
            bool was = activeInHierarchy;
            if (!value && was) Engine.Deactivating(this);
            m_Active = value;
            if (value && activeInHierarchy) Engine.Activated(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Engine.AddComponent(this, type);

        // Scenes are not written: a component asked for and not there is made.
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        /// <summary>
        /// Where Unity returns null for a missing component, this stub adds one of any concrete
        /// component type, running its Awake when the object is active, so null comes back only for
        /// types that are abstract or not components.
        /// </summary>
        public Component GetComponent(Type type)
        {
            if (type == typeof(RectTransform)) return Rect();
            if (type.IsInstanceOfType(m_Transform)) return m_Transform;
            Component c = comps.FirstOrDefault(x => type.IsInstanceOfType(x) && !x.destroyed);
            if (c == null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform)) c = AddComponent(type);
            return c;
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject g in Tree(false))
                foreach (Component c in g.comps)
                    if (c is T t && !c.destroyed) return t;
            // When no object in the tree has one, this falls back on GetComponent, so a missing
            // component is added to this object instead of the null Unity gives.
            return GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree(includeInactive).SelectMany(g => g.comps.Where(c => !c.destroyed).Cast<object>().Prepend(g.transform)).OfType<T>().ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset) yield break;
            yield return this;
            foreach (Transform ch in m_Transform.children.ToArray())
                if (includeInactive || ch.gameObject.m_Active)
                    foreach (GameObject g in ch.gameObject.Tree(includeInactive)) yield return g;
        }

        // Unity swaps the Transform for a RectTransform when one is asked for.
        internal RectTransform Rect()
        {
            if (m_Transform is RectTransform r) return r;
            Transform t = m_Transform;
            r = new RectTransform { m_GO = this, lp = t.lp, lr = t.lr, ls = t.ls, m_Parent = t.m_Parent };
            if (t.m_Parent != null) t.m_Parent.children[t.m_Parent.children.IndexOf(t)] = r;
            foreach (Transform c in t.children) { c.m_Parent = r; r.children.Add(c); }
            t.destroyed = true;
            m_Transform = r;
            return r;
        }

        // Finds an active object by name, or by a path "a/b" from a root object.
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform t = g.transform;
                int i = parts.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--) t = t.parent;
                if (i < 0) return g;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GO;
        [NonSerialized] internal bool awoken, started;

        public GameObject gameObject => m_GO;
        public Transform transform => m_GO.transform;
        public string tag { get => m_GO.tag; set => m_GO.tag = value; }
        public T GetComponent<T>() => m_GO.GetComponent<T>();
        public T GetComponentInChildren<T>() => m_GO.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GO.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (value == m_Enabled) return;
                m_Enabled = value;
                if (awoken && m_GO.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GO.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == (object)this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.owner == (object)this && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.coroutines.ForEach(c => { if (c.owner == (object)this && c.root == routine) c.done = true; });
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() => Engine.coroutines.ForEach(c => { if (c.owner == (object)this) c.done = true; });

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] internal Vector3 lp, ls = Vector3.one;
        [NonSerialized] internal Quaternion lr = Quaternion.identity;

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => m_Parent == null ? 0 : m_Parent.children.IndexOf(this);

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 wp = position, sc = lossyScale;
            Quaternion wr = rotation;
            bool was = m_GO.activeInHierarchy;
            if (was && p != null && !p.m_GO.activeInHierarchy) Engine.Deactivating(m_GO);
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = p == null ? sc : new Vector3(sc.x / p.lossyScale.x, sc.y / p.lossyScale.y, sc.z / p.lossyScale.z);
            }
            if (!was && m_GO.activeInHierarchy) Engine.Activated(m_GO);
        }

        // Finds a child by name or by path "a/b"; scenes are not written, so a missing one is made.
        public Transform Find(string n)
        {
            // Unity returns null when a part of the path is missing; here each missing part is
            // made as a new child, so the result is never null.
            Transform t = this;
            foreach (string part in n.Split('/'))
                t = t.children.FirstOrDefault(c => c.name == part) ?? new GameObject(part, t).transform;
            return t;
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 lossyScale => m_Parent == null ? ls : Vector3.Scale(m_Parent.lossyScale, ls);

        public Vector3 position
        {
            get => m_Parent == null ? lp : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, lp);
            set
            {
                if (m_Parent == null) { lp = value; return; }
                Vector3 d = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position), s = m_Parent.lossyScale;
                lp = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? lr : m_Parent.rotation * lr;
            set => lr = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : rotation * translation;

        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        // With centred anchors the anchored position is the local position.
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }
}
