// Stand-in for the Unity engine's player loop (not the engine itself): Awake, OnEnable/OnDisable,
// Start, Update, Invoke, coroutines on game time, deferred Destroy and scene switches, at a fixed
// step of 1/30 s. The host builds scenes inside Build and runs the game with Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class GameLoop
    {
        /// <summary>
        /// Every frame advances game time by exactly this step, so Time.deltaTime is constant here,
        /// unlike Unity, where it is the measured length of the last frame.
        /// </summary>
        public const float Step = 1f / 30f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static bool building;

        /// <summary>Runs the game for the given seconds of game time, a frame at a time.</summary>
        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / Step); frames > 0; frames--) Frame();
        }

        /// <summary>Makes objects as a scene file would: fields are set before Awake and OnEnable run.</summary>
        public static void Build(Action builder)
        {
            int first = objects.Count;
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (GameObject obj in objects.Skip(first).Where(o => o.transform.parent == null).ToList())
                if (obj.activeInHierarchy) Activate(obj);
        }

        static void Frame()
        {
            Time.now += Step;
            Time.frameCount++;
            List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Live).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.awoken && !b.started).ToList())
                if (Running(behaviour)) { behaviour.started = true; Call(behaviour, "Start"); }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started))
                if (Running(behaviour)) Call(behaviour, "Update");
            // Invokes run after Update and are dropped only when their owner is destroyed, not
            // when its object is inactive.
            foreach (var invoke in invokes.Where(i => i.at <= Time.now + 1e-6).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner) Call(invoke.owner, invoke.method);
            }
            foreach (Coroutine coroutine in coroutines.ToList())
                if (coroutine.wakeAt <= Time.now + 1e-6 && coroutine.frame < Time.frameCount) Resume(coroutine);
            coroutines.RemoveAll(c => c.done);
            foreach (var destroy in destroys.Where(d => d.at <= Time.now + 1e-6).ToList())
            {
                destroys.Remove(destroy);
                Kill(destroy.obj);
            }
            SceneManager.EndOfFrame();
        }

        static bool Running(MonoBehaviour behaviour) => behaviour && !behaviour.doomed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static void Resume(Coroutine coroutine)
        {
            if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy) { coroutine.done = true; return; }
            coroutine.frame = Time.frameCount;
            try { coroutine.done = !coroutine.routine.MoveNext(); }
            catch (Exception e) { coroutine.done = true; Debug.LogException(e); }
            // Only WaitForSeconds delays by time; any other yielded value, null or a nested
            // IEnumerator or AsyncOperation alike, resumes the next frame, unlike Unity, which
            // waits for a nested routine or operation to finish first.
            if (!coroutine.done) coroutine.wakeAt = coroutine.routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }

        /// <summary>Calls a message such as Awake or Update by name, as the engine does, whatever its access.</summary>
        internal static void Call(MonoBehaviour behaviour, string method)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                // A message the type does not declare is skipped silently; for Invoke this means a
                // misspelled method name does nothing, where Unity logs that the method couldn't
                // be called.
                if (info == null) continue;
                try { info.Invoke(behaviour, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
        }

        internal static void Wake(Component component)
        {
            if (building || !(component is MonoBehaviour behaviour) || behaviour.destroyed) return;
            if (!behaviour.awoken) { behaviour.awoken = true; Call(behaviour, "Awake"); }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Call(behaviour, "OnEnable");
        }

        internal static void Sleep(Component component)
        {
            if (!building && component is MonoBehaviour behaviour && behaviour.awoken && behaviour.enabled) Call(behaviour, "OnDisable");
        }

        internal static void Activate(GameObject obj)
        {
            foreach (Component component in obj.Live.ToList()) Wake(component);
            foreach (Transform child in obj.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        /// <summary>OnDisable on what was active; the coroutines of its behaviours stop.</summary>
        internal static void Deactivate(GameObject obj)
        {
            if (!obj.activeInHierarchy) return;
            foreach (Component component in obj.Live.ToList()) Sleep(component);
            foreach (Transform child in obj.transform.children.ToList()) Deactivate(child.gameObject);
            coroutines.ForEach(c => c.done |= c.owner.gameObject == obj);
        }

        internal static void Kill(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject gameObject)
            {
                Deactivate(gameObject);
                gameObject.transform.SetParent(null);
                Bury(gameObject);
            }
            else if (obj is Component component)
            {
                if (component.gameObject.activeInHierarchy) Sleep(component);
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        static void Bury(GameObject obj)
        {
            obj.destroyed = true;
            objects.Remove(obj);
            obj.components.ForEach(c => c.destroyed = true);
            obj.transform.children.ForEach(c => Bury(c.gameObject));
        }

        internal static void Unload()
        {
            foreach (GameObject obj in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Kill(obj);
        }
    }

    public static class Time
    {
        internal static double now;
        public static int frameCount;
        public static float deltaTime => GameLoop.Step;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }
}
