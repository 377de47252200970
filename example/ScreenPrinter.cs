/*
 * Prints each screen for the typed session. Print first writes any new sounds, then a status line
 * with the scene, the open panels and whether time is stopped. Read walks every active object in
 * the active scene and gives one line per non-empty text or shown sprite. The first Print shows
 * the whole list. Later prints show only the lines that differ from the last one, using set
 * difference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    // Prints what a screen would show: the scene, the open panels, and every active text and
    // sprite by its path. After the first screen only the changes are printed (+ shown, - gone).
    public class ScreenPrinter
    {
        /// <summary>
        /// Null until the first Print, which is why that Print shows everything.
        /// </summary>
        List<string> last;
        /// <summary>
        /// For each source, how many of its played clips have already been printed.
        /// </summary>
        readonly Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();

        public static List<string> Read()
        {
            var lines = new List<string>();
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                if (root.activeInHierarchy) Walk(root.transform, root.name, lines);
            return lines;
        }

        static void Walk(Transform t, string path, List<string> lines)
        {
            Text text = t.GetComponent<Text>();
            if (text != null && text.text != "") lines.Add(path + ": " + text.text);
            Image image = t.GetComponent<Image>();
            if (image != null && image.overrideSprite != null)
                lines.Add(path + " [" + image.overrideSprite.name + (image.fillAmount < 1 ? " " + image.fillAmount.ToString("0.00") : "") + "]");
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) Walk(child, path + "/" + child.name, lines);
        }

        public static string Panels()
        {
            GameObject ui = GameObject.Find("CarUIPanel");
            if (ui == null) return "";
            // Only panels that are direct children of CarUIPanel are listed. Panels nested deeper
            // are left out.
            return string.Join(", ", ui.GetComponentsInChildren<CarUIBase>().Where(p => p.transform.parent == ui.transform).Select(p => p.name));
        }

        public void Print()
        {
            foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            {
                // A source not seen before gets 0, so all of its clips print.
                heard.TryGetValue(source, out int seen);
                foreach (string clip in source.played.Skip(seen)) Console.WriteLine("sound: " + clip);
                heard[source] = source.played.Count;
            }
            Console.WriteLine("== scene " + Application.loadedLevelName + " | panels: " + Panels() + (Time.timeScale == 0 ? " | time stopped" : ""));
            List<string> now = Read();
            if (last == null) now.ForEach(l => Console.WriteLine("  " + l));
            else
            {
                // Except is a set difference. Duplicate lines collapse, and a line that only moved
                // does not print.
                foreach (string l in last.Except(now)) Console.WriteLine("- " + l);
                foreach (string l in now.Except(last)) Console.WriteLine("+ " + l);
            }
            last = now;
        }
    }
}
