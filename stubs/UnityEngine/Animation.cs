// Stand-in for Unity's legacy animation: Animation plays one of its clips, found by name, for the clip's length
// (scaled time); AnimationClip is a name, a length and its events (a method name at a time), which the host gives.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A clip's call, at a time of the clip, to a method of the playing object's scripts.</summary>
    public class AnimationEvent
    {
        public string functionName = "";
        public float time;
    }

    public class AnimationClip : Object
    {
        private float lengthValue;
        private readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

        public AnimationEvent[] events { get { return eventList.ToArray(); } }

        public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }

        /// <summary>The clip's duration in seconds.</summary>
        public float length
        {
            get { return lengthValue; }
            set { lengthValue = value; }
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>The clips this Animation can play; the host fills it.</summary>
        public List<AnimationClip> clips = new List<AnimationClip>();

        private AnimationClip defaultClip;
        [System.NonSerialized] private AnimationClip playing;
        [System.NonSerialized] private float playStart;

        /// <summary>The default clip, played by Play(); when unset, the first of clips.</summary>
        public AnimationClip clip
        {
            get { return defaultClip != null ? defaultClip : clips.Count > 0 ? clips[0] : null; }
            set { defaultClip = value; }
        }

        public bool isPlaying
        {
            get { return playing != null && Time.time < playStart + playing.length; }
        }

        public AnimationClip GetClip(string name)
        {
            foreach (AnimationClip c in clips)
                if (c != null && c.name == name) return c;
            return null;
        }

        public bool Play()
        {
            AnimationClip c = clip;
            if (c == null) return false;
            Begin(c);
            return true;
        }

        public bool Play(string animation)
        {
            AnimationClip c = GetClip(animation);
            if (c == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            Begin(c);
            return true;
        }

        public void Stop() { playing = null; }

        private void Begin(AnimationClip c)
        {
            playing = c;
            playStart = Time.time;
        }
    }
}
