/*
 * A window that hides the achievement description tooltip both when it starts showing and when OK
 * closes it through the single window manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	public class AchievementsPanel : wqWindowCustomClip
	{
		public AchievementDescription achievementDescription;

		protected override void OnStartShow()
		{
			base.OnStartShow();

			achievementDescription.Hide();
		}

		public void OnButtonOk_Clicked()
		{
			achievementDescription.Hide();
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this);
		}
	}
}
