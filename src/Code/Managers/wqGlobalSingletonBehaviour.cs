/// <summary>
/// One instance for the whole run: it survives scene loads, and a later duplicate destroys itself.
/// </summary>
public class wqGlobalSingletonBehaviour<T> : wqLocalSingletonBehaviour<T> where T : UnityEngine.MonoBehaviour
{
	protected override void Awake()
	{
		if (Inited && I != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		base.Awake();
	}

	public override void OnDestroy()
	{
		if (Inited && I != this)
			return;
		base.OnDestroy();
	}
}
