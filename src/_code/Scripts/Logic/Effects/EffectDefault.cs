/*
 * Plays every assigned particle system and animation together. A coroutine then polls them each
 * frame and calls Stop once none is still playing, which lets EffectManager remove the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectDefault : EffectBase
    {
        public ParticleSystem[] particleSystems;
        public Animation[] animations;

        public override void Play()
        {
            base.Play();

            foreach(ParticleSystem ps in particleSystems)
                ps.Play();

            foreach (Animation anim in animations)
                anim.Play();

            StartCoroutine(EI_Playing());
        }

        IEnumerator EI_Playing()
        {
            bool isFinish = false;
            while (!isFinish)
            {
                // Assumed done until the first system or animation still running clears it; with
                // both arrays empty the loop ends after one frame.
                isFinish = true;

                foreach (ParticleSystem ps in particleSystems)
                {
                    if (ps.isPlaying)
                    {
                        isFinish = false;
                        break;
                    }
                }

                foreach (Animation anim in animations)
                {
                    if (anim.isPlaying)
                    {
                        isFinish = false;
                        break;
                    }
                }

                yield return 0;
            }

            Stop();
        }
    }
}
