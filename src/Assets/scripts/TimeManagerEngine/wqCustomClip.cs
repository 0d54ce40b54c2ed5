using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A small animation clip set up in the inspector: keys of time, alpha and scale, read between keys in straight lines.
/// FogAnimation plays it forth and back.
/// </summary>
[Serializable]
public class wqCustomClip
{
	[Serializable]
	public class Key
	{
		public float time;
		public float alpha = 1f;
		public Vector3 scale = Vector3.one;
	}

	public List<Key> keys = new List<Key>();

	public float MaxAnimTime
	{
		// This assumes the keys are sorted by time; the last key's time ends the clip.
		get { return keys.Count > 0 ? keys[keys.Count - 1].time : 0f; }
	}

	public bool IsAnimFinished(float time)
	{
		return time >= MaxAnimTime;
	}

	public float GetAlphaValue(float time)
	{
		if (keys.Count == 0)
			return 1f;
		int i = GetKeyIndex(time);
		if (i < 0)
			return keys[0].alpha;
		if (i >= keys.Count - 1)
			return keys[keys.Count - 1].alpha;
		// For example, keys at 0 (alpha 1) and 2 (alpha 0) give 0.75 at time 0.5.
		return keys[i].alpha + (keys[i + 1].alpha - keys[i].alpha) * GetKeyFraction(i, time);
	}

	public Vector3 GetScale(float time)
	{
		if (keys.Count == 0)
			return Vector3.one;
		int i = GetKeyIndex(time);
		if (i < 0)
			return keys[0].scale;
		if (i >= keys.Count - 1)
			return keys[keys.Count - 1].scale;
		return keys[i].scale + (keys[i + 1].scale - keys[i].scale) * GetKeyFraction(i, time);
	}

	// index of the last key at or before the time; -1 when the time is before the first key
	private int GetKeyIndex(float time)
	{
		int index = -1;
		// The loop stops at the first key past the time, so keys must be in ascending time order.
		for (int i = 0; i < keys.Count && keys[i].time <= time; i++)
			index = i;
		return index;
	}

	private float GetKeyFraction(int i, float time)
	{
		float length = keys[i + 1].time - keys[i].time;
		// Two keys at the same time act as a jump straight to the second key.
		return length > 0f ? (time - keys[i].time) / length : 1f;
	}
}
