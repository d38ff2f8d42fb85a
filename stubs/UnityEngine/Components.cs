// Stand-in for the Unity engine's animation, audio, rendering and particle components:
// state only (no clips, sound device or renderer here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string clip { get; private set; }
        public bool isPlaying { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name gets a new state here; Unity returns null for a clip the
                // Animation does not hold.
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }

        public bool Play(string name) { clip = name; isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop here; in Unity it turns false once a non-looping clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        bool emitting = true;
        float startSize = 1, startSpeed = 1;

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public MainModule main { get { return new MainModule { system = this }; } }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public float startSizeMultiplier { get { return system.startSize; } set { system.startSize = value; } }
            public float startSpeedMultiplier { get { return system.startSpeed; } set { system.startSpeed = value; } }
        }
    }
}
