// Stand-in for Unity's Resources folder and its asset types. Assets are files under
// Resources/ beside the program: <path>.txt is a TextAsset, <path>.png a Sprite (a blank
// placeholder; its name is the path's last part), <path>.wav an AudioClip, and <path>.prefab a
// GameObject in this stand-in's own plain prefab format:
//   # comment
//   <path under the root, "." for the root> <0 active | 1 inactive> <component type names...>
//       [<Component>.<field>=<value or paths, comma-separated>...]
// A field that holds objects gets the objects (or their component of the field's type) at the
// listed paths, relative to the root; any other field gets the value itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Reads the size from a PNG header; answers false for anything else.
        public bool LoadImage(byte[] data)
        {
            // Only the size is read from the PNG header, with width big-endian at bytes 16-19 and
            // height at 20-23, and no pixels are kept. Unity also decodes JPEG data and loads the
            // pixels; here anything without the PNG signature gives false.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot argument is ignored in this stub, unlike Unity, whose Sprite keeps it in its
        /// pivot property.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public class AudioClip : Object { }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (cache.TryGetValue((path, type), out Object asset)) return asset;
            string file = Path.Combine(Root, path);
            string name = Path.GetFileName(path);
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
                asset = new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            else if (type.IsAssignableFrom(typeof(Sprite)) && File.Exists(file + ".png"))
                asset = new Sprite { name = name };
            else if (type.IsAssignableFrom(typeof(AudioClip)) && File.Exists(file + ".wav"))
                asset = new AudioClip { name = name };
            else if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab"))
                asset = LoadPrefab(name, File.ReadAllLines(file + ".prefab"));
            if (asset != null) cache[(path, type)] = asset;
            return asset;
        }

        static GameObject LoadPrefab(string name, string[] lines)
        {
            Frames.loadingAsset++;
            try
            {
                GameObject root = null;
                var fields = new List<(Component, string)>();
                foreach (string line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
                {
                    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    GameObject go;
                    if (words[0] == ".") go = root = new GameObject(name);
                    else
                    {
                        int cut = words[0].LastIndexOf('/');
                        Transform parent = cut < 0 ? root.transform : root.transform.Find(words[0].Substring(0, cut));
                        go = new GameObject(words[0].Substring(cut + 1));
                        go.transform.SetParent(parent, false);
                    }
                    go.activeFlag = words[1] == "0";
                    foreach (string word in words.Skip(2))
                    {
                        int dot = word.IndexOf('.');
                        if (word.Contains('=')) fields.Add(((Component)go.GetComponent(FindType(word.Substring(0, dot))), word.Substring(dot + 1)));
                        else go.AddComponent(FindType(word));
                    }
                }
                foreach (var (component, assignment) in fields) SetField(root, component, assignment);
                return root;
            }
            finally { Frames.loadingAsset--; }
        }

        static void SetField(GameObject root, Component component, string assignment)
        {
            string[] parts = assignment.Split('=');
            FieldInfo f = component.GetType().GetField(parts[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (!typeof(Object).IsAssignableFrom(element))
            {
                f.SetValue(component, Convert.ChangeType(parts[1], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                return;
            }
            var found = parts[1].Split(',').Select(p =>
            {
                GameObject go = p == "." ? root : root.transform.Find(p).gameObject;
                return element == typeof(GameObject) ? (object)go : go.GetComponent(element);
            }).ToArray();
            if (!f.FieldType.IsArray) { f.SetValue(component, found[0]); return; }
            Array array = Array.CreateInstance(element, found.Length);
            for (int i = 0; i < found.Length; i++) array.SetValue(found[i], i);
            f.SetValue(component, array);
        }

        static readonly string[] Namespaces = { "UnityEngine.", "UnityEngine.UI.", "UnityEngine.EventSystems.", "" };

        internal static Type FindType(string name)
        {
            foreach (string ns in Namespaces)
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type t = a.GetType(ns + name);
                    if (t != null) return t;
                }
            throw new ArgumentException("No component type " + name);
        }
    }
}
