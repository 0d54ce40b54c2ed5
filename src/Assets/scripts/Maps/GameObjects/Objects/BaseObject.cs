/*
 * Base component for every placed map object. It holds the object type and two per-object integers
 * that select its variant, keeps the object listed in its path point's objects, and picks its
 * sprite from type and variant in Init. DeInit handles removal: it either turns certain obstacles
 * into their cleared form in place or schedules the GameObject's destruction. The Is* properties
 * are thin type checks through GameConsts that subclasses use to choose behaviour, and
 * fakeWorkPoint is the default spot workers are sent to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class BaseObject : MonoBehaviour
	{
		[Header("BaseObject Fields")]
		public tk2dSpriteCollectionData objectsAtlas;

		public tk2dBaseSprite spriteObject;

		public tk2dUIItem uiItem;

		private int objectID;

		[SerializeField]
		private ObjectType objectType;

		/// <summary>
		/// Variant value whose meaning depends on the type: bridge side (0 left, else right),
		/// portal disabled when 1, and the dead-tree sprite suffix. Subclasses such as Altar give
		/// it their own meaning.
		/// </summary>
		[HideInInspector]
		public int additionalInfo_1;

		/// <summary>
		/// Second variant value; for portals it picks the colour (0 blue, 1 green, 2 violet).
		/// </summary>
		[HideInInspector]
		public int additionalInfo_2;

		public Vector3 spawnPoint;

		public List<Vector3> newWorkPoints;

		protected PathPoint objectPathPoint;

		private bool _obstDestroyed;

		private int m_RewardMultiplier = 1;

		[NonSerialized]
		public ActionType currentAction_passive;

		public ObjectType ObjectTypePublic
		{
			get
			{
				return objectType;
			}
		}

		public bool ObstDestroyed
		{
			get
			{
				return _obstDestroyed;
			}
			set
			{
				_obstDestroyed = value;
			}
		}

		public int RewardMultiplier
		{
			get
			{
				return m_RewardMultiplier;
			}
			set
			{
				// Values of zero or less become 1, so the multiplier is always at least 1.
				if (value <= 0)
					value = 1;

				m_RewardMultiplier = value;
			}
		}

		public int ObjectID
		{
			get { return objectID; }
			set { objectID = value; }
		}

		public ObjectType ObjectType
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

		/// <summary>
		/// Setting this moves the object between path points: it leaves the old point's
		/// PointObjects and then joins the new one. OnPathPointChanged runs only when the value
		/// really changes. The membership check below also re-adds the object if it is missing from
		/// the same point. Setting null just unregisters it.
		/// </summary>
		public PathPoint ObjectPathPoint
		{
			get
			{
				return objectPathPoint;
			}
			set
			{
				if (objectPathPoint != value)
				{
					if (objectPathPoint != null)
					{
						objectPathPoint.PointObjects.Remove(this);
					}
					objectPathPoint = value;
					OnPathPointChanged();
				}

				if (objectPathPoint != null && !ObjectPathPoint.PointObjects.Contains(this))
				{
					objectPathPoint.PointObjects.Add(this);
				}
			}
		}
		
		/// <summary>
		/// Hook for subclasses; it runs after objectPathPoint already holds the new value.
		/// </summary>
		protected virtual void OnPathPointChanged()
		{
			
		}

		public void AddWorkPoint(Vector3 position)
		{
			newWorkPoints.Add(position);
		}

		/// <summary>
		/// Obst_Convert objects are hidden. Other objects that have a sprite get it from
		/// GetSpriteName, and keep their current sprite when that name is empty. Each call also
		/// builds fakeWorkPoint as a new child at the object's own origin.
		/// </summary>
		public virtual void Init(ObjectType objType)
		{
			objectType = objType;
			if (objType == ObjectType.Obst_Convert)
			{
				GetComponent<Renderer>().enabled = false;
			}
			else if (spriteObject != null)
			{
				string spriteName = GetSpriteName(objType, additionalInfo_1, additionalInfo_2);
				if (!string.IsNullOrEmpty(spriteName))
				{
					spriteObject.SetSprite(objectsAtlas, spriteName);
				}
				GetComponent<Renderer>().enabled = true;
			}

			fakeWorkPoint = new WorkPoint();
			fakeWorkPoint.visualPoint = new GameObject("fakeWorkPoint").transform;
			fakeWorkPoint.visualPoint.parent = transform;
			fakeWorkPoint.visualPoint.localPosition = Vector3.zero;
		}

		/// <summary>
		/// Returns true only when destruction was scheduled. Obstacles are flagged as destroyed
		/// first. Bridges, pits, swamps and waterlilies are never destroyed here, even when destroy
		/// is set: they stay in place and change into their passable form with the collider turned
		/// off.
		/// </summary>
		public virtual bool DeInit(bool destroy = false, float destroyDelay = 0f)
		{
			if (IsObstacle)
			{
				_obstDestroyed = true;
			}

			if (!GameConsts.IsObst_Waterlily(objectType) || additionalInfo_1 != 1)
			{
				// Leaving the path point's object list means the object no longer counts as
				// standing on that point.
				if (objectPathPoint != null)
				{
					objectPathPoint.PointObjects.Remove(this);
				}
			}
			if (GameConsts.IsObst_Bridge(objectType))
			{
				// The intact bridge sprite is the broken name without its _broken suffix; for
				// example, obst_bridge02_left_broken becomes obst_bridge02_left.
				spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name.Replace("_broken", ""));
				gameObject.GetComponent<Collider>().enabled = false;
			}
			else if (GameConsts.IsObst_Pit(objectType))
			{
				// Pits and swamps switch to a companion sprite named by adding a suffix to the
				// current one.
				spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name + "_engulf");
				gameObject.GetComponent<Collider>().enabled = false;
			}
			else if (GameConsts.IsObst_Swamp(objectType))
			{
				spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name + "_bridge");
				gameObject.GetComponent<Collider>().enabled = false;
			}
			else if (GameConsts.IsObst_Waterlily(objectType))
			{
				gameObject.GetComponent<Collider>().enabled = false;
				if (objectPathPoint != null)
				{
					objectPathPoint.PointObjects.Remove(this);
				}
				// Int Random.Range excludes 4, so one of plant1, plant2 or plant3 plays.
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("plant" + UnityEngine.Random.Range(1, 4));
				gameObject.GetComponent<Collider>().enabled = false;
			}
			else if (destroy)
			{
				if (gameObject && gameObject.GetComponent<Collider>() != null)
				{
					gameObject.GetComponent<Collider>().enabled = false;
				}
				// The collider goes off at once so the object cannot be clicked during the delay;
				// the GameObject itself goes later through DestroySelf.
				Schedule.Action(DestroySelf, destroyDelay);
				return true;
			}
			return false;
		}

		private void DestroySelf()
		{
			Schedule.RemoveAction(DestroySelf);
			UnityEngine.Object.Destroy(gameObject);
		}

		/// <summary>
		/// Returns the sprite name for a type and its variant values, or an empty string when the
		/// type has no fixed sprite, which Init treats as "keep the current sprite". Resources and
		/// pit, stone, swamp and wood obstacles use the lowercased enum name.
		/// </summary>
		protected static string GetSpriteName(ObjectType objType, int additionalInfo1, int additionalInfo2)
		{
			if (GameConsts.IsResource(objType))
			{
				return objType.ToString().ToLower();
			}
			else if (GameConsts.IsObst_Bridge(objType))
			{
				string spriteName = "obst_bridge01";
				if (objType == ObjectType.Obst_Bridge02)
				{
					spriteName = "obst_bridge02";
				}
				else if (objType == ObjectType.Obst_Bridge03)
				{
					spriteName = "obst_bridge03";
				}
				else if (objType == ObjectType.Obst_Bridge04)
				{
					spriteName = "obst_bridge04";
				}

				// Example: Obst_Bridge03 with additionalInfo1 of 1 gives
				// obst_bridge03_right_broken. Bridge types other than 02 to 04 use the 01 base
				// name.
				if (additionalInfo1 == 0)
				{
					spriteName += "_left";
				}
				else
				{
					spriteName += "_right";
				}
				spriteName += "_broken";

				return spriteName;
			}
			else if (GameConsts.IsObst_Waterlily(objType))
			{
				return "water_leaf_1";
			}
			else if (GameConsts.IsObst_Pit(objType) || GameConsts.IsObst_Stone(objType) || GameConsts.IsObst_Swamp(objType) ||
					 GameConsts.IsObst_Wood(objType))
			{
				return objType.ToString().ToLower();
			}
			else if (GameConsts.IsPortal(objType))
			{
				// Example: additionalInfo1 of 1 and additionalInfo2 of 2 give
				// portal_violet_disabled, while additionalInfo1 of 0 gives the active
				// portal_violet.
				bool isActive = additionalInfo1 != 1;
				string color = null;
				switch (additionalInfo2)
				{
					case 0:
						color = "blue";
						break;
					
					case 1:
						color = "green";
						break;
					
					case 2:
						color = "violet";
						break;
				}

				return "portal_" + color + (isActive ? "" : "_disabled");
			}
			else if (GameConsts.IsMagicTree(objType))
			{
				return "magic_tree_bed";
			}
			else if (GameConsts.IsFarm(objType))
			{
				// The farm kind is the type's offset from Obj_Farm01, so the farm object types
				// must stay contiguous and in the same order as FarmType.
				FarmType farmType = (FarmType)(objType - ObjectType.Obj_Farm01);
				return "farm_" + farmType;
			}
			else if (GameConsts.IsWaterColumn(objType))
			{
				return "water_column_1";
			}
			else if (GameConsts.IsDeadTree(objType))
			{
				// The variant value becomes the numeric suffix of the sprite name.
				return "garden_tress_burnen_" + additionalInfo1.ToString();
			}
			else if (GameConsts.IsEpicBuild(objType))
			{
				// Epic builds that match none of these checks fall through to the empty name.
				if (GameConsts.IsAircraft(objType))
				{
					return "obst_aircraft_bridge";
				}
				else if (GameConsts.IsBeacon(objType))
				{
					return "obst_beacon_bridge";
				}
				else if (GameConsts.IsBigwood(objType))
				{
					return "obst_bigwood_bridge";
				}
				else if (GameConsts.IsGlider(objType))
				{
					return "obst_glider_bridge";
				}
				else if (GameConsts.IsGong(objType))
				{
					return "obst_gong_bridge";
				}
				else if (GameConsts.IsGreatwall(objType))
				{
					return "obst_greatwall_bridge";
				}
				else if (GameConsts.IsHelicopter(objType))
				{
					return "obst_helicopter_bridge";
				}
				else if (GameConsts.IsHermitage(objType))
				{
					return "obst_hermitage_bridge";
				}
				else if (GameConsts.IsHospital(objType))
				{
					return "obst_hospital_bridge";
				}
				else if (GameConsts.IsConcertHall(objType))
				{
					return "concert_hall_1";
				}
				else if (GameConsts.IsHourglass(objType))
				{
					return "obst_hourglass_bridge";
				}
				else if (GameConsts.IsIceboulder(objType))
				{
					return "obst_iceboulder_bridge";
				}
				else if (GameConsts.IsMartialarts(objType))
				{
					return "obst_martialarts_bridge";
				}
				else if (GameConsts.IsOffroad(objType))
				{
					return "obst_offroad_bridge";
				}
				else if (GameConsts.IsPandastatue(objType))
				{
					return "obst_pandastatue_bridge";
				}
				else if (GameConsts.IsRedchest(objType))
				{
					return "obst_redchest_bridge";
				}
				else if (GameConsts.IsShelter(objType))
				{
					return "obst_shelter_bridge";
				}
				else if (GameConsts.IsSupport(objType))
				{
					return "obst_support_bridge";
				}
				else if (GameConsts.IsCastle(objType))
				{
					return "boer_1";
				}
				else if (GameConsts.IsFiord(objType))
				{
					return "obst_fiord_bridge";
				}
				else if (GameConsts.IsTreeHouse(objType))
				{
					return "obst_treehouse_bridge";
				}
				else if (GameConsts.IsCrown(objType))
				{
					return "tower_1";
				}
				else if (GameConsts.IsKey(objType))
				{
					return "rocket_1";
				}
			}
			else if (objType == ObjectType.Obj_BuildingPlace)
			{
				return "building_place01";
			}
			return string.Empty;
		}

		/// <summary>
		/// Default for objects without real work points: every worker gets the same point at the
		/// object's origin. Subclasses can override this to offer real points.
		/// </summary>
		public virtual WorkPoint GetClosestFreeWorkPoint(Vector3 workerPosition)
		{
			return fakeWorkPoint;
		}

		public bool IsBuildingPlace
		{
			get { return GameConsts.IsBuildingPlace(ObjectType); }
		}

		public bool IsHouse
		{
			get { return GameConsts.IsHouse(ObjectType); }
		}

		public bool IsFiremanHouse
		{
			get { return GameConsts.IsFiremanHouse(ObjectType); }
		}

		public bool IsWizardHouse
		{
			get { return GameConsts.IsWizardHouse(ObjectType); }
		}
		public bool IsHumoristHouse
		{
			get { return GameConsts.IsHumoristHouse(ObjectType); }
		}
		public bool IsMill
		{
			get { return GameConsts.IsMill(ObjectType); }
		}
		public bool IsSawmill
		{
			get { return GameConsts.IsSawmill(ObjectType); }
		}
		public bool IsQuarry
		{
			get { return GameConsts.IsQuarry(ObjectType); }
		}
		public bool IsMine
		{
			get { return GameConsts.IsMine(ObjectType); }
		}
		public bool IsFarm
		{
			get { return GameConsts.IsFarm(ObjectType); }
		}
		public bool IsObstacle
		{
			get { return GameConsts.IsObstacle(ObjectType); }
		}

		/// <summary>
		/// Only mills, mines, quarries and sawmills count here; BaseBuilding uses this to set the
		/// level cap.
		/// </summary>
		public bool IsProductionBuilding
		{
			get
			{
				return IsMill || IsMine || IsQuarry || IsSawmill;
			}
		}

		public bool IsResource
		{
			get { return GameConsts.IsResource(ObjectType); }
		}

		public bool IsDeadTree
		{
			get { return GameConsts.IsDeadTree(ObjectType); }
		}

		public bool IsGardenTree
		{
			get { return GameConsts.IsGardenTree(ObjectType); }
		}

		public bool IsResourceChest
		{
			get { return GameConsts.IsResourceChest(ObjectType); }
		}

		public bool IsStoneheadge
		{
			get { return GameConsts.IsStoneheadge(ObjectType); }
		}

		public bool IsMagicTree
		{
			get { return GameConsts.IsMagicTree(ObjectType); }
		}

		public bool IsObst_Bees
		{
			get { return GameConsts.IsObst_Bees(ObjectType); }
		}

		public bool IsBeeHives
		{
			get { return GameConsts.IsBeeHives(ObjectType); }
		}

		public bool IsFishNet
		{
			get { return GameConsts.IsFishNet(ObjectType); }
		}

		public bool IsTower
		{
			get { return GameConsts.IsTower(ObjectType); }
		}

		public bool IsCastle
		{
			get { return GameConsts.IsCastle(ObjectType); }
		}

		public bool IsStatue
		{
			get { return GameConsts.IsStatue(ObjectType); }
		}

		public bool IsWharf
		{
			get { return GameConsts.IsWharf(ObjectType); }
		}

		public bool IsWaterlily
		{
			get { return GameConsts.IsWaterlily(ObjectType); }
		}

		public bool IsKraken
		{
			get { return GameConsts.IsKraken(ObjectType); }
		}

		public bool IsFern
		{
			get { return GameConsts.IsObst_Fern(ObjectType); }
		}

		public bool IsPortal
		{
			get { return GameConsts.IsPortal(ObjectType); }
		}

		public bool IsCableway
		{
			get { return GameConsts.IsCableway(ObjectType); }
		}

		public bool IsAltar
		{
			get { return GameConsts.IsAltar(ObjectType); }
		}

		public bool IsWaterColumn
		{
			get { return GameConsts.IsWaterColumn(ObjectType); }
		}

		public bool IsHall
		{
			get { return GameConsts.IsHall(ObjectType); }
		}

		public bool IsGremlin
		{
			get { return GameConsts.IsGremlin(ObjectType); }
		}
		public bool IsSleepyhead
		{
			get { return GameConsts.IsObst_Sleepyhead(ObjectType); }
		}

		public bool IsTroll
		{
			get { return GameConsts.IsObst_Troll(ObjectType); }
		}

		public bool IsEpickBuilding
		{
			get { return GameConsts.IsEpicBuild(ObjectType); }
		}
		public bool IsHospital
		{
			get {
				Debug.Log("Hospital");
				return GameConsts.IsHospital(ObjectType); 
			}
		}
		public bool IsConcertHall
		{
			get { return GameConsts.IsConcertHall(ObjectType); }
		}

		/// <summary>
		/// Created by Init, so it is unset until Init has run.
		/// </summary>
		public WorkPoint fakeWorkPoint;
	}
}
