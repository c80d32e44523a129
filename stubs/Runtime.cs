// Stand-in for the Unity engine's Application, Debug, Time, Random, SceneManager, coroutine waits and
// inspector attributes (not Unity's code). Log lines go through Engine.Log.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Vietnamese
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header) => this.header = header;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public static class Application
    {
        // Follows the process's UI culture (on Linux from LANG, e.g. vi_VN.UTF-8).
        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "vi" ? SystemLanguage.Vietnamese : SystemLanguage.English; }
        }

        public static NetworkReachability internetReachability
        {
            get { return Engine.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>
        /// Only logs the address; Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Engine.Write("url: " + url);

        public static void Quit()
        {
            Engine.Quitting = true;
            Engine.Write("quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write(message == null ? "Null" : message.ToString());
    }

    public static class Time
    {
        public static float deltaTime => Engine.DeltaTime;

        public static float time => (float)Engine.now;
    }

    // Seeded the same on every Engine.Reset, so runs repeat.
    public static class Random
    {
        internal static System.Random rng = new System.Random(1);

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive > minInclusive ? rng.Next(minInclusive, maxExclusive) : minInclusive;
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so maxInclusive itself never comes back, though Unity's
            // float Range can return it.
            return minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame (Engine.Frame).
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
