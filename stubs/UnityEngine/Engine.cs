// Stand-in for the Unity engine (not the engine itself): the host's side of it, which registers
// and loads scenes and plays frames of 1/60 s, calling the scripts' messages by name as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public double wake; public bool stopped; }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(double at, MonoBehaviour owner, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        internal static List<(double at, Object target)> destroys = new List<(double, Object)>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool building;
        internal static int frame;
        internal static double time, realTime;

        /// <summary>The scene that is open.</summary>
        public static string Scene { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys every object and starts again from a fresh state, as a new run of the game.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            scenes.Clear(); kept.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); loads.Clear(); keys.Clear(); Physics.touching.Clear();
            frame = 0; time = realTime = 0; Time.timeScale = 1; Scene = null;
            Random.generator = new System.Random(1);
        }

        /// <summary>Presses a key for the next frame.</summary>
        public static void Press(KeyCode key) => keys.Add(key);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        internal static void Print(string message) => Console.WriteLine($"[{realTime:0.00}] {message}");

        internal static bool Known(string scene) => scenes.ContainsKey(scene);

        /// <summary>Destroys the objects that were not kept and builds the named scene, then wakes it.</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !kept.Contains(o)).ToList()) DestroyNow(go);
            int first = objects.Count;
            building = true;
            scenes[name]();
            building = false;
            Scene = name;
            Print("scene " + name + " loaded");
            foreach (var go in objects.Skip(first).ToList()) Wake(go, false);
        }

        // Awake, once, for the active components of an object and, on activation, of its children.
        internal static void Wake(GameObject go, bool children = true)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.destroyed) return;
                if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            }
            if (children) foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Send(Component target, string message, params object[] args)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length && !target.destroyed) method.Invoke(target, args);
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
                .Where(mb => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy);

        public static void Frame()
        {
            frame++;
            // Every frame advances game time by exactly timeScale/60 and realTime by 1/60, so at
            // timeScale 1, 60 frames make one second. Unity's deltaTime is the measured frame time
            // instead.
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            realTime += 1 / 60.0;

            Physics.Step();
            foreach (var mb in Live().Where(mb => !mb.started).ToList())
                if (!mb.destroyed) { mb.started = true; Send(mb, "Start"); }
            foreach (var mb in Live().Where(mb => mb.started).ToList())
                if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "Update");

            foreach (var call in invokes.Where(c => c.at <= time).ToList())
            {
                invokes.Remove(call);
                if (call.owner) Send(call.owner, call.method);
            }
            foreach (var routine in routines.ToList())
            {
                // A coroutine ends with its object's deactivation or destruction.
                if (routine.stopped || !routine.owner || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (frame >= routine.frame && time >= routine.wake) { routines.Remove(routine); Step(routine); }
            }
            foreach (var d in destroys.Where(d => d.at <= time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            foreach (var op in loads.ToList())
            {
                // An async load gains a fixed 0.3 of progress per frame, capped at 0.9, so it is
                // ready within a few frames; Unity's progress follows the real loading.
                op.progress = Math.Min(op.progress + 0.3f, 0.9f);
                if (op.progress == 0.9f && op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadScene(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            keys.Clear();
        }

        internal static void Step(Routine routine)
        {
            if (!routine.body.MoveNext()) return;
            routine.frame = frame + 1;
            // Only WaitForSeconds delays a coroutine by time here. Any other yielded value, such
            // as a nested IEnumerator or an AsyncOperation, resumes it on the next frame, whereas
            // Unity waits for those to finish.
            routine.wake = routine.body.Current is WaitForSeconds w ? time + w.seconds : 0;
            routines.Add(routine);
        }

        internal static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) if (mb.awoken) Send(mb, "OnDestroy");
                go.components.ForEach(c => c.destroyed = true);
                go.destroyed = true;
                go.transform.parent = null;
                objects.Remove(go);
                kept.Remove(go);
            }
            else
            {
                var c = (Component)target;
                if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        internal static IEnumerable<T> Active<T>() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());
    }
}
