/*
 * Tracks progress on up to six level tasks and announces when all of them are met. LoadData copies
 * each task's type and target, maps its slot to a ResourceType or ObjectType, and subscribes to
 * the player's resource changes and to object creation and destruction. Each handler updates
 * taskHaveAmount for matching slots, raises event_taskChanged, and hands CheckIfTasksCompleted to
 * Schedule.Action, which leads to event_tasksCompleted once every slot reaches its target.
 * ClearAll resets the arrays, empties both maps and unsubscribes; it is needed before each new
 * LoadData, since the maps reject repeated keys and the handlers would be added twice.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

namespace TimeManagerEngine
{
    public class TaskManager : wqLocalSingletonBehaviour<TaskManager>
    {	
		/// <summary>
		/// Fixed slot count; tasks past the sixth in level data are dropped.
		/// </summary>
		static readonly int maxNumTasks = 6;
		
		/// <summary>
		/// Parallel arrays indexed by slot: the TaskType value as int, the target count, and the
		/// progress so far.
		/// </summary>
		[HideInInspector]public int[] taskType = new int[maxNumTasks];
		[HideInInspector]public int[] taskAmount = new int[maxNumTasks];
        [HideInInspector]public int[] taskHaveAmount = new int[maxNumTasks];
        [HideInInspector]public int endConditionAmountTotal;
        [HideInInspector]public int endConditionAmount03;
        [HideInInspector]public int endConditionAmount02;
        [HideInInspector]public int endConditionAmount01;

		/// <summary>
		/// Slot-to-type maps; a slot sits in at most one of them, and a slot with no mapped type is
		/// in neither.
		/// </summary>
		Dictionary<int, ResourceType> resourcesIndexes = new Dictionary<int, ResourceType>();
		Dictionary<int, ObjectType> objectsIndexes = new Dictionary<int, ObjectType>();

        public event Action event_tasksCompleted;
        public event Action event_taskChanged;
        public override void DoDestroy()
        {
            // Removes only the resource handler; ClearAll is what removes the object handlers as
            // well.
            Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
            base.DoDestroy();
        }

		int i;

        public void ClearAll()
        {
            endConditionAmountTotal = 0;
            endConditionAmount03 = 0;
            endConditionAmount02 = 0;
            endConditionAmount01 = 0;

            for(int i = 0; i < maxNumTasks; i++)
            {
                // An empty slot has target 0 and progress 0, so CheckIfTasksCompleted treats it as
                // met.
                taskType[i] = (int)TaskType.NONE;
                taskAmount[i] = 0;
                taskHaveAmount[i] = 0;
            }

			objectsIndexes.Clear();
			resourcesIndexes.Clear();

			// Removing a handler that was never added has no effect, so this can run before the
			// first LoadData.
			Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
			GameLogicManager.I.event_afterObjectCreated -= Handleevent_afterObjectCreated;	
			GameLogicManager.I.event_beforeObjectDestroyed -= Handleevent_beforeObjectDestroyed;	
		}

		public void LoadData(LDStartCondition start_condition, LDEndCondition end_condition, List<LDTask> level_tasks)
        {
            endConditionAmountTotal = end_condition.end_condition_total;
            endConditionAmount03 = end_condition.end_condition_amount03;
            endConditionAmount02 = end_condition.end_condition_amount02;
            // The first threshold is never below the total. Example: amount01 30 and total 45 give
            // 45.
            endConditionAmount01 = Mathf.Max(end_condition.end_condition_amount01, endConditionAmountTotal);

            for (int i = 0; i < level_tasks.Count; i++)
            {
                if (i >= maxNumTasks)
                    break;

                taskType[i] = level_tasks[i].task_type;
                taskAmount[i] = level_tasks[i].task_amount;
                // Slots from level_tasks.Count upward keep whatever ClearAll left in them.
                taskHaveAmount[i] = 0;

				// Dictionary.Add throws ArgumentException when the slot is already mapped, which
				// is why ClearAll has to run before LoadData.
				AddToDictionaries(i);
			}

			Player.I.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;
			GameLogicManager.I.event_afterObjectCreated += Handleevent_afterObjectCreated;		
			GameLogicManager.I.event_beforeObjectDestroyed += Handleevent_beforeObjectDestroyed;		

			// Raised once after loading so listeners see the new tasks before any progress
			// arrives.
			if(event_taskChanged != null) event_taskChanged();
		}

		void AddToDictionaries(int index)
		{
			// Each building task maps to its exact level variant; turn_on_scene and restore_castle
			// both map to Obj_Castle, so one counted castle advances both slots.
			switch((TaskType)taskType[index])
			{
				case TaskType.build_fireman_house01:	objectsIndexes.Add(index, ObjectType.Obj_FiremanHouse01);		break;
				case TaskType.build_fireman_house02:	objectsIndexes.Add(index, ObjectType.Obj_FiremanHouse02);		break;
				case TaskType.build_fireman_house03:	objectsIndexes.Add(index, ObjectType.Obj_FiremanHouse03);		break;
				
				case TaskType.build_mill01:				objectsIndexes.Add(index, ObjectType.Obj_Mill01);				break;
				case TaskType.build_mill02:				objectsIndexes.Add(index, ObjectType.Obj_Mill02);				break;
				case TaskType.build_mill03:				objectsIndexes.Add(index, ObjectType.Obj_Mill03);				break;
				
				case TaskType.build_mine01:				objectsIndexes.Add(index, ObjectType.Obj_Mine01);				break;
				case TaskType.build_mine02:				objectsIndexes.Add(index, ObjectType.Obj_Mine02);				break;
				case TaskType.build_mine03:				objectsIndexes.Add(index, ObjectType.Obj_Mine03);				break;
				
				case TaskType.build_quarry01:			objectsIndexes.Add(index, ObjectType.Obj_Quarry01);				break;
				case TaskType.build_quarry02:			objectsIndexes.Add(index, ObjectType.Obj_Quarry02);				break;
				case TaskType.build_quarry03:			objectsIndexes.Add(index, ObjectType.Obj_Quarry03);				break;
				
				case TaskType.build_sawmill01:			objectsIndexes.Add(index, ObjectType.Obj_Sawmill01);			break;
				case TaskType.build_sawmill02:			objectsIndexes.Add(index, ObjectType.Obj_Sawmill02);			break;
				case TaskType.build_sawmill03:			objectsIndexes.Add(index, ObjectType.Obj_Sawmill03);			break;
				
				case TaskType.build_wizard_house01:		objectsIndexes.Add(index, ObjectType.Obj_WizardHouse01);		break;
				case TaskType.build_wizard_house02:		objectsIndexes.Add(index, ObjectType.Obj_WizardHouse02);		break;
				case TaskType.build_wizard_house03:		objectsIndexes.Add(index, ObjectType.Obj_WizardHouse03);		break;
				
				case TaskType.build_worker_house01:		objectsIndexes.Add(index, ObjectType.Obj_House01);				break;
				case TaskType.build_worker_house02:		objectsIndexes.Add(index, ObjectType.Obj_House02);				break;
				case TaskType.build_worker_house03:		objectsIndexes.Add(index, ObjectType.Obj_House03);				break;

				case TaskType.build_humorist_house01:	objectsIndexes.Add(index, ObjectType.Obj_HumoristHouse01);		break;
				case TaskType.build_humorist_house02:	objectsIndexes.Add(index, ObjectType.Obj_HumoristHouse02);		break;
				case TaskType.build_humorist_house03:	objectsIndexes.Add(index, ObjectType.Obj_HumoristHouse03);		break;
				
				// Only these four tasks are resource-based; their progress mirrors the player's
				// stock instead of counting events.
				case TaskType.gather_food:				resourcesIndexes.Add(index, ResourceType.Res_Food);				break;
				case TaskType.gather_gem:				resourcesIndexes.Add(index, ResourceType.Res_Gem);				break;
				case TaskType.gather_stone:				resourcesIndexes.Add(index, ResourceType.Res_Stone);			break;
				case TaskType.gather_wood:				resourcesIndexes.Add(index, ResourceType.Res_Wood);				break;
				
				case TaskType.build_bridge:				objectsIndexes.Add(index, ObjectType.Obst_Bridge01);			break;
				case TaskType.remove_pit:				objectsIndexes.Add(index, ObjectType.Obst_Pit01);				break;
				case TaskType.remove_wood:				objectsIndexes.Add(index, ObjectType.Obst_Wood01);				break;
				case TaskType.remove_stone:				objectsIndexes.Add(index, ObjectType.Obst_Stone01);				break;
				case TaskType.remove_swamp:				objectsIndexes.Add(index, ObjectType.Obst_Swamp01);				break;
				
				case TaskType.restore_tree:				objectsIndexes.Add(index, ObjectType.Obj_DeadTree);				break;
				case TaskType.restore_farm:				objectsIndexes.Add(index, ObjectType.Obj_Farm01);				break;
				case TaskType.burn_signal_fire:			objectsIndexes.Add(index, ObjectType.Obj_Tower);				break;
				case TaskType.build_megalith:			objectsIndexes.Add(index, ObjectType.Obj_Stoneheadge);			break;
				case TaskType.take_seed:				objectsIndexes.Add(index, ObjectType.Obj_MagicTree);			break;
				case TaskType.plant_tree:				objectsIndexes.Add(index, ObjectType.Obj_GardenTree);			break;
				case TaskType.restore_wharf:			objectsIndexes.Add(index, ObjectType.Obj_Wharf);				break;
				case TaskType.plant_waterlily:			objectsIndexes.Add(index, ObjectType.Obst_Waterlily);			break;
				
				case TaskType.drive_away_kraken:		objectsIndexes.Add(index, ObjectType.Obst_Kraken);				break;
				case TaskType.enable_portal:			objectsIndexes.Add(index, ObjectType.Obj_Portal);				break;
				case TaskType.restore_altar:			objectsIndexes.Add(index, ObjectType.Obj_Altar);				break;
				case TaskType.restore_beehive:			objectsIndexes.Add(index, ObjectType.Obj_Behives);				break;
				case TaskType.restore_well:				objectsIndexes.Add(index, ObjectType.Obj_WaterColumn);			break;
				case TaskType.restore_net:				objectsIndexes.Add(index, ObjectType.Obj_FishNet);				break;
				case TaskType.build_statue:				objectsIndexes.Add(index, ObjectType.Obj_Statue);				break;
				case TaskType.build_cableway:			objectsIndexes.Add(index, ObjectType.Obj_Cableway);				break;
				case TaskType.remove_troll:				objectsIndexes.Add(index, ObjectType.Obst_Troll);				break;
				case TaskType.turn_on_scene:			objectsIndexes.Add(index, ObjectType.Obj_Castle);				break;
				case TaskType.restore_castle:			objectsIndexes.Add(index, ObjectType.Obj_Castle);				break;
				
				// These gather and drive_away tasks count objects, not resources, so they go
				// through the object handlers.
				case TaskType.gather_key:				objectsIndexes.Add(index, ObjectType.Res_Key);					break;
				case TaskType.gather_crown:				objectsIndexes.Add(index, ObjectType.Res_Crown);				break;
				case TaskType.gather_aircraft:			objectsIndexes.Add(index, ObjectType.Obst_Aircraft);			break;
				case TaskType.gather_beacon: 			objectsIndexes.Add(index, ObjectType.Obst_Beacon);				break;
				case TaskType.gather_bigwood: 			objectsIndexes.Add(index, ObjectType.Obst_Bigwood);				break;
				case TaskType.gather_glider:			objectsIndexes.Add(index, ObjectType.Obst_Glider);				break;
				case TaskType.gather_gong:				objectsIndexes.Add(index, ObjectType.Obst_Gong);				break;
				case TaskType.gather_greatwall:			objectsIndexes.Add(index, ObjectType.Obst_Greatwall);			break;
				case TaskType.gather_helicopter:		objectsIndexes.Add(index, ObjectType.Obst_Helicopter);			break;
				case TaskType.gather_hermitage:			objectsIndexes.Add(index, ObjectType.Obst_Hermitage);			break;
				case TaskType.gather_hospital:			objectsIndexes.Add(index, ObjectType.Obst_Hospital); 			break;
				case TaskType.gather_hourglass:			objectsIndexes.Add(index, ObjectType.Obst_Hourglass);			break;
				case TaskType.gather_iceboulder:		objectsIndexes.Add(index, ObjectType.Obst_Iceboulder);			break;
				case TaskType.gather_martialarts:		objectsIndexes.Add(index, ObjectType.Obst_Martialarts);			break;
				case TaskType.gather_offroad:			objectsIndexes.Add(index, ObjectType.Obst_Offroad);				break;
				case TaskType.gather_pandastatue:		objectsIndexes.Add(index, ObjectType.Obst_Pandastatue);			break;
				case TaskType.gather_redchest:			objectsIndexes.Add(index, ObjectType.Obst_Redchest);			break;
				case TaskType.gather_shelter:			objectsIndexes.Add(index, ObjectType.Obst_Shelter);				break;
				case TaskType.gather_support:			objectsIndexes.Add(index, ObjectType.Obst_Support);				break;
				case TaskType.gather_fiord:				objectsIndexes.Add(index, ObjectType.Obst_Fiord);				break;
				case TaskType.gather_treehouse:			objectsIndexes.Add(index, ObjectType.Obst_Treehouse);			break;
				case TaskType.drive_away_dinosaur:		objectsIndexes.Add(index, ObjectType.Obst_Slepyhead);			break;
				case TaskType.drive_away_mammoth:		objectsIndexes.Add(index, ObjectType.Obst_Fern01);				break;
				case TaskType.gather_concerthall:		objectsIndexes.Add(index, ObjectType.Obj_ConcertHall);			break;
				case TaskType.gather_chest:				objectsIndexes.Add(index, ObjectType.Obj_Chest_Artifact);				break;
				
				default:
					// NONE marks an empty slot and is skipped without a message; any other
					// unmapped value is logged and the slot gets no mapping.
					if(taskType[index] != (int)TaskType.NONE)
						Debug.LogError("Case for "+ (TaskType)taskType[index] +" undefined");
				break;
			}
		}

		void Handleevent_resourcesAmountChanged(ResourcesAmount obj)
		{
			// Uses the shared counter i, as does CheckIfTasksCompleted.
			for(i = 0; i < maxNumTasks; i++)
			{
				if(resourcesIndexes.ContainsKey(i))
				{
					// Overwrites rather than adds, so spending a resource lowers task progress
					// again. Example: stock 60 after gathering, then 40 after a purchase, leaves
					// progress at 40.
					taskHaveAmount[i] = Player.I.ResourcesHave[(int)resourcesIndexes[i]];
					if(event_taskChanged != null) event_taskChanged();
				}
			}

			// Passes the check to Schedule.Action with 0.1 rather than calling it here.
			Schedule.Action(() => CheckIfTasksCompleted(), 0.1f);
		}
		
		public void EarnTask(BaseObject obj)
		{
			// Counts the object for every slot mapped to its type; unlike the handlers, it
			// schedules no completion check.
			ObjectType type = obj.ObjectType;

			if(obj is ChestProduction) type = ObjectType.Obj_Chest_Artifact;

			foreach(int index in objectsIndexes.Keys)
			{
				if(objectsIndexes[index] == type)
				{
					taskHaveAmount[index] += 1;

					if(event_taskChanged != null) event_taskChanged();
				}
			}
		}

		void Handleevent_afterObjectCreated(BaseObject obj)
		{
			ObjectType type = obj.ObjectType;

			// Any farm counts as Obj_Farm01 whatever its level.
			if(obj.IsFarm)
			{
				type = ObjectType.Obj_Farm01;
			}

			// Garden trees count only once they are in the tree state.
			if(obj.IsGardenTree && (obj as GardenTree).state != GardenTree.State.tree) return;
			
			// Every slot mapped to this type advances, so two tasks for one type both move on a
			// single event.
			foreach(int index in objectsIndexes.Keys)
			{
				if(objectsIndexes[index] == type)
				{
					taskHaveAmount[index] += 1;
					if(event_taskChanged != null) event_taskChanged();
				}
			}

			Schedule.Action(() => CheckIfTasksCompleted(), 0.1f);
		}

		void Handleevent_beforeObjectDestroyed(BaseObject obj)
		{
			ObjectType type = obj.ObjectType;

			// A waterlily whose additionalInfo_1 is 1 is not counted at all.
			if(obj.IsWaterlily && obj.additionalInfo_1 == 1)
			{
				return;
			}

			//Convert specific object type to common
			if( obj.ObjectType == ObjectType.Obst_Pit02 ||
				obj.ObjectType == ObjectType.Obst_Pit03
			)
			{
				type = ObjectType.Obst_Pit01;
			}
			else if(
				obj.ObjectType == ObjectType.Obst_Wood02 ||
				obj.ObjectType == ObjectType.Obst_Wood03
			)
			{
				type = ObjectType.Obst_Wood01;
			}
			else if(
				obj.ObjectType == ObjectType.Obst_Stone02 ||
				obj.ObjectType == ObjectType.Obst_Stone03 ||
				obj.ObjectType == ObjectType.Obst_Bridge03 ||
				obj.ObjectType == ObjectType.Obst_Bridge04
			)
			{
				// Bridge03 and Bridge04 count as Obst_Stone01, while Bridge02 below counts as
				// Obst_Bridge01.
				type = ObjectType.Obst_Stone01;
			}
			else if(
				obj.ObjectType == ObjectType.Obst_Swamp02 ||
				obj.ObjectType == ObjectType.Obst_Swamp03
			)
			{
				type = ObjectType.Obst_Swamp01;
			}
			else if(obj.ObjectType == ObjectType.Obst_Bridge02)
			{
				type = ObjectType.Obst_Bridge01;
			}

			// An epic building first gets CheckForUpgrade and counts only once its TaskComplited
			// reports true.
			if(obj.IsEpickBuilding)
			{
				(obj as Obstacle).EpicBuilding.CheckForUpgrade();
				if(!(obj as Obstacle).EpicBuilding.TaskComplited) return;
			}

			foreach(int index in objectsIndexes.Keys)
			{
				if(objectsIndexes[index] == type)
				{
					taskHaveAmount[index] += 1;
					if(event_taskChanged != null) event_taskChanged();
				}
			}

			Schedule.Action(() => CheckIfTasksCompleted(), 0.1f);
		}
		
		bool CheckIfTasksCompleted()
		{
			// Returns false at the first slot below target, so the event fires only when all six
			// slots are met; each later scheduled call that finds them met raises it again.
			for(i = 0; i < taskAmount.Length; i++)
			{
				if(taskHaveAmount[i] < taskAmount[i]) return false;
			}

			if(event_tasksCompleted != null) event_tasksCompleted();

			return true;
		}

		public void Edt_ForceWin()
		{
			// Raises completion without looking at any counts.
			if(event_tasksCompleted != null) event_tasksCompleted();
		}
	}
}
