/*
 * Deactivates its own GameObject whenever it becomes enabled, so the object never stays active.
 */
namespace TimeManagerEngine
{
	public class RenderBackground : UnityEngine.MonoBehaviour
	{
		public tk2dCamera mainCamera;

		public UnityEngine.Transform quadTransform;

		public UnityEngine.GameObject standaloneBackground;

		private void OnEnable()
		{
			gameObject.SetActive(false);
		}
	}
}
