/*
 * Starts one particle system, polls it each frame until it stops, waits two more seconds, then
 * calls Stop so EffectManager can destroy the effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectBuildingLevelUp : EffectBase
    {
        public ParticleSystem particleSys;

        public override void Play()
        {
            base.Play();

            particleSys.Play();

            StartCoroutine(EI_Playing());
        }

        IEnumerator EI_Playing()
        {
            bool isFinish = false;
            while (!isFinish)
            {
                isFinish = true;

                if (particleSys.isPlaying)
                {
                    isFinish = false;
                }

                // Yielding 0 resumes on the next frame.
                yield return 0;
            }

            yield return new WaitForSeconds(2f);
            
            Stop();
        }
    }
}
