/*
 * Keeps a game clock that advances by frame delta times gameTimeScale, so a scale of 0 pauses
 * gameTime while Time.time keeps running; GUI code uses guiDTime, which has its own scale.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
#region AppTimer class

/// <summary>
/// Wrapper for Time
/// </summary>
public class AppTimer : wqGlobalSingletonBehaviour<AppTimer>
{
	private float _guiTimeScale;
	private float _gameTimeScale;
	
	public float gameTime;

	public float gameDTime
	{
		get
		{
			return Time.deltaTime * _gameTimeScale;
		}
	}

	public float guiDTime
	{
		get
		{
			return Time.deltaTime * _guiTimeScale;
		}
	}
	
	public float guiTimeScale
	{
		get { return _guiTimeScale; }
		set { _guiTimeScale = value; }
	}

	public float gameTimeScale
	{
		get
		{
			return _gameTimeScale;
		}
		set
		{
			// Approximately ignores tiny float differences, so the event fires only on a real
			// change and carries the new scale.
			if (!Mathf.Approximately(_gameTimeScale, value))
			{
				_gameTimeScale = value;
				if (event_GameTimeScaleChanged != null)
					event_GameTimeScaleChanged(value);
			}
		}
	}

	#region Events 

	public event System.Action<float> event_GameTimeScaleChanged;
	#endregion

	#region initialization
	public override void DoAwake()
	{
		base.DoAwake();
		
		_gameTimeScale = 1f;
		_guiTimeScale = 1f;
		
		// Starts from Time.time, then Update adds scaled deltas.
		gameTime = Time.time;
	}
	#endregion
	
	#region Update
	private void Update()
	{
		gameTime += gameDTime;
	}
	#endregion

	}
#endregion
}
