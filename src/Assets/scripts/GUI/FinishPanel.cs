/*
 * The end-of-level window. As showing starts, it picks the button set by stars earned and shows
 * the level's trophy if one exists. It then fills the achievement slots from the earned list in
 * order, shifts the slot group and saves level data. Once fully shown it sends a stars analytics
 * event and reveals the stars one by one. Continue and Restart hide the window and go through
 * GameGUIManager.MoveToGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace TimeManagerEngine{
	public class FinishPanel : wqWindowCustomClip
	{
		public GameObject buttonGroupNormal;
		public GameObject buttonGroupExpert;
		public GameObject trophiesGroup;
		public GameObject[] stars;
		public AchievementElement[] trophies;
		public TrophyElement trophyElement;

		private float trophiesOffsetX = 160f;
		private Vector3 pos = Vector3.zero;
		private int i, counter;

		protected override void OnStartShow() 
		{
			base.OnStartShow();

			// Three or more stars show the expert button group; fewer show the normal one.
			buttonGroupNormal.SetActive( Player.Instance.currStarsAmount < 3 );
			buttonGroupExpert.SetActive( Player.Instance.currStarsAmount >= 3 );

			// The first slot's distance from the group origin is used as the shift step.
			trophiesOffsetX = Mathf.Abs(trophies[0].transform.localPosition.x);

			Trophy trophy = TrophyGameManager.Instance.GetTrophy(Player.I.CurrentLevel);	
			if(trophy != null)
			{
				trophyElement.Init(trophy.TrophyType);
				trophyElement.gameObject.SetActive(true);
			}
			else
			{
				trophyElement.gameObject.SetActive(false);
			}

			counter = 0;
			for (i = 0; i < trophies.Length; i ++) 
			{
				if ( i < AchievementManager.I.earnedList.Count ) {
					trophies [i].Init (AchievementManager.I.earnedList[i]);
					trophies [i].gameObject.SetActive (true);
					counter ++;
				}else{
					trophies [i].gameObject.SetActive (false);
				}
			}
			
			pos = trophiesGroup.transform.localPosition;
			// With one earned achievement the group moves right by the full step, with two by
			// half. A step of 160 gives +160 or +80; other counts leave it in place.
			if (counter == 1){
				pos.x += trophiesOffsetX;
			}else if (counter == 2){
				pos.x += trophiesOffsetX / 2f;
			}

			trophiesGroup.transform.localPosition = pos;

			Player.I.SaveLevelData();
		}

		protected override void OnFinishShow()
		{
			base.OnFinishShow();
			AnalyticsEvents.SendEvent( AnalyticsEvents.m_LevelStars + Player.I.CurrentLevel + " - " + Player.I.currStarsAmount );
			StartCoroutine(IE_ShowStars());
		}

		public void OnButtonContinue_Click()
		{
			GameGUIManager.I.windowManager.HideWnd(this, true, false);
			GameGUIManager.I.MoveToGame(false);
			LevelDataManager.I.NextLevel();

		}
		
		public void OnButtonRestart_Click()
		{
			AnalyticsEvents.SendEvent(AnalyticsEvents.m_RestartLevel + Player.I.CurrentLevel);
			GameGUIManager.I.windowManager.HideWnd(this, true, false);
			GameGUIManager.I.MoveToGame(true);
			LevelDataManager.I.RestartLevel();
		}

		IEnumerator IE_ShowStars()
		{
			Debug.Log(Player.Instance.currStarsAmount);
			for (i = 0; i < Player.Instance.currStarsAmount; i ++) 
			{
				// Each star appears 0.2 s after the previous one, so three stars take 0.6 s.
				yield return new WaitForSeconds(0.2f);
				stars[i].SetActive(true);
			}
		}
	}
}
