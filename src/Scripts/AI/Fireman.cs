namespace TimeManagerEngine
{
	/// <summary>
	/// Unit of the fireman houses (ObjectsManager.prefab_fireman). What it does and how long comes from the actions' costs.
	/// </summary>
	public class Fireman : Unit
	{
	}
}
