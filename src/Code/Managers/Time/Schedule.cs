using System;
using UnityEngine;

namespace TimeManagerEngine
{
#region Schedule class

/// <summary>
/// Runs an action later, after a delay in game time (the scene's ScheduleHelper counts it down).
/// </summary>
public static class Schedule
{
	public static void Action(System.Action a, float delay = 0f)
	{
		Helper.AddTask(a, delay);
	}

	/// <summary>
	/// Drops the pending runs of the action (compared as delegates, so a method group matches itself).
	/// </summary>
	public static void RemoveAction(System.Action a)
	{
		Helper.RemoveTask(a);
	}

	private static ScheduleHelper Helper
	{
		get
		{
			ScheduleHelper helper = wqLocalSingletonBehaviour<ScheduleHelper>.I;
			if (helper == null)
				helper = new GameObject("ScheduleHelper").AddComponent<ScheduleHelper>();
			return helper;
		}
	}
}
#endregion
}
