using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Drives one boost button from BoostsManager state every frame. The states are locked, cooling
	/// down, ready and working.
	/// </summary>
	public class UIBoostItem : MonoBehaviour
	{
		public BoostsManager.BoostType boostType;

		// fill values of filled sprite forms start and end cooldown angles
		public float fill_minVal = 0.092f;
		public float fill_maxVal = 0.94f;

		// line position relative to filled sprite
		public Vector3 coolDownLine_minPos = new Vector3(0f, -69.6f, -0.7f);
		public Vector3 coolDownLine_maxPos = new Vector3(0f, 19f, -0.7f);

		// effect_ready spawn delta relative to main object origin
		private Vector3 effectSpawnLocalPos = new Vector3(0f, 30f, -5f);

		public tk2dFilledSprite sprite_foreground;
		public tk2dBaseSprite sprite_background;
		public tk2dBaseSprite sprite_active;
		public tk2dUIProgressBar workTimeProgressBar;
		public tk2dBaseSprite sprite_coolDownLine;

		public BoostsManager.Boost boost
		{
			get
			{
				// parent uislot gameobject enables to late
				if (wqLocalSingletonBehaviour<BoostsManager>.I.boosts == null)
				{
					return null;
				}
				// Indexed by boostType, so the manager's table must hold an entry for every type
				// used on a button.
				return wqLocalSingletonBehaviour<BoostsManager>.I.boosts[boostType];
			}
		}

		// Update is called once per frame
		private void Update()
		{
			if (boost == null)
			{
				return;
			}

			// lock
			if (!boost.isAvailable)
			{
				Debug.Log(boost + "is available false");
				// disable all except inactive boost icon
				this.workTimeProgressBar.gameObject.SetActive(false);
				this.sprite_active.gameObject.SetActive(false);
				this.sprite_coolDownLine.gameObject.SetActive(false);
				this.sprite_background.gameObject.SetActive(true);
				// set the icon "disabled"
				this.sprite_background.color = new Color(0.5f, 0.5f, 0.5f);
				this.sprite_foreground.gameObject.SetActive(false);
				// stop handling this control
				this.enabled = false;
				return;
			}

			// This check reads the line's visibility from the previous frame. It must stay above
			// the line update below, so the ready effect fires once, on the frame cooldown ends.
			if (this.sprite_coolDownLine.gameObject.activeSelf && boost.isReadyToUse)
			{
				OnBoostCooldownComplete();
			}
			
			this.sprite_active.gameObject.SetActive(boost.isWorking);
			this.workTimeProgressBar.gameObject.SetActive(boost.isWorking);
			this.sprite_background.gameObject.SetActive(!boost.isWorking);
			this.sprite_foreground.gameObject.SetActive(!boost.isWorking);

			// hide line if ready
			this.sprite_coolDownLine.gameObject.SetActive(!boost.isReadyToUse && !boost.isWorking);
			
			if (!boost.isReadyToUse && !boost.isWorking)
			{
				// show cooldown filling
				// normalized value
				float value = 1-boost.RemainingCooldownTime / BoostsManager.BoostCooldownTime[boostType];
				// Maps the 0..1 progress into fill_minVal..fill_maxVal. For example, 0.5 gives 0.5
				// * 0.848 + 0.092 = 0.516.
				this.sprite_foreground.fillValue = value * (fill_maxVal - fill_minVal) + fill_minVal;
				// At full progress the fill snaps to 1, so the ring closes completely instead of
				// stopping at fill_maxVal.
				if (Mathf.Approximately(value, 1f))
				{
					this.sprite_foreground.fillValue = 1f;
				}
				this.sprite_foreground.Build();

				this.sprite_coolDownLine.transform.localPosition = value * (coolDownLine_maxPos - coolDownLine_minPos) + coolDownLine_minPos;
			}

			if (boost.isWorking)
			{
				// This is the fraction of work time remaining, so the bar empties from 1 toward 0.
				float value = boost.remainingWorkTime / BoostsManager.BoostWorkTime[boostType];
				this.workTimeProgressBar.Value = value;
			}
		}

		private void OnBoostCooldownComplete()
		{
			wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_BoostAvailable, transform.position + effectSpawnLocalPos);
			wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_bonus_ready, 0.0f);
		}

		// touched
		private void OnClick()
		{
			wqLocalSingletonBehaviour<BoostsManager>.I.UseBoost(this.boostType);
		}
	}
}
