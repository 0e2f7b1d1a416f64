// Stand-in for the Unity engine's audio, animation, camera and rendering components (not the
// engine itself): nothing is heard or drawn; clips last as long as their length.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; }
    }

    public class AnimationClip : Object
    {
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool playOnAwake;
        double end = -1;

        // Audio runs on in real time when the game's time is frozen.
        public bool isPlaying => enabled && Engine.realTime < end;

        public void Play()
        {
            if (!enabled || clip == null) return;
            // The end time ignores pitch, unlike Unity, where a pitch other than 1 changes how
            // long the clip takes to play.
            end = Engine.realTime + clip.length;
            Engine.Print(name + " plays " + clip.name);
        }

        public void Stop() => end = -1;

        internal override void OnEnabledChanged()
        {
            if (!enabled) Stop();
            else if (playOnAwake) Play();
        }
    }

    public enum PlayMode { StopSameLayer, StopAll }

    public class AnimationState
    {
        public AnimationClip clip;
        public float length => clip.length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        double end = -1;

        public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : null;
        public bool isPlaying => Engine.time < end;

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { clip = clip };
            if (this.clip == null) this.clip = clip;
        }

        public AnimationClip GetClip(string name) => this[name]?.clip;
        public bool Play() => clip != null && CrossFade(clip.name);
        public void Stop() => end = -1;

        /// <summary>
        /// The fade length and play mode are ignored in this stub, which only sets when the clip
        /// ends; Unity blends the state in over fadeLength.
        /// </summary>
        public bool CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
        {
            var state = this[animation];
            if (state == null) return false;
            end = Engine.time + state.length;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class MeshRenderer : Behaviour { }

    public class ParticleSystem : Component { }

    public class Sprite : Object { }
}
