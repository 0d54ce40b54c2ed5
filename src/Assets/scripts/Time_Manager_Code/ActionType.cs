namespace TimeManagerEngine
{
	/// <summary>
	/// What a unit does at an object; an object's current action starts at Act_None.
	/// </summary>
	public enum ActionType
	{
		Act_None = 0,
		Act_Obj_Build,
		Act_Obj_Upgrade,
		Act_Obj_Work,
		Act_Obj_Demolish,
		Act_Obj_SpeedUpProduction,
		Act_Res_Take,
		Act_Res_Product,
		Act_Obst_Remove,
		Act_Chest_Excavation,
		Act_Chest_Open,
		Act_Explore_Ruin
	}

	/// <summary>
	/// The kinds of farm, from Obj_Farm01 on; a farm's sprite is "farm_" and its name.
	/// </summary>
	public enum FarmType
	{
		hemp,
		wheat,
		corn,
		pumpkin
	}

	/// <summary>
	/// The decorations of a level (env_objects); the sprite is the name without "Env_".
	/// </summary>
	public enum EnvironmentType
	{
		kNone = 0,
		Env_bush01,
		Env_bush02,
		Env_flowers01,
		Env_grass01,
		Env_rock01,
		Env_tree01
	}

	/// <summary>
	/// Player.CurrentMode: the timed game or the relaxed one.
	/// </summary>
	public static class GameMode
	{
		public const int Normal = 0;
	}

	public enum AppModes
	{
		free = 1
	}
}
