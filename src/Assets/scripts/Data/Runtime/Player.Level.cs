using TimeManagerEngine;
using UnityEngine;

public partial class Player
{
	private readonly ResourcesAmount resourcesHave = new ResourcesAmount();

	#region Resources of the level being played

	public ResourcesAmount ResourcesHave
	{
		get { return resourcesHave; }
	}

	public void AddResources(ResourcesAmount amount, BaseObject obj = null)
	{
		resourcesHave.AddResources(amount);
		if (event_resourcesAmountChanged != null)
			event_resourcesAmountChanged(amount);
	}

	public void AddResources(ResourcesAmount amount, Vector3 position)
	{
		AddResources(amount);
	}

	public void DecreaseResources(ResourcesAmount amount, BaseMapObject obj = null)
	{
		resourcesHave.DecreaseResources(amount);
		if (event_resourcesAmountChanged != null)
			event_resourcesAmountChanged(amount);
	}

	#endregion
}
