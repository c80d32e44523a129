// Stand-in for the Unity engine's renderers, sprites, audio and animator (not Unity's code): plain data
// holders that draw nothing; AudioSource.Play logs the sound's object name when its volume is above 0.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public AudioClip clip { get; set; }

        public void Play()
        {
            if (volume > 0)
            {
                Engine.Write("sound: " + gameObject.name);
            }
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools;

        public void SetBool(string name, bool value)
        {
            bools = bools ?? new Dictionary<string, bool>();
            bools[name] = value;
        }

        public bool GetBool(string name) => bools != null && bools.TryGetValue(name, out bool value) && value;
    }
}
