using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and hides the windows under it, found by name. A window shown into the container stays there until it
/// is hidden; ChangeWndTo hides the windows shown before it shows the next one.
/// </summary>
public class wqWindowManager : MonoBehaviour
{
	private readonly List<wqWindowCustomClip> container = new List<wqWindowCustomClip>();

	private wqWindowCustomClip FindWnd(string wndName)
	{
		foreach (wqWindowCustomClip wnd in GetComponentsInChildren<wqWindowCustomClip>(true))
		{
			if (wnd.name == wndName)
				return wnd;
		}
		Debug.LogError("wqWindowManager: no window " + wndName);
		return null;
	}

	public void ShowWnd(string wndName, bool animated, bool immediately = false, bool toContainer = true)
	{
		wqWindowCustomClip wnd = FindWnd(wndName);
		if (wnd == null)
			return;
		if (toContainer && !container.Contains(wnd))
			container.Add(wnd);
		wnd.Show();
	}

	public void HideWnd(string wndName, bool animated = true, bool immediately = false)
	{
		wqWindowCustomClip wnd = FindWnd(wndName);
		if (wnd != null)
			HideWnd(wnd, animated, immediately);
	}

	public void HideWnd(wqWindowCustomClip wnd, bool animated = true, bool immediately = false)
	{
		container.Remove(wnd);
		if (wnd.gameObject.activeSelf)
			wnd.Hide();
	}

	public void ChangeWndTo(string wndName, bool animated = true, bool immediately = false, bool toContainer = true)
	{
		foreach (wqWindowCustomClip wnd in GetComponentsInChildren<wqWindowCustomClip>())
			HideWnd(wnd, animated, immediately);
		ShowWnd(wndName, animated, immediately, toContainer);
	}

	public void HideAll(bool animated)
	{
		foreach (wqWindowCustomClip wnd in GetComponentsInChildren<wqWindowCustomClip>())
			HideWnd(wnd, animated);
		container.Clear();
	}

	public bool isContainersEmpty()
	{
		return container.Count == 0;
	}
}
