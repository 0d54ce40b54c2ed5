using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
#region ScheduleHelper class

/// <summary>
/// Keeps the scene's scheduled actions and runs each one when its delay has passed in game time.
/// </summary>
public class ScheduleHelper : wqLocalSingletonBehaviour<ScheduleHelper>
{
	private class Task
	{
		public System.Action action;
		public float timeLeft;
	}

	private List<Task> tasks = new List<Task>();

	public void AddTask(System.Action action, float delay)
	{
		tasks.Add(new Task { action = action, timeLeft = delay });
	}

	public void RemoveTask(System.Action action)
	{
		tasks.RemoveAll(a => a.action == action);
	}

	/// <summary>
	/// Drops all pending actions.
	/// </summary>
	public void ClearTaskList()
	{
		tasks.Clear();
	}

	#region Update
	private void Update()
	{
		float dTime = wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
		List<Task> dueTasks = new List<Task>();
		foreach (Task task in tasks)
		{
			task.timeLeft -= dTime;
			if (task.timeLeft <= 0f)
				dueTasks.Add(task);
		}

		foreach (Task task in dueTasks)
		{
			// an action run before may have removed this one
			if (tasks.Remove(task))
				task.action();
		}
	}
	#endregion
}
#endregion
}
