// The host's part of the engine stand-in: one call advances a frame. It moves Time on, runs Start on new
// behaviours, Update on active ones, resumes coroutines and fires what waits on time (EZ GUI animations too).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class FrameLoop
    {
        public const float kDefaultDeltaTime = 1f / 30f;

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();

        // Called once a frame after the behaviours have updated; the EZ GUI stand-in's animations hang here.
        public static event Action LateFrame;

        public static void Step() { Step(kDefaultDeltaTime); }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            Time.frameCount++;

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.Live())
            {
                if (!go.activeInHierarchy) { continue; }
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.enabled) { behaviours.Add(mb); }
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.started && !mb.IsDestroyed)
                {
                    mb.started = true;
                    object result = Send(mb, "Start");
                    if (result is IEnumerator) { StartCoroutine(mb, (IEnumerator)result, "Start"); }
                }
            }
            // Only Start and Update are sent in a step; the engine's LateUpdate and FixedUpdate
            // messages are not.
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.IsDestroyed && mb.gameObject.activeInHierarchy) { Send(mb, "Update"); }
            }

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) { continue; }
                if (co.owner.IsDestroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.startedFrame == Time.frameCount) { continue; }
                if (co.waitingFor != null && !co.waitingFor.done) { continue; }
                if (Time.time < co.waitUntil) { continue; }
                Advance(co);
            }
            coroutines.RemoveAll(delegate(Coroutine co) { return co.done; });

            foreach (KeyValuePair<float, Action> timer in timers.ToArray())
            {
                if (Time.time >= timer.Key)
                {
                    timers.Remove(timer);
                    timer.Value();
                }
            }

            if (LateFrame != null) { LateFrame(); }
        }

        // Runs frames until the given seconds of game time have passed.
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end) { Step(); }
        }

        internal static void After(float seconds, Action action)
        {
            timers.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            co.methodName = methodName;
            co.startedFrame = Time.frameCount;
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the routine to its next yield and notes what it waits for.
        static void Advance(Coroutine co)
        {
            co.waitingFor = null;
            co.waitUntil = 0f;
            if (!co.routine.MoveNext()) { co.done = true; return; }
            object yielded = co.routine.Current;
            // Only WaitForSeconds, a Coroutine or a nested enumerator is waited on; any other
            // yield, WaitForEndOfFrame included, resumes on the next frame, where Unity runs it at
            // the end of the current one.
            if (yielded is WaitForSeconds) { co.waitUntil = Time.time + ((WaitForSeconds)yielded).seconds; }
            else if (yielded is Coroutine) { co.waitingFor = (Coroutine)yielded; }
            else if (yielded is IEnumerator) { co.waitingFor = StartCoroutine(co.owner, (IEnumerator)yielded, null); }
        }

        internal static void StopCoroutine(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == owner && co.methodName == methodName) { co.done = true; }
            }
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines) { if (co.routine == routine) { co.done = true; } }
        }

        // Calls a message method (Awake, Start, Update...) by name, public or not, as the engine does.
        internal static object Send(Component target, string methodName)
        {
            MethodInfo m = FindMethod(target.GetType(), methodName);
            if (m == null || m.GetParameters().Length != 0) { return null; }
            try
            {
                return m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                // The behaviour's exception escapes Step and ends the frame there, where Unity
                // logs it and goes on with the other behaviours.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        internal static MethodInfo FindMethod(Type type, string methodName)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == methodName) { return m; }
                }
            }
            return null;
        }
    }
}
