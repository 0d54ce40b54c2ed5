namespace TimeManagerEngine
{
	/// <summary>
	/// The effects, in the order of EffectManager's prefab list, which they index.
	/// </summary>
	public enum EffectType
	{
		kEffect_LevelFinish = 0,
		kEffect_BuildingEnd,
		kEffect_BuildingLevelUp,
		kEffect_BuildingLoop,
		kEffect_StoneDestruction,
		kEffect_WoodDestruction,
		kEffect_WorkSpark,
		kEffect_FallDownResource,
		kEffect_FlyUpResources,
		kEffect_ResourceGroup,
		kEffect_FarmGrow,
		kEffect_ItemFly,
		kEffect_Seed,
		kEffect_CommonMagic,
		kEffect_BoostAvailable,
		kEffect_Butterflies,
		kEffect_Explosion,
		kEffect_ObstacleExplosion
	}
}
