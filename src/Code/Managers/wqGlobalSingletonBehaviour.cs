using UnityEngine;

/// <summary>
/// One instance for the whole run: it survives scene loads, and a later duplicate destroys itself.
/// </summary>
public class wqGlobalSingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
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
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this as T;
		DontDestroyOnLoad(gameObject);
		DoAwake();
	}

	public virtual void DoAwake()
	{
	}

	public virtual void OnDestroy()
	{
		if (instance != this)
			return;
		DoDestroy();
		instance = null;
	}

	public virtual void DoDestroy()
	{
	}
}
