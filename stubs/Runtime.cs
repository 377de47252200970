// Stand-in for Unity's runtime services: Time, Input, KeyCode, Screen, Debug, Application,
// SceneManagement, WaitForSeconds and UnityEvents.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None, Escape, S }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Frames.keysDown.Contains(key);
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    // Log lines go to standard error, so standard output keeps what the screen shows.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine("[log] " + message);
        public static void LogError(object message) => Console.Error.WriteLine("[error] " + message);
    }

    public static class Application
    {
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static string loadedLevelName { get; internal set; } = "";
        // Set by the host (the example or a test); defaults to a folder beside the program.
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "persistent");
        // Stand-in-only: true once the game has quit.
        public static bool hasQuit { get; internal set; }

        // Like Unity, the level loads at the start of the next frame.
        public static void LoadLevel(string name) => Frames.pendingLevel = name;

        public static void Quit()
        {
            if (hasQuit) return;
            hasQuit = true;
            Frames.Quit();
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        // Every root object, those kept with DontDestroyOnLoad included.
        public GameObject[] GetRootGameObjects() => Frames.objects.Where(g => g.transform.parent == null).ToArray();
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        // The host builds each scene's objects when it hears that the scene loaded.
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { name = Application.loadedLevelName };
        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() => listeners.Clear();
        internal UnityEventBase Copy(Func<Delegate, Delegate> remap)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = listeners.Select(remap).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}
