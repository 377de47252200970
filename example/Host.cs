/*
 * Drives the game from typed commands. Boot subscribes OnSceneLoaded, builds the boot objects,
 * asks for Scene_Main and steps one frame. From then on, each scene load is sent by name to the
 * builder for that scene. Run turns one typed line into event-system calls or Frames, OperatorSdk
 * and UI calls, then steps a frame, using Find and Send as helpers. Boot has to run before any
 * Run, because only Boot creates the boot objects and wires the scene handler.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Example
{
    // Unity's part: the boot scene's objects, the scene the game asks for when it loads one, and
    // the typed input (clicks, keys, waiting, focus) turned into engine events and frames.
    public static class Host
    {
        public static void Boot()
        {
            Frames.Reset();
            // Removing before adding keeps one subscription when Boot runs more than once.
            // Removing a handler that was never added does nothing, and without this line a second
            // Boot would build every scene twice.
            SceneManager.sceneLoaded -= OnSceneLoaded;
            SceneManager.sceneLoaded += OnSceneLoaded;
            // The boot objects exist before Scene_Main is asked for, so they are already present
            // when the first scene's builder runs.
            BuildBoot();
            Application.LoadLevel("Scene_Main");
            Frames.Step();
        }

        // The first scene: the game's entry, the profile with its save and tables, the SDK's
        // message receiver and the sound player, all kept across scene loads by their own Awake.
        static void BuildBoot()
        {
            new GameObject("GameInterface").AddComponent<GameInterface>();
            GameObject player = Ui.Root("PlayerScript");
            player.AddComponent<GameDataManager>();
            player.AddComponent<LoadCar>();
            player.AddComponent<LoadRole>();
            player.AddComponent<LoadCarUpLv>();
            player.AddComponent<LoadCarGaiLv>();
            player.AddComponent<LoadTaskInfo>();
            player.AddComponent<LoadTaoZhuang>();
            player.AddComponent<LoadRoleName>();
            player.AddComponent<PlayerScript>();
            // Activated only after every component is added. Ui.Root makes it inactive, so each
            // Awake here sees all its siblings.
            player.SetActive(true);
            new GameObject("UICommunicator").AddComponent<UICommunicator>();
            GameObject sounds = Ui.Root("SetSounds");
            // The AudioSource is added and assigned in one expression while the root is still
            // inactive, so SetSounds has its source before Awake.
            sounds.AddComponent<SetSounds>().audioSource = sounds.AddComponent<AudioSource>();
            sounds.SetActive(true);
        }

        static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            switch (scene.name)
            {
                case "Scene_Main": SceneMain.Build(); break;
                case "Loading": SceneLoading.Build(); break;
                // Any name besides the two above is treated as a race map. For example, the
                // Challenge button's "1004" comes here and builds SceneRace with map "1004".
                default: SceneRace.Build(scene.name); break;
            }
        }

        // Runs one typed line, then a frame.
        public static void Run(string line)
        {
            // Split on single spaces. A missing argument throws IndexOutOfRangeException, which
            // Program's loop prints as an error.
            string[] words = line.Trim().Split(' ');
            switch (words[0])
            {
                case "click":
                    GameObject target = Find(words[1]);
                    Send(target, ExecuteEvents.pointerDownHandler);
                    Send(target, ExecuteEvents.pointerUpHandler);
                    // Down, up, then click, in the order a real press gives. Each Send builds a
                    // fresh event, and Execute reaches only that exact object, not its parents.
                    Send(target, ExecuteEvents.pointerClickHandler);
                    break;
                case "down": Send(Find(words[1]), ExecuteEvents.pointerDownHandler); break;
                case "up": Send(Find(words[1]), ExecuteEvents.pointerUpHandler); break;
                case "drag":
                    GameObject view = Find(words[1]);
                    // One event with a horizontal delta only is shared by begin, drag and end.
                    // "drag PATH -120" gives (-120, 0) to all three.
                    var delta = new PointerEventData(null) { delta = new Vector2(float.Parse(words[2]), 0) };
                    ExecuteEvents.Execute(view, delta, ExecuteEvents.beginDragHandler);
                    ExecuteEvents.Execute(view, delta, ExecuteEvents.dragHandler);
                    ExecuteEvents.Execute(view, delta, ExecuteEvents.endDragHandler);
                    break;
                // Case-insensitive, so "s" and "S" both parse. An unknown name throws
                // ArgumentException.
                case "key": Frames.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                // Returns before the trailing Step, so wait adds no frame beyond those Frames.Run
                // takes.
                case "wait": Frames.Run(float.Parse(words[1])); return;
                // Any word other than "on" turns focus off.
                case "focus": Frames.SetFocus(words[1] == "on"); break;
                // The message is "" when omitted.
                case "sdk": OperatorSdk.Send(words[1], words.Length > 2 ? words[2] : ""); break;
                case "official": UIManager.Instance.GetUIManagerPanel<XCOfficialPanel>("XCOfficialPanel").Show(); break;
                default: throw new ArgumentException("unknown command " + words[0]);
            }
            Frames.Step();
        }

        /// <summary>
        /// GameObject.Find sees only active objects, so a hidden panel's button cannot be clicked
        /// until it is shown. This throws instead of returning null so the error names the path.
        /// </summary>
        static GameObject Find(string path) =>
            GameObject.Find(path) ?? throw new ArgumentException("no active object at " + path);

        static void Send<T>(GameObject target, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler =>
            ExecuteEvents.Execute(target, new PointerEventData(null), function);
    }
}
