/*
 * Runs the comics scene: fades in from black, lets the player page through horizontally laid-out
 * panels one press at a time, and after the last panel fades to black and loads the Loader scene
 * with the next scene chosen from player progress. isAnimate blocks presses while a scroll runs,
 * and currIndex tracks the panel shown.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class ComicsManager : wqLocalSingletonBehaviour<ComicsManager>
	{
		[UnityEngine.SerializeField]
		private wqWindowManager windowManager;

		[UnityEngine.SerializeField]
		private UnityEngine.Animation bottomPanelAnim;

		[UnityEngine.SerializeField]
		private tk2dSprite shadowScene;

		[UnityEngine.SerializeField]
		private UnityEngine.GameObject panelsHolder;

		[UnityEngine.SerializeField]
		private UnityEngine.GameObject[] panels;

		[UnityEngine.SerializeField]
		private tk2dTextMesh lastTextMesh;

		private int currIndex;

		private bool isAnimate;

		private UnityEngine.Vector3 currPos = UnityEngine.Vector3.zero;

		private UnityEngine.Vector3 nextPos = UnityEngine.Vector3.zero;

		private UnityEngine.Vector3 offPos = UnityEngine.Vector3.zero;

		private void Start()
		{
			if (panels.Length > 1)
			{
				// The scroll step equals the spacing between the first two panels, e.g. panels at
				// x 0 and 1600 give -1600; with one panel it stays zero.
				offPos.x = panels[0].transform.localPosition.x - panels[1].transform.localPosition.x;
			}
			wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_comics);
			StartCoroutine(FadeIn());
		}

		public void OnButton_Next()
		{
			if (isAnimate)
			{
				return;
			}
			// A press on the last panel ends the comics; with a single panel the first press does
			// so.
			if (currIndex >= panels.Length - 1)
			{
				windowManager.HideAll(true);
				StartCoroutine(FadeOut(0));
				return;
			}
			StartCoroutine(IE_Scroll());
		}

		private System.Collections.IEnumerator IE_Scroll()
		{
			isAnimate = true;
			currIndex++;
			currPos = panelsHolder.transform.localPosition;
			nextPos = currPos + offPos;
			// With the negative offset from Start, x moves left 1600 units per second of GUI time,
			// and Max clamps it so x lands exactly on the target and the loop ends.
			while (currPos.x != nextPos.x)
			{
				currPos.x -= 1600 * wqGlobalSingletonBehaviour<AppTimer>.I.guiDTime;
				currPos.x = Mathf.Max(currPos.x, nextPos.x);
				panelsHolder.transform.localPosition = currPos;
				yield return 0;
			}
			isAnimate = false;
		}

		private System.Collections.IEnumerator FadeIn()
		{
			UnityEngine.Color col = new UnityEngine.Color(0, 0, 0, 1);
			shadowScene.color = col;
			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_show");

			while (col.a > 0)
			{
				shadowScene.color = col;
				// Alpha drops by 1.5 per second, so the fade takes about two-thirds of a second.
				col.a = Mathf.Max(0, col.a - 1.5f * Time.deltaTime);
				yield return 0;
			}

			shadowScene.gameObject.SetActive(false);
			// With no selected player yet, the new player panel opens after the fade.
			if (string.IsNullOrEmpty(Player.Instance.SelectedId))
			{
				windowManager.ShowWnd("NewPlayerPanel", true, false, true);
			}
		}

		private System.Collections.IEnumerator FadeOut(int mode)
		{
			UnityEngine.Color col = new UnityEngine.Color(0, 0, 0, 0);
			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_hide");

			while (col.a < 1)
			{
				shadowScene.color = col;
				// The fade to black takes 0.5 s; the first frame draws alpha 0 because the colour
				// is applied before it rises.
				col.a = Mathf.Min(1, col.a + 2.0f * Time.deltaTime);
				yield return 0;
			}

			// First-time players and level 49 go to MetaMap, everyone else to Game_temp, with the
			// choice stored before the Loader scene loads.
			if (Player.I.MaxAvailableLevel == 1)
			{
				Player.I.NextScene = "MetaMap";
			}
			else if (Player.I.CurrentLevel == 49)
			{
				Player.I.NextScene = "MetaMap";
			}
			else
			{
				Player.I.NextScene = "Game_temp";
			}
			Application.LoadLevel("Loader");
		}
	}
}
