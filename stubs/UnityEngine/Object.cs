// Stand-in for the Unity engine's Object, GameObject, Component, Behaviour and MonoBehaviour:
// not the engine, only what the game's scripts call, so that they run on the frame loop (FrameLoop.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Equality, cloning, destruction and coroutine entry points for the game's scripts; Destroy
    /// marks an object at once, so it compares equal to null straight away, unlike Unity, which
    /// holds off destruction until after the current Update loop.
    /// </summary>
    public class Object
    {
        bool destroyed;

        public string name { get; set; }

        internal bool IsDestroyed { get { return destroyed; } }

        // A destroyed object compares equal to null and tests false, as in the engine.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) { return IsNull(a) && IsNull(b); }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name ?? GetType().Name; }

        public static Object Instantiate(Object original) { return Clone(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Clone(original);
            GameObject go = copy is GameObject ? (GameObject)copy : ((Component)copy).gameObject;
            go.transform.position = position;
            go.transform.rotation = rotation;
            return copy;
        }

        // A new object of the same kind, carrying copies of its components and their field values.
        static Object Clone(Object original)
        {
            if (original is GameObject) { return ((GameObject)original).CloneTree(null, new Dictionary<Object, Object>()); }
            if (original is Component)
            {
                Component c = (Component)original;
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                c.gameObject.CloneTree(null, map);
                return map[c];
            }
            Object o = (Object)original.MemberwiseClone();
            return o;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float delay)
        {
            if (IsNull(obj)) { return; }
            if (delay > 0f) { FrameLoop.After(delay, delegate { Destroy(obj, 0f); }); return; }
            obj.MarkDestroyed();
        }
        public static void DestroyImmediate(Object obj) { Destroy(obj, 0f); }

        internal virtual void MarkDestroyed() { destroyed = true; }

        // Scenes are not loaded here, so nothing is unloaded; the call is kept for the scripts.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }

        internal override void MarkDestroyed()
        {
            base.MarkDestroyed();
            if (owner != null) { owner.components.Remove(this); }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it runs no code here, unlike Unity, whose enabled property
        /// calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return FrameLoop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FrameLoop.FindMethod(GetType(), methodName);
            object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
            return FrameLoop.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }
        public void StopCoroutine(string methodName) { FrameLoop.StopCoroutine(this, methodName); }
        public void StopCoroutine(IEnumerator routine) { FrameLoop.StopCoroutine(routine); }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;
        internal bool done;
        internal float waitUntil;
        internal Coroutine waitingFor;
        internal int startedFrame;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always true, unlike Unity, which reports whether the operation has finished.
        /// </summary>
        public bool isDone { get { return true; } }
    }
}
