// Stand-in for the Unity engine (3.x API): animation, audio and renderers. Nothing is drawn, heard or
// moved by a clip; a clip only takes its length to play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here; in Unity, length is read-only and set by the clip's
        /// data.
        /// </summary>
        public float length = 1;
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public float time;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playing;
        float startedAt;

        public AnimationState this[string name] { get { return states[name]; } }

        public void AddClip(AnimationClip added, string name)
        {
            states[name] = new AnimationState { clip = added };
            if (clip == null) clip = added;
        }

        public void Play() { Play(clip.name); }
        public void Play(string name)
        {
            playing = states[name];
            startedAt = Time.time - playing.time;
        }

        public void Stop()
        {
            if (playing != null) playing.time = 0;
            playing = null;
        }

        /// <summary>True until the clip's length has run.</summary>
        public bool isPlaying { get { return playing != null && Time.time - startedAt < playing.clip.length; } }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop here, unlike Unity, where it turns false when the clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material
    {
        public int renderQueue;
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class ClothRenderer : Renderer { }
}
