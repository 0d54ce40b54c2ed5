/*
 * Formats a TimeSpan as mm:ss after adding one second to its seconds, so 1:59 shows "02:00".
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
	public class WorkPanel : MonoBehaviour
	{
		[SerializeField]
		private tk2dTextMesh timerLabel;

		// Обновление таймера
		public void UpdateTimer(TimeSpan t)
		{
			timerLabel.text = string.Format("{0:D2}:{1:D2}", t.Minutes + (t.Seconds + 1) / 60, (t.Seconds + 1) % 60);
		}
	}
}
