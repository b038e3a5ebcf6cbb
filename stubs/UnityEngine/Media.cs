// Stand-in for the Unity engine, not the engine itself: no renderer and no sound device. Materials
// keep their colour, and a sound played is a line on standard output naming its clip.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("[sound] " + clip?.name + (loop ? " (loop)" : ""));
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Console.WriteLine("[sound] " + oneShot.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public float lineSpacing = 1f;
    }
}
