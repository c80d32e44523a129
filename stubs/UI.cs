// Stand-in for the Unity engine's UnityEngine.UI Text and Image and the UnityEngine.Events namespace
// (not Unity's code): data holders only; buttons are pressed by calling their methods directly.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.Events
{
    // Present because a game file imports this namespace; nothing uses it.
    public class UnityEvent
    {
    }
}
