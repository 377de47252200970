using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does (boot scene, then Scene_Main) on a new save
// folder, and drives it with the example's typed commands.
public abstract class GameTest : IDisposable
{
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    // What the game printed (the SDK stand-in prints each call as "SDK> Name(args)").
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(Output);
        Application.persistentDataPath = SaveDir;
        Host.Boot();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Frames.Reset();
        if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
    }

    protected static PlayerScript Player => PlayerScript.GetInstance();
    protected static void Run(params string[] lines) { foreach (string line in lines) Host.Run(line); }
    protected static GameObject Find(string path) => GameObject.Find(path);
    protected static string TextAt(string path) => GameObject.Find(path).GetComponent<Text>().text;
    protected bool Printed(string text) => Output.ToString().Contains(text);
    protected static bool Active(string path) => GameObject.Find(path) != null;
    protected static T Panel<T>(string name) where T : CarUIBase => UIManager.Instance.GetUIManagerPanel<T>(name);
}
