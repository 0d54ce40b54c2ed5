/*
 * Sets up the start-of-level window when it is enabled: a title and intro text for the player's
 * current level, a world picture chosen by level number, and one row per task from TaskManager.
 * The OK handler hides those rows and the intro text, closes the window and opens the game panel.
 * Both methods use the field i as their loop counter.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class StartPanel : wqWindowCustomClip
	{
		public tk2dTextMesh textTitle;
		public UnityEngine.UI.Text startLevelText;
		public tk2dSpriteCollectionData startPicturesAtlas;
		public tk2dBaseSprite startPictureSprite;
		public UnityEngine.UI.Text[] tasks;

		private int i;

		private void OnEnable()
		{
			startLevelText.gameObject.SetActive(true);
			textTitle.text = string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), Player.Instance.CurrentLevel);
			textTitle.Commit();

			// The key uses the level as two digits, e.g. level 7 gives "start_txt_level07".
			startLevelText.text = LocalizationManager.GetLocalizedString("start_txt_level" + Player.Instance.CurrentLevel.ToString("00"));
			string sprite;

			// Levels 1–12 map to world01, 13–24 to world02, 25–37 to world03, 38–47 to world04 and
			// 48–50 to world05. Then 51–52 map to world04, 53–54 to world03 and 55–57 to world02,
			// and anything else falls back to world01. For example, level 53 gets "sp_world03".
			if (Player.I.CurrentLevel <= 12)
			{
				sprite = "sp_world01";
			}
			else if (Player.I.CurrentLevel <= 24)
			{
				sprite = "sp_world02";
			}
			else if (Player.I.CurrentLevel <= 37)
			{
				sprite = "sp_world03";
			}
			else if (Player.I.CurrentLevel == 48 || Player.I.CurrentLevel == 49 || Player.I.CurrentLevel == 50)
			{
				sprite = "sp_world05";
			}
			else if (Player.I.CurrentLevel <=47)
			{
				sprite = "sp_world04";
			}
			else if (Player.I.CurrentLevel == 51 || Player.I.CurrentLevel == 52)
			{
				sprite = "sp_world04";
			}
			else if (Player.I.CurrentLevel == 53 || Player.I.CurrentLevel == 54)
			{
				sprite = "sp_world03";
			}
			else if (Player.I.CurrentLevel == 55 || Player.I.CurrentLevel == 56 || Player.I.CurrentLevel == 57)
			{
				sprite = "sp_world02";
			}
			else
			{
				sprite = "sp_world01";
			}

			startPictureSprite.SetSprite(startPicturesAtlas, sprite);

			// tasks needs at least as many entries as taskType. Each row's parent is hidden first
			// and shown again only for a type other than NONE, with the localized task name
			// followed by its amount, e.g. "(5)".
			for (i = 0; i < wqLocalSingletonBehaviour<TaskManager>.Instance.taskType.Length; i++)
			{
				tasks[i].gameObject.transform.parent.gameObject.SetActive(false);

				if (wqLocalSingletonBehaviour<TaskManager>.Instance.taskType[i] != (int)TaskType.NONE)
				{
					tasks[i].text = LocalizationManager.GetLocalizedString(GameConsts.TaskToString(wqLocalSingletonBehaviour<TaskManager>.Instance.taskType[i])) + " (" + wqLocalSingletonBehaviour<TaskManager>.Instance.taskAmount[i] + ")";

					tasks[i].gameObject.transform.parent.gameObject.SetActive(true);
				}
			}
		}

		public void OnButtonOk_Click()
		{
			// Hides every task row and the intro text before the window closes.
			for (i = 0; i < wqLocalSingletonBehaviour<TaskManager>.Instance.taskType.Length; i++)
			{
				tasks[i].gameObject.transform.parent.gameObject.SetActive(false);
			}
			
			startLevelText.gameObject.SetActive(false);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this, true, false);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.ShowGamePanel();
		}
	}
}
