using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    // Builds scene objects in code, as a scene file would hold them. A scene's root is made
    // inactive, so that every serialized field is wired before Awake runs; then it is activated.
    public static class Ui
    {
        public static GameObject Root(string name)
        {
            var root = new GameObject(name, typeof(RectTransform));
            root.SetActive(false);
            return root;
        }

        // The object at path under parent (made where missing), with the components added.
        public static GameObject Make(GameObject parent, string path, params Type[] components)
        {
            Transform t = parent.transform;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.Find(part);
                if (next == null)
                {
                    next = new GameObject(part, typeof(RectTransform)).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            foreach (Type c in components)
                if (t.gameObject.GetComponent(c) == null) t.gameObject.AddComponent(c);
            return t.gameObject;
        }

        public static T Make<T>(GameObject parent, string path) where T : Component => Make(parent, path, typeof(T)).GetComponent<T>();

        public static Text Text(GameObject parent, string path, string text = "")
        {
            Text t = Make<Text>(parent, path);
            t.text = text;
            return t;
        }

        public static Button Button(GameObject parent, string path, UnityAction onClick = null)
        {
            Make(parent, path, typeof(Image));
            Button b = Make<Button>(parent, path);
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        public static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }
    }
}
