// Stand-in for the Unity engine's GameObject: a named, tagged holder of components in a transform tree.
// The engine's scene is the list of live objects that Find and FindGameObjectWithTag search.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        bool activeSelfFlag = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            all.Add(this);
        }

        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                if (IsDestroyed || !activeSelfFlag) { return false; }
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        /// <summary>
        /// Only sets the flag and wakes what has not yet woken; no OnDisable is sent on
        /// deactivating and OnEnable is not sent again on reactivating, unlike Unity, which sends
        /// both each time.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelfFlag = value;
            WakeUp();
        }
        public void SetActiveRecursively(bool state)
        {
            activeSelfFlag = state;
            foreach (Transform child in transform.children) { child.gameObject.SetActiveRecursively(state); }
            WakeUp();
        }

        // A behaviour wakes (Awake, then OnEnable) the first time its object is active in the scene.
        internal void WakeUp()
        {
            if (!activeInHierarchy) { return; }
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.awoken)
                {
                    mb.awoken = true;
                    FrameLoop.Send(mb, "Awake");
                    FrameLoop.Send(mb, "OnEnable");
                }
            }
            foreach (Transform child in transform.children.ToArray()) { child.gameObject.WakeUp(); }
        }

        void Attach(Component c)
        {
            c.owner = this;
            c.name = name;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            WakeUp();
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) { if (type.IsInstanceOfType(c)) { return c; } }
            return null;
        }
        public T GetComponentInChildren<T>() where T : class
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }
        /// <summary>
        /// Inactive children and their components are collected too, where Unity's default call
        /// skips inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }
        void Collect<T>(List<T> found) where T : class
        {
            foreach (Component c in components) { if (c is T) { found.Add(c as T); } }
            foreach (Transform child in transform.children) { child.gameObject.Collect(found); }
        }

        /// <summary>
        /// Matches the whole name only; Unity's Find also takes a slash-separated path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Live()) { if (go.name == name && go.activeInHierarchy) { return go; } }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Live()) { if (go.tag == tag && go.activeInHierarchy) { return go; } }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Live()) { if (go.tag == tag && go.activeInHierarchy) { found.Add(go); } }
            return found.ToArray();
        }

        internal static List<GameObject> Live()
        {
            all.RemoveAll(delegate(GameObject go) { return go.IsDestroyed; });
            return new List<GameObject>(all);
        }

        /// <summary>
        /// Neither OnDisable nor OnDestroy is sent to the behaviours, unlike Unity.
        /// </summary>
        internal override void MarkDestroyed()
        {
            base.MarkDestroyed();
            foreach (Component c in components.ToArray()) { c.MarkDestroyed(); }
            foreach (Transform child in new List<Transform>(transform.children)) { child.gameObject.MarkDestroyed(); }
            if (transform.parent != null) { transform.parent.children.Remove(transform); }
        }

        // Copies this object, its components (field by field) and its children; references between
        // the copied objects are pointed at the copies, as the engine does when it instantiates.
        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.activeSelfFlag = activeSelfFlag;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.CopyFrom(transform);
            if (parent != null) { copy.transform.parent = parent; }
            List<Component> copied = new List<Component>();
            foreach (Component c in components)
            {
                if (c is Transform) { continue; }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                CopyFields(c, cc);
                if (cc is MonoBehaviour)
                {
                    ((MonoBehaviour)cc).awoken = false;
                    ((MonoBehaviour)cc).started = false;
                }
                copy.Attach(cc);
                cc.name = c.name;
                map[c] = cc;
                copied.Add(cc);
            }
            foreach (Transform child in transform.children) { child.gameObject.CloneTree(copy.transform, map); }
            if (parent == null)
            {
                foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                {
                    if (pair.Value is Component && !(pair.Value is Transform)) { Remap((Component)pair.Value, map); }
                }
                copy.WakeUp();
            }
            return copy;
        }

        /// <summary>
        /// Every instance field is copied, private and non-serialized ones too, and arrays and
        /// lists are shared with the original; Unity's Instantiate copies only serialized fields
        /// and gives the copy its own arrays and lists.
        /// </summary>
        static void CopyFields(object from, object to)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, f.GetValue(from));
                }
            }
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object v = f.GetValue(c) as Object;
                    if (!ReferenceEquals(v, null) && map.ContainsKey(v)) { f.SetValue(c, map[v]); }
                }
            }
        }
    }
}
