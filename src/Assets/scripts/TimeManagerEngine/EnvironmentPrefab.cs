/*
 * Serializable pair linking an EnvironmentType to its GameObject prefab, editable in Unity's
 * inspector.
 */
namespace TimeManagerEngine
{
	[System.Serializable]
	public class EnvironmentPrefab
	{
		public EnvironmentType EnvironmentType;

		public UnityEngine.GameObject EnvirnmentPrefab;
	}
}
