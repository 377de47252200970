// Stand-in for Unity's player loop, the part of the engine that runs frames: Start before the
// first Update, FixedUpdate, Update, Invoke, coroutines, LateUpdate, deferred Destroy, scene
// loads and messages sent from the operator SDK (UnitySendMessage). Frames.Step, PressKey,
// SetFocus and Reset are stand-in-only: the example and the tests drive the game with them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Frames
    {
        public const float FrameTime = 1f / 30f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(float at, Action action)> timers = new List<(float, Action)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Queue<Action> messages = new Queue<Action>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string pendingLevel;
        internal static int loadingAsset, suspend;
        static float fixedTime;

        // Runs one frame of dt unscaled seconds.
        public static void Step(float dt = FrameTime)
        {
            if (pendingLevel != null) LoadPendingLevel();
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            if (Time.frameCount == 1) OperatorSdk.Started();
            while (messages.Count > 0) messages.Dequeue()();

            foreach (MonoBehaviour mb in Live())
                if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
                Each("FixedUpdate");
            Each("Update");
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
                if (invokes.Remove(inv) && !inv.owner.destroyed) Call(inv.owner, inv.method);
            foreach (var timer in timers.Where(i => i.at <= Time.time).ToList())
                if (timers.Remove(timer)) timer.action();
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && coroutines.Contains(co) && Ready(co)) Resume(co);
            Each("LateUpdate");
            keysDown.Clear();
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        // Runs frames for the given unscaled seconds.
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Step();
        }

        // The key reads as pressed (Input.GetKeyDown) during the next frame.
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        // The host's focus events: leaving the game (false) and coming back (true).
        public static void SetFocus(bool focus)
        {
            foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationFocus", focus);
        }

        // Destroys every object and clears time, input and queued work (between tests).
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); timers.Clear(); destroyQueue.Clear();
            messages.Clear(); keysDown.Clear();
            pendingLevel = null; fixedTime = 0;
            Time.time = 0; Time.timeScale = 1; Time.frameCount = 0;
            Application.loadedLevelName = ""; Application.hasQuit = false;
            OperatorSdk.Reset();
        }

        internal static void Later(float seconds, Action action) => timers.Add((Time.time + seconds, action));
        internal static void Post(Action message) => messages.Enqueue(message);

        static List<MonoBehaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, method);
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationQuit");
        }

        static void LoadPendingLevel()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            Application.loadedLevelName = level;
            SceneManager.RaiseLoaded(level);
        }

        internal static void Activate(GameObject root)
        {
            foreach (Transform t in root.transform.SelfAndDescendants())
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Activate(mb);
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.gameObject.activeInHierarchy || mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Deactivated(List<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                coroutines.RemoveAll(c => c.owner == (object)mb);
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
            }
        }

        /// <summary>
        /// Destroying a Transform in this stub destroys its whole GameObject, whereas Unity refuses
        /// to destroy a Transform and logs an error.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                List<MonoBehaviour> live = go.activeInHierarchy ? go.components.OfType<MonoBehaviour>().ToList() : new List<MonoBehaviour>();
                Deactivated(live);
                foreach (Component c in go.components.ToList()) Remove(c);
                go.destroyed = true;
                go.transform.parentTransform?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Deactivated(new List<MonoBehaviour> { mb });
                Remove(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Remove(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) Call(mb, "OnDestroy");
                coroutines.RemoveAll(co => co.owner == (object)mb);
                invokes.RemoveAll(i => i.owner == (object)mb);
            }
            c.destroyed = true;
        }

        static bool Ready(Coroutine co)
        {
            if (co.frame == Time.frameCount) return false;
            // Any other yielded value, null included, resumes at the next frame's coroutine pass
            // after Update; Unity instead resumes WaitForFixedUpdate after FixedUpdate and
            // WaitForEndOfFrame at the end of the frame.
            switch (co.waitFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt;
                case WWW www: return www.isDone;
                case Coroutine inner: return inner.done || !coroutines.Contains(inner);
                default: return true;
            }
        }

        internal static void Resume(Coroutine co)
        {
            if (!co.routine.MoveNext()) { co.done = true; coroutines.Remove(co); return; }
            co.frame = Time.frameCount;
            object wait = co.routine.Current;
            if (wait is IEnumerator nested) wait = co.owner.StartCoroutine(nested);
            if (wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            co.waitFor = wait;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Calls a message method by name on the behaviour or its base classes, any visibility.
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            if (!methods.TryGetValue((mb.GetType(), name), out MethodInfo m))
            {
                for (Type t = mb.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(mb.GetType(), name)] = m;
            }
            if (m == null) return;
            object[] pass = m.GetParameters().Length == 0 ? null : new[] { args.Length > 0 ? args[0] : null };
            // An exception from a message method leaves Step, or whichever call got here, so the
            // rest of the frame is skipped; Unity logs the exception and goes on with the other
            // scripts.
            try { m.Invoke(mb, pass); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
