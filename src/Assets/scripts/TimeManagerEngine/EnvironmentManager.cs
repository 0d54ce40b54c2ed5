/*
 * Builds a level's environment decorations from level data: each LDEnvObject becomes a dedicated
 * animated prefab when _environments lists its type, or a generic BaseEnvObject set up with a
 * sprite otherwise. Every instance is tracked in objectsList so ClearAll can destroy them all. The
 * shared tempPos field carries each object's position from LoadData into the instantiate helpers,
 * so it must be set before they are called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EnvironmentManager : wqLocalSingletonBehaviour<EnvironmentManager>
	{
		public UnityEngine.GameObject baseEnvObjectPrefab;

		[UnityEngine.SerializeField]
		private System.Collections.Generic.List<EnvironmentPrefab> _environments;

		private UnityEngine.GameObject tempGameObj;

		private UnityEngine.Vector3 tempPos = UnityEngine.Vector3.zero;

		private BaseEnvObject tempEnvObj;

		private System.Collections.Generic.List<BaseEnvObject> objectsList = new System.Collections.Generic.List<BaseEnvObject>();

		public void ClearAll()
		{
			foreach (BaseEnvObject obj in objectsList)
			{
				// DestroyImmediate removes each object at once rather than at the end of the
				// frame.
				UnityEngine.Object.DestroyImmediate(obj.gameObject);
			}
			objectsList.Clear();
		}

		public void LoadData(System.Collections.Generic.List<LDEnvObject> env_objects)
		{
			System.Collections.Generic.List<EnvironmentType> availableEnvironments = new System.Collections.Generic.List<EnvironmentType>();
			foreach (EnvironmentPrefab availableEnv in _environments)
			{
				availableEnvironments.Add(availableEnv.EnvironmentType);
			}
			foreach (LDEnvObject obj in env_objects)
			{
				tempPos.x = obj.pos_x;
				tempPos.y = obj.pos_y;
				// Depth grows with y, e.g. y = 500 adds 0.05, so objects placed higher sit
				// slightly farther back than lower ones.
				tempPos.z = base.transform.position.z + tempPos.y * 0.0001f;
				if (availableEnvironments.Contains((EnvironmentType)obj.type))
				{
					InstantiateAnimatedEnvironmentObject(tempGameObj, obj);
				}
				else
				{
					InstantiateEnvironmentObject(tempGameObj, obj);
				}
			}
		}

		private void InstantiateAnimatedEnvironmentObject(UnityEngine.GameObject gameObject, LDEnvObject obj)
		{
			// This instance is not parented under the manager or given an ID; it shows whatever
			// its prefab holds.
			UnityEngine.GameObject newEnv = Instantiate(GetEnvironmentPrefab((EnvironmentType)obj.type), tempPos, UnityEngine.Quaternion.identity);
			tempEnvObj = newEnv.GetComponent<BaseEnvObject>();
			objectsList.Add(tempEnvObj);
		}

		private void InstantiateEnvironmentObject(UnityEngine.GameObject gameObject, LDEnvObject obj)
		{
			UnityEngine.GameObject newEnv = Instantiate(baseEnvObjectPrefab, tempPos, UnityEngine.Quaternion.identity);
			newEnv.transform.parent = base.transform;
			tempEnvObj = newEnv.GetComponent<BaseEnvObject>();
			tempEnvObj.ObjectID = obj.id;
			tempEnvObj.Init((EnvironmentType)obj.type);
			objectsList.Add(tempEnvObj);
		}

		private UnityEngine.GameObject GetEnvironmentPrefab(EnvironmentType environmentType)
		{
			foreach (EnvironmentPrefab environment in _environments)
			{
				if (environment.EnvironmentType == environmentType)
				{
					// The first match wins; LoadData only calls this for types taken from
					// _environments, so a match is found.
					return environment.EnvirnmentPrefab;
				}
			}
			return null;
		}
	}
}
