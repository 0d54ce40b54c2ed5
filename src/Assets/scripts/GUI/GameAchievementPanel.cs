/*
 * A pop-up for an earned achievement: Show plays a sound, sets the icon and runs one show, hold
 * and hide cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace TimeManagerEngine
{
	public class GameAchievementPanel:MonoBehaviour
	{
		public AchievementDescription achievementDescription;
		public AchievementElement trophieIcon;
		public Animation anim;
		private bool isAnimate;
		/// <summary>
		/// Stays true for the whole cycle: show animation, 2 s hold, waiting on the description
		/// panel, hide animation and a 0.5 s pause.
		/// </summary>
		public bool IsAnimate {get{return isAnimate;}}

		public void Show( AchievementType type )
		{
			AudioManager.I.PlaySound( AudioClipId.sound_achievement_earn, 0f );
			trophieIcon.Init(type);
			StartCoroutine(IE_Showing());
		}

		IEnumerator IE_Showing()
		{
			isAnimate = true;
			anim.Play("game_achievement_show");
			while(anim.isPlaying)
			{
				yield return 0;
			}
			yield return new WaitForSeconds(2f);
			
			// Hiding waits while the achievement description panel is open, if one is assigned.
			if( achievementDescription.panel != null )
			{
				while( achievementDescription.panel.activeSelf )
				{
					yield return 0;
				}
			}
			
			anim.Play("game_achievement_hide");
			while(anim.isPlaying)
			{
				yield return 0;
			}
			yield return new WaitForSeconds(0.5f);
			isAnimate = false;
		}
	}
}
