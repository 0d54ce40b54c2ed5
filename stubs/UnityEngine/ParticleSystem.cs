// Stand-in for UnityEngine.ParticleSystem, kept as plain state: Play starts it, and it plays until Stop or, unless
// it loops, for its duration (scaled time). No particles are simulated.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>How long one play lasts, in seconds.</summary>
        public float duration = 1f;

        /// <summary>A looping system plays until it is stopped.</summary>
        public bool loop;

        /// <summary>The rotation new particles start with, in radians.</summary>
        public float startRotation;

        [NonSerialized] private bool playing;
        [NonSerialized] private float playStart;

        public bool isPlaying
        {
            get { return playing && (loop || Time.time < playStart + duration); }
        }

        /// <summary>Plays this system and those of its children, as Unity's Play() does.</summary>
        public void Play()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                ps.playing = true;
                ps.playStart = Time.time;
            }
        }

        /// <summary>Stops this system and those of its children, as Unity's Stop() does.</summary>
        public void Stop()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) ps.playing = false;
        }

        /// <summary>Removes the particles alive: as none are simulated, there are none to remove.</summary>
        public void Clear() { }
    }
}
