namespace TimeManagerEngine
{
	/// <summary>
	/// Unit of the humorist houses (ObjectsManager.prefab_humorist). Its HumoristCollider tells the production buildings
	/// it passes that a humorist is near.
	/// </summary>
	public class Humorist : Unit
	{
	}
}
