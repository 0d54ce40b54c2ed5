namespace TimeManagerEngine
{
	/// <summary>
	/// Shows a serialized field in the inspector without letting it be edited. Nothing reads it while the game runs.
	/// </summary>
	public class ReadOnlyAttribute : UnityEngine.PropertyAttribute
	{
	}
}
