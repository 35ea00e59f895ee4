// Plain stand-in for the Unity engine: rendering, animation and sound only remember what was asked of
// them; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Mesh : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        [System.NonSerialized] bool ownMaterial;

        public Material sharedMaterial { get => shared; set { shared = value; ownMaterial = false; } }

        /// <summary>Reading it gives this renderer its own copy of a shared material, so a tint never
        /// changes the shared one.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial && !(shared is null))
                {
                    shared = new Material(shared);
                    ownMaterial = true;
                }
                return shared;
            }
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour { }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>Every trigger set, in order, and the bools now true.</summary>
        public List<string> triggers = new List<string>();
        public List<string> bools = new List<string>();
        internal List<(string trigger, float time, string method)> events = new List<(string, float, string)>();
        [System.NonSerialized] internal double clock;

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            foreach (var e in events)
                if (e.trigger == name) Engine.animationEvents.Add((this, Engine.now + e.time, e.method));
        }

        public void SetBool(string name, bool value)
        {
            bools.Remove(name);
            if (value) bools.Add(name);
        }

        public bool GetBool(string name) => bools.Contains(name);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>Every clip played, in order.</summary>
        public List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            played.Add(clip);
            isPlaying = true;
        }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public class ParticleSystem : Component
    {
        public int plays;
        public void Play() { plays++; }
    }
}
