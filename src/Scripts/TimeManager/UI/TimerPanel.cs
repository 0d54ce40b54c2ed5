/*
 * In normal mode, a coroutine wakes every 0.2 s and advances levelTime by 0.2 × gameTimeScale, or
 * by nothing while PauseTimer is set. It checks levelTime against TaskManager's three thresholds
 * in the order endConditionAmount03, 02, 01. Before each threshold it plays a star warning
 * animation and a clocking sound. On reaching a threshold it removes one star, lowers
 * Player.currStarsAmount and plays the hide effect. The progress bar falls in three segments,
 * 1→0.5→0.2→0, and the loop ends once currIndex reaches 3. In other modes the object is simply
 * deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine

{
	public class TimerPanel : wqLocalSingletonBehaviour<TimerPanel>
	
	{
		public tk2dTextMesh levelNumber;
		public tk2dUIProgressBar timeProgress;
		public GameObject timeProgressFiller;
		public ParticleSystem hideEffect;

		public GameObject[] stars;
		public Animation[] starsAnims;

		

		/// <summary>
		/// Bar value at the end of each segment; segment 0 starts from 1.
		/// </summary>
		float[] progressValue = new float[] { 0.5f, 0.2f, 0f};
		/// <summary>
		/// One-shot flags per star, indexed 0..2 in threshold order.
		/// </summary>
		bool[] isNeedHiding = new bool[] { true, true, true };
		bool[] isNeedAnimating = new bool[] { true, true, true };
		bool[] isNeedAlert = new bool[] { true, true, true };

		float levelTime = 0;
		Vector3 hideEffectPos = Vector3.zero;
		int currIndex = 0;

		float offLevelTimeToAnim = 5; //after this time in seconds will start alert animation
		float alertDelaySeconds = 10; // to alert interval to ready of star changing
		public bool PauseTimer = false;

		// Use this for initialization
		void Start()
		{
			// The level starts with all three stars; the coroutine lowers this as thresholds pass.
			Player.Instance.currStarsAmount = 3;

			levelNumber.text = string.Format(LocalizationManager.GetLocalizedString("game_txt_level"), Player.Instance.CurrentLevel);
			levelNumber.Commit();

			if (Player.Instance.CurrentMode == GameMode.Normal)
			{
				StartCoroutine(IE_UpdateTimer());
			}
			else
			{
				// timer is used only in normal mode
				gameObject.SetActive(false);
			}
		}


		IEnumerator IE_UpdateTimer()
		{
			while (currIndex < 3)
			{
				yield return new WaitForSeconds(0.2f);

				// With gameTimeScale 2, each tick adds 0.4 s of level time.
				float updateStepSeconds = 0.2f * wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale;

				if (PauseTimer)
				{
					updateStepSeconds = 0;
				}

				levelTime += updateStepSeconds;

				// The else-if chain starts at most one star animation per tick. With
				// endConditionAmount03 = 60, star 0 starts animating once levelTime passes 55.
				if (isNeedAnimating[0] && offLevelTimeToAnim > wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount03 - levelTime)
				{
					starsAnims[0].Play();
					isNeedAnimating[0] = false;
				}
				else if (isNeedAnimating[1] && offLevelTimeToAnim > wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount02 - levelTime)
				{
					starsAnims[1].Play();
					isNeedAnimating[1] = false;
				}
				else if (isNeedAnimating[2] && offLevelTimeToAnim > wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount01 - levelTime)
				{
					starsAnims[2].Play();
					isNeedAnimating[2] = false;
				}

				// These are separate ifs, so several sounds can fire in one tick; with a threshold
				// of 60 the sound plays at levelTime 50.
				if (isNeedAlert[0] && levelTime + alertDelaySeconds >= wqLocalSingletonBehaviour<TaskManager>.I.endConditionAmount03)
				{
					isNeedAlert[0] = false;
					wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_clocking);
				}
				if (isNeedAlert[1] && levelTime + alertDelaySeconds >= wqLocalSingletonBehaviour<TaskManager>.I.endConditionAmount02)
				{
					isNeedAlert[1] = false;
					wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_clocking);
				}
				if (isNeedAlert[2] && levelTime + alertDelaySeconds >= wqLocalSingletonBehaviour<TaskManager>.I.endConditionAmount01)
				{
					isNeedAlert[2] = false;
					wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_clocking);
				}
					

				// At most one star is hidden per tick. currIndex moves to the next bar segment and
				// ends the loop at 3.
				if (isNeedHiding[0] && levelTime >= wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount03)
				{
					Player.Instance.currStarsAmount = 2;
					isNeedHiding[0] = false;
					StartCoroutine(IE_HideStar(0));
					currIndex = 1;
				}
				else if (isNeedHiding[1] && levelTime >= wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount02)
				{
					Player.Instance.currStarsAmount = 1;
					isNeedHiding[1] = false;
					StartCoroutine(IE_HideStar(1));
					currIndex = 2;
				}
				else if (isNeedHiding[2] && levelTime >= wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount01)
				{
					Player.Instance.currStarsAmount = 0;
					isNeedHiding[2] = false;
					StartCoroutine(IE_HideStar(2));
					currIndex = 3;
				}

				// With thresholds 60, 120 and 180: at levelTime 30 the bar is 1 − 0.5 × 0.5 =
				// 0.75, and at levelTime 90 it is 0.5 − 0.3 × (30 / 60) = 0.35.
				if (currIndex == 0)
				{
					timeProgress.Value = 1 - (1 - progressValue[currIndex]) * (levelTime / wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount03);
				}
				else if (currIndex == 1)
				{
					timeProgress.Value = progressValue[currIndex - 1] - (progressValue[currIndex - 1] - progressValue[currIndex]) * (levelTime - wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount03) / (wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount02 - wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount03);
				}
				else if (currIndex == 2)
				{
					timeProgress.Value = progressValue[currIndex - 1] - (progressValue[currIndex - 1] - progressValue[currIndex]) * (levelTime - wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount02) / (wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount01 - wqLocalSingletonBehaviour<TaskManager>.Instance.endConditionAmount02);
				}
				else if (currIndex == 3)
				{
					timeProgress.Value = 0;
				}
			}
		}

		/// <summary>
		/// Moves the single shared hide effect to the star's position, keeping the effect's own z,
		/// and plays it. It waits until the particles stop plus 0.2 s, then hides the effect. For
		/// the last star it hides the filler at once and the whole bar at the end.
		/// </summary>
		private IEnumerator IE_HideStar(int index)
		{
			stars[index].SetActive(false);

			hideEffectPos = stars[index].transform.localPosition;
			hideEffectPos.z = hideEffect.transform.localPosition.z;

			hideEffect.transform.localPosition = hideEffectPos;
			hideEffect.gameObject.SetActive(true);
			hideEffect.Play();

			if (index == 2)
			{
				timeProgressFiller.SetActive(false);
			}

			while (hideEffect.isPlaying)
			{
				yield return 0;
			}


			yield return new WaitForSeconds(0.2f);

			hideEffect.gameObject.SetActive(false);

			if (index == 2)
			{
				timeProgress.gameObject.SetActive(false);
			}
		}
	}
}
