// Stand-ins for Unity's audio: AudioClip (a name and a length, which the host gives), AudioSource, which prints
// what it plays and plays a clip for its length (real time) unless it loops, and AudioListener (nothing to do).
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float lengthValue;

        /// <summary>The clip's duration in seconds.</summary>
        public float length
        {
            get { return lengthValue; }
            set { lengthValue = value; }
        }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        private AudioClip clipValue;
        private float volumeValue = 1f;
        private bool loopValue;
        [NonSerialized] private bool playing;
        [NonSerialized] private float playStart;

        public AudioClip clip
        {
            get { return clipValue; }
            set { clipValue = value; }
        }

        /// <summary>0 to 1. A playing source prints its new volume when it changes.</summary>
        public float volume
        {
            get { return volumeValue; }
            set
            {
                float v = Mathf.Clamp01(value);
                bool shown = isPlaying && Format(v) != Format(volumeValue);
                volumeValue = v;
                if (shown) Console.WriteLine("volume " + clipValue.name + " " + Format(v));
            }
        }

        public bool loop
        {
            get { return loopValue; }
            set { loopValue = value; }
        }

        public bool isPlaying
        {
            get { return playing && clipValue != null && (loopValue || Time.unscaledTime < playStart + clipValue.length); }
        }

        /// <summary>Plays the clip from its start and prints "play NAME volume V"; without a clip, nothing.</summary>
        public void Play()
        {
            if (clipValue == null) return;
            playing = true;
            playStart = Time.unscaledTime;
            Console.WriteLine("play " + clipValue.name + " volume " + Format(volumeValue));
        }

        public void Stop() { playing = false; }

        private static string Format(float v) { return v.ToString("0.00", CultureInfo.InvariantCulture); }
    }
}
