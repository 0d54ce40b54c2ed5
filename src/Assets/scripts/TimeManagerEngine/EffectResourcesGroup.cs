/*
 * Plays a group effect that spawns one resource popup per positive resource amount, half a second
 * apart, then stops itself.
 */
namespace TimeManagerEngine
{
	public class EffectResourcesGroup : EffectBase
	{
		public void Play(ResourcesAmount res, UnityEngine.Vector3 objPos, EffectType type)
		{
			Play();
			base.StartCoroutine(EI_LoadingEffect(res, objPos, type));
		}

		private System.Collections.IEnumerator EI_LoadingEffect(ResourcesAmount res, UnityEngine.Vector3 objPos, EffectType type)
		{
			EffectBase nextEffect = null;
			EffectResource curEffect = null;
			UnityEngine.Vector3 effectPos = UnityEngine.Vector3.zero;
			// Walks resource types 0 up to Res_MaxIndex - 1; zero or negative amounts are skipped
			// without a wait, so all-zero input reaches Stop at once.
			for (int i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				if (res[i] > 0)
				{
					nextEffect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(type, true);
					curEffect = nextEffect.gameObject.GetComponent<EffectResource>();
					curEffect.icon.SetIcon((ResourceType)i);
					curEffect.value.text = res[i].ToString();
					if (type == EffectType.kEffect_FallDownResource)
					{
						// Fall-down effects show the amount as a loss, e.g. 5 becomes "-5".
						curEffect.value.text = "-" + res[i].ToString();
					}
					curEffect.value.Commit();
					effectPos = objPos;
					// Keeps the spawned effect's own depth and takes only x and y from objPos.
					effectPos.z = nextEffect.transform.position.z;
					nextEffect.transform.position = effectPos;
					// The wait follows every popup, the last included, so three resources give
					// about 1.5 s before Stop.
					yield return new UnityEngine.WaitForSeconds(0.5f);
				}
			}
			Stop();
		}
	}
}
