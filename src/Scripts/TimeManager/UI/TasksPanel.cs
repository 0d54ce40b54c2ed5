using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
	/// <summary>
	/// In-game task list, refreshed on TaskManager.event_taskChanged. A completion effect plays
	/// once per finished task.
	/// </summary>
	public class TasksPanel : MonoBehaviour
	{
		public tk2dSpriteCollectionData taskIconsAtlas;

		public UnityEngine.UI.Text[] tasks;
		public tk2dBaseSprite[] tasksIcons;
		public ParticleSystem[] tasksEndEffect;
		private GameObject[] tasksParent;
		private bool[] isTaskAnimate;
		private bool[] isTaskFinished;
		private int taskTotalAmount;
		private int i;

		private void Start()
		{
			wqLocalSingletonBehaviour<TaskManager>.Instance.event_taskChanged += UpdateTasks;

			// tasksIcons, tasksEndEffect and the TaskManager arrays share these indices. All must
			// be at least as long as taskType.
			tasksParent = new GameObject[tasks.Length];
			isTaskFinished = new bool[tasks.Length];
			isTaskAnimate = new bool[tasks.Length];

			for (i = 0; i < tasks.Length; i++)
			{
				tasksParent[i] = tasks[i].transform.parent.gameObject;

				isTaskFinished[i] = false;
				isTaskAnimate[i] = false;
			}
		}

		private UnityEngine.Vector3 startTaskPos = new UnityEngine.Vector3(-720, 90, 0);
		private UnityEngine.Vector3 currTaskPos = new UnityEngine.Vector3(0, 0, 0);

		[SerializeField]
		private float offCol = 80;
		[SerializeField]
		private float offRow = -45;
		[SerializeField]
		private float maxPosX = 800f;

		private void UpdateTasks()
		{
			for (i = 0; i < wqLocalSingletonBehaviour<TaskManager>.Instance.taskType.Length; i++)
			{
				// Finished tasks and NONE slots have their rows hidden.
				if (!isTaskFinished[i] && wqLocalSingletonBehaviour<TaskManager>.Instance.taskType[i] != (int)TaskType.NONE)
				{
					// Clamped at 0 so overshooting still counts as done. For example, 5 needed
					// with 7 collected gives 0.
					taskTotalAmount = Mathf.Max(0, wqLocalSingletonBehaviour<TaskManager>.Instance.taskAmount[i] - wqLocalSingletonBehaviour<TaskManager>.Instance.taskHaveAmount[i]);

					if (taskTotalAmount > 0)
					{
						tasks[i].text = LocalizationManager.GetLocalizedString(GameConsts.TaskToString(wqLocalSingletonBehaviour<TaskManager>.Instance.taskType[i])) +
							" (" + taskTotalAmount.ToString() + ")";
					}
					else if (!isTaskAnimate[i])
					{
						tasksIcons[i].SetSprite(taskIconsAtlas, "task_solved");
						tasks[i].text = LocalizationManager.GetLocalizedString(GameConsts.TaskToString(wqLocalSingletonBehaviour<TaskManager>.Instance.taskType[i])) +
							" (" + taskTotalAmount.ToString() + ")";
						// Zeroing the required amount keeps the remaining count at 0 on later
						// updates.
						wqLocalSingletonBehaviour<TaskManager>.I.taskAmount[i] = 0;
						isTaskAnimate[i] = true;
						StartCoroutine(IE_AnimTaskEnd(i));
						wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_task_completed);
					}

					UpdateTaskPosition(i);
				}
				else
				{
					tasksParent[i].SetActive(false);
				}
			}
		}

		private void UpdateTaskPosition(int index)
		{
		}

		private IEnumerator IE_AnimTaskEnd(int index)
		{
			Vector3 startEffectPos = tasks[index].transform.localPosition - new Vector3(250, 0, 0);
			Vector3 endEffectPos = startEffectPos;
			// The effect sweeps right about 10 units per character of the text, then back to the
			// start.
			endEffectPos.x += tasks[index].text.Length * 10;
			Vector3 effectPos = startEffectPos;
			effectPos.z = tasksEndEffect[index].transform.localPosition.z;

			float moveEffectSpeed = 300;
			float dir = 1;
			tasksEndEffect[index].gameObject.SetActive(true);
			tasksEndEffect[index].Play();

			// The loop ends only when the particle system stops, and Stop is called once the sweep
			// returns to the start.
			while (tasksEndEffect[index].isPlaying)
			{
				effectPos.x += dir * moveEffectSpeed * wqGlobalSingletonBehaviour<AppTimer>.Instance.guiDTime;

				if (dir > 0 && effectPos.x > endEffectPos.x)
				{
					effectPos.x = endEffectPos.x;
					dir *= -1;
				}
				else if (dir < 0 && effectPos.x < startEffectPos.x)
				{
					effectPos.x = startEffectPos.x;
					dir *= -1;
					tasksEndEffect[index].Stop();
				}

				tasksEndEffect[index].transform.localPosition = effectPos;
				yield return 0;
			}

			// Only after the animation is the task marked finished, so the next UpdateTasks hides
			// its row.
			isTaskFinished[index] = true;
			isTaskAnimate[index] = false;
			tasks[index].text = "";

			// Refreshes only when no other completion animation is still running.
			bool isNeedUpdateAll = true;
			foreach (bool isAnimate in isTaskAnimate)
			{
				if (isAnimate)
				{
					isNeedUpdateAll = false;
					break;
				}
			}

			if (isNeedUpdateAll)
			{
				UpdateTasks();
			}
		}
	}
}
