/*
 * A window whose cancel handler closes it through the single window manager; showing it adds
 * nothing to the base window behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
	public class BoostPresetPanel : wqWindowCustomClip
	{
		[SerializeField]
		private tk2dSpriteButton cancelButton;
		[SerializeField]
		private tk2dSpriteButton extrasMusicButton;
		[SerializeField]
		private tk2dSpriteButton extrasArtButton;

		protected override void OnStartShow()
		{
			base.OnStartShow();
		}

		public void OnButtonCancel_Clicked()
		{
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this);
		}
	}
}
