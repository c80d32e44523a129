/*
 * Drives the game from text. Main points saved preferences at a file, sets the ad switches from an
 * environment variable, loads the first scene and prints the screen. It then reads one command per
 * line from standard input. Each command is echoed, dispatched by Run on its name and argument
 * count, and followed by a printout of what changed; Click reaches game buttons by reflection.
 * Preferences are written back only after input ends or the game quits.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// The start: loads the game's first scene, then plays the commands read from standard input
    /// and prints what changed on screen after each. See README.md for the commands.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // When FARM_PREFS is unset or empty, .farm_prefs.json in the user's home folder is
            // used.
            string prefs = Environment.GetEnvironmentVariable("FARM_PREFS");
            if (string.IsNullOrEmpty(prefs))
            {
                prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".farm_prefs.json");
            }
            PlayerPrefs.UseFile(prefs);
            // "offline", "unfilled" and "skipped" each clear one flag, so at most one switch is
            // off; any other value, or none, leaves all three on.
            string ads = Environment.GetEnvironmentVariable("FARM_ADS");
            Engine.Online = ads != "offline";
            Engine.AdsFill = ads != "unfilled";
            Engine.AdsReward = ads != "skipped";
            Scenes.Start();
            // Nothing has been shown yet, so this first print lists every shown object as an
            // addition.
            Screen.Show();
            string line;
            // Input stops being read at its end or once the game asks to quit, even if lines
            // remain.
            while (!Engine.Quitting && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped without an echo, which also
                // guarantees Run gets at least one word.
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                try
                {
                    Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is TargetParameterCountException)
                {
                    // Only malformed numbers, unknown key names and wrong argument counts for a
                    // button are reported here; any other exception leaves Main.
                    Console.WriteLine("error: " + e.Message);
                }
                Screen.Show();
            }
            PlayerPrefs.Save();
        }

        static void Run(string[] word)
        {
            // The key joins the command and its argument count, so "tap 10 20" selects "tap 2",
            // and a wrong number of arguments falls to the default as unknown.
            switch (word[0] + " " + (word.Length - 1))
            {
                case "wait 1":
                    float end = Time.time + Number(word[1]);
                    // The body runs at least once, so "wait 0" still plays one frame, and each
                    // frame's screen check can print a disappearing object's last state.
                    do
                    {
                        Engine.Frame();
                        Screen.Frame();
                    }
                    while (Time.time + 0.001f < end && !Engine.Quitting);
                    break;
                case "tap 2":
                    // A tap presses and releases within one command, with no frame in between.
                    Engine.Press(Point(word));
                    Engine.Release();
                    break;
                case "press 2":
                    Engine.Press(Point(word));
                    break;
                case "move 2":
                    Engine.Move(Point(word));
                    break;
                case "release 0":
                    Engine.Release();
                    break;
                case "click 1":
                case "click 2":
                    Click(word);
                    break;
                case "scroll 1":
                    Engine.Scroll(int.Parse(word[1], CultureInfo.InvariantCulture));
                    break;
                case "key 1":
                    // Key names match KeyCode members ignoring case; an unknown name throws
                    // ArgumentException, which Main reports.
                    Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), word[1], true));
                    break;
                default:
                    Console.WriteLine("error: unknown command: " + string.Join(" ", word));
                    break;
            }
        }

        /// <summary>
        /// A UI button: calls the public method on the first live component of that type, as the
        /// button's onClick does, then lets a frame run.
        /// </summary>
        static void Click(string[] word)
        {
            // The part before the first dot is the type's full name in the game's assembly, and
            // the next part is a public method; any further parts are ignored.
            string[] name = word[1].Split('.');
            Type type = typeof(Home).Assembly.GetType(name[0]);
            MethodInfo method = type == null || name.Length < 2 ? null : type.GetMethod(name[1]);
            if (method == null)
            {
                Console.WriteLine("error: no button " + word[1]);
                return;
            }
            // The generic GetComponent is built for the type found at run time.
            MethodInfo getComponent = typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type);
            foreach (GameObject go in Engine.Objects)
            {
                Component script = (Component)getComponent.Invoke(go, null);
                // Objects are tried in Engine.Objects order, and the first one that has the
                // component and is active in the hierarchy wins.
                if (script != null && go.activeInHierarchy)
                {
                    try
                    {
                        // A third word is parsed as the method's single int argument; a count
                        // mismatch throws TargetParameterCountException, which Main reports.
                        method.Invoke(script, word.Length > 2 ? new object[] { int.Parse(word[2]) } : null);
                    }
                    catch (TargetInvocationException e)
                    {
                        // Exceptions thrown inside the button arrive wrapped, so the inner one is
                        // printed and the frame below still runs.
                        Console.WriteLine("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                    }
                    Engine.Frame();
                    return;
                }
            }
            Console.WriteLine("error: no live " + name[0]);
        }

        static Vector2 Point(string[] word)
        {
            return new Vector2(Number(word[1]), Number(word[2]));
        }

        /// <summary>
        /// Invariant culture keeps a dot as the decimal separator whatever the system locale.
        /// </summary>
        static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }
    }
}
