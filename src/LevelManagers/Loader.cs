/*
 * Loading-screen behaviour that starts loading Player.I.NextScene asynchronously with activation
 * held back, steps a progress bar to 0.9 at a fixed pace, then fills it and lets the scene
 * activate once Unity reports 0.9 progress.
 */
using UnityEngine;
using System.Collections;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class Loader : MonoBehaviour
    {
        public Renderer progresRender;
        public tk2dUIProgressBar progress;
        private IEnumerator Start()
        {
            System.GC.Collect();
            progresRender.enabled = false;
            var async = Application.LoadLevelAsync(Player.I.NextScene);
            // With activation held back, Unity's reported progress stops at 0.9 until the flag is
            // set.
            async.allowSceneActivation = false;
            float multiplier = 0.1f;
            if (Player.I.NextScene.Equals("Game_temp"))
            {
                wqLocalSingletonBehaviour<BackTextureManager>.I.StartCreatingTexture();
                // Each 0.01 step then waits 0.045 s instead of 0.001 s, so the 90 steps to 0.9
                // take about 4 s.
                multiplier = 4.5f;
            }
            while (progress.Value < 0.9f)
            {
                yield return new WaitForSeconds(multiplier * 0.01f);
                progresRender.enabled = true;
                progress.Value += 0.01f;
            }
            while (!async.isDone)
            {
                if (async.progress >= 0.9f)
                {
                    progress.Value = 1;
                    yield return new WaitForSeconds(0.2f);
                    async.allowSceneActivation = true;
                }                 
                yield return null;
            }
        }
    }
}
