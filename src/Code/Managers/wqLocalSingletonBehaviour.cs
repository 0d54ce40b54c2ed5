using UnityEngine;

/// <summary>
/// One instance per scene, reached as I or Instance (found in the scene if its Awake hasn't run yet).
/// </summary>
public class wqLocalSingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T I
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<T>();
			return instance;
		}
	}

	public static T Instance
	{
		get { return I; }
	}

	public static bool Inited
	{
		get { return instance != null; }
	}

	protected virtual void Awake()
	{
		instance = this as T;
		DoAwake();
	}

	public virtual void DoAwake()
	{
	}

	public virtual void OnDestroy()
	{
		DoDestroy();
		if (instance == this)
			instance = null;
	}

	public virtual void DoDestroy()
	{
	}
}
