/*
 * Shows one static environment decoration: Init takes an EnvironmentType, hides the renderer for
 * kNone, and otherwise picks the atlas sprite named after the enum value.
 */
namespace TimeManagerEngine
{
	public class BaseEnvObject : UnityEngine.MonoBehaviour
	{
		public tk2dSpriteCollectionData objectsEnvAtlas;

		public tk2dBaseSprite spriteEnvObject;

		private int objectID;

		[UnityEngine.SerializeField]
		[ReadOnly]
		private EnvironmentType objectType;

		public int ObjectID
		{
			get
			{
				return objectID;
			}
			set
			{
				objectID = value;
			}
		}

		public EnvironmentType ObjectType
		{
			get
			{
				return objectType;
			}
			set
			{
				objectType = value;
			}
		}

		public void Init(EnvironmentType objType)
		{
			objectType = objType;
			// kNone returns before touching the sprite, so the old sprite stays assigned but
			// invisible.
			if (objType == EnvironmentType.kNone)
			{
				GetComponent<UnityEngine.Renderer>().enabled = false;
				return;
			}
			spriteEnvObject.SetSprite(objectsEnvAtlas, GetSpriteName(objType));
			GetComponent<UnityEngine.Renderer>().enabled = true;
		}

		private string GetSpriteName(EnvironmentType objType)
		{
			// The sprite name is the enum member name with every "Env_" removed, so a member Env_X
			// maps to sprite X.
			return objType.ToString().Replace("Env_", "");
		}
	}
}
