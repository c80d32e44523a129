using System;
using System.Collections.Generic;
using System.Globalization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// Prints what changed on screen: one line per shown object that appeared (+), changed (~) or
    /// went away (-). An object is shown while it is active and has a text, an image, a sprite or
    /// an animation. A fill shows once it is below 1 and stays shown; positions show for world
    /// objects (sprites and animations), with their scale when it is not 1. The camera shows where
    /// it looks and its size.
    /// </summary>
    public static class Screen
    {
        static Dictionary<GameObject, string[]> shown = new Dictionary<GameObject, string[]>(ReferenceEqualityComparer.Instance);
        static Dictionary<GameObject, string[]> last = shown;

        /// <summary>
        /// Prints the changes since the last print.
        /// </summary>
        public static void Show()
        {
            Print(Take());
        }

        /// <summary>
        /// Called after each frame of a wait: when something went away in that frame, the screen
        /// as it stood just before is printed first, so a last state (a count at 100%) is seen.
        /// </summary>
        public static void Frame()
        {
            Dictionary<GameObject, string[]> now = Take();
            foreach (GameObject go in last.Keys)
            {
                if (!now.ContainsKey(go))
                {
                    Print(last);
                    break;
                }
            }
            last = now;
        }

        static void Print(Dictionary<GameObject, string[]> now)
        {
            foreach (KeyValuePair<GameObject, string[]> item in shown)
            {
                if (!now.ContainsKey(item.Key))
                {
                    Console.WriteLine("- " + item.Value[0]);
                }
            }
            foreach (KeyValuePair<GameObject, string[]> item in now)
            {
                if (!shown.TryGetValue(item.Key, out string[] before))
                {
                    Console.WriteLine("+ " + item.Value[0] + item.Value[1]);
                }
                else if (before[1] != item.Value[1])
                {
                    Console.WriteLine("~ " + item.Value[0] + item.Value[1]);
                }
            }
            shown = now;
            last = now;
        }

        /// <summary>
        /// Path and description of every shown object, in creation order.
        /// </summary>
        static Dictionary<GameObject, string[]> Take()
        {
            Dictionary<GameObject, string[]> now = new Dictionary<GameObject, string[]>(ReferenceEqualityComparer.Instance);
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                Text text = go.GetComponent<Text>();
                Image image = go.GetComponent<Image>();
                SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
                SkeletonAnimation skeleton = go.GetComponent<SkeletonAnimation>();
                Camera camera = go.GetComponent<Camera>();
                if (text == null && image == null && renderer == null && skeleton == null && camera == null)
                {
                    continue;
                }
                string description = "";
                if (text != null && !string.IsNullOrEmpty(text.text))
                {
                    description += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
                }
                if (image != null && image.sprite != null)
                {
                    description += " sprite=" + image.sprite.name;
                }
                if (image != null && (image.fillAmount != 1 || (shown.TryGetValue(go, out string[] before) && before[1].Contains(" fill="))))
                {
                    description += " fill=" + Number(image.fillAmount);
                }
                if (renderer != null && renderer.sprite != null)
                {
                    description += " sprite=" + renderer.sprite.name;
                }
                if (skeleton != null)
                {
                    description += " anim=" + skeleton.AnimationName;
                }
                if (renderer != null || skeleton != null)
                {
                    Vector3 position = go.transform.position;
                    description += " at=(" + Number(position.x) + "," + Number(position.y) + ")";
                    if (go.transform.lossyScale.x != 1)
                    {
                        description += " scale=" + Number(go.transform.lossyScale.x);
                    }
                }
                if (camera != null)
                {
                    Vector3 view = go.transform.position;
                    description += " view=(" + Number(view.x) + "," + Number(view.y) + ") size=" + Number(camera.orthographicSize);
                }
                now[go] = new string[] { Path(go.transform), description };
            }
            return now;
        }

        static string Path(Transform transform)
        {
            string path = transform.gameObject.name;
            for (Transform parent = transform.parent; parent != null; parent = parent.parent)
            {
                path = parent.gameObject.name + "/" + path;
            }
            return path;
        }

        static string Number(float value)
        {
            return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
        }
    }
}
