/*
 * Schedules player-ordered actions on map objects. AddAction charges the cost and queues an Action
 * with a checkmark. Update then sends free workers from houses, ordered by path length, until each
 * queued action is fully staffed, and worker callbacks close actions out. An Action waits in
 * actionsQueue and joins actionsInProgress with its first dispatched worker, so a partly staffed
 * action is in both lists until staffed. RemoveAction can cancel and refund only actions that have
 * not started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace TimeManagerEngine
{
	/// <summary>
	/// Actions queue manager.
	/// </summary>
	public class ActionsQueueManager : wqLocalSingletonBehaviour<ActionsQueueManager>
	{
		#region Nested type : Action 

		[Serializable]
		public class Action
		{
			public ResourcesAmount cost;

			public ResourcesAmount reward;

			public BaseObject target;

			public ActionType action;

			public GameObject gui_checkmark;

			public GameObject gui_circle;

			/// <summary>
			/// Units sent for this action; WorkerFinishedWork removes them one by one and closes
			/// the action when the list is empty.
			/// </summary>
			public List<Unit> usedWorkers = new List<Unit>();

			/// <summary>
			/// Per-type count of dispatched workers, compared against cost in Update to decide when
			/// the action is fully staffed.
			/// </summary>
			public ResourcesAmount usedWorkesCountByType = new ResourcesAmount();
		}
		#endregion


		/// <summary>
		/// Caps waiting actions only; actions already in progress do not count toward it.
		/// </summary>
		public const int MaxActionsInQueue = 10;

		public GameObject prefab_checkmark;

		public GameObject prefab_circle;

		/// <summary>
		/// The actions queue.
		/// </summary>
		public List<Action> actionsQueue = new List<Action>();

		/// <summary>
		/// The actions in progress.
		/// </summary>
		public List<Action> actionsInProgress = new List<Action>();

		#region Adding/Removing

		/// <summary>
		/// Adds the action.
		/// </summary>
		/// <param name="actType">Act type.</param>
		/// <param name="target">Target.</param>
		public void AddAction(ActionType actType, BaseObject target)
		{
			// A target can hold one action at a time, queued or in progress, so a second order on
			// the same object is silently dropped, as is any order once ten actions are waiting.
			if (actionsQueue.Any(a => a.target == target) ||
			    actionsInProgress.Any(a => a.target == target) ||
			    actionsQueue.Count >= MaxActionsInQueue)
			{
				return;
			}

			var action = new Action();
			action.cost = wqLocalSingletonBehaviour<GameLogicManager>.I.GetResourcesAmountForAction(actType, target);
			action.reward = wqLocalSingletonBehaviour<GameLogicManager>.I.GetReward(actType, target);
			// Halls give no reward here and are also passed as null to DecreaseResources below.
			if (target.IsHall)
			{
				action.reward = new ResourcesAmount();
			}
			action.target = target;
			action.action = actType;
			// The checkmark is parented to the target so it follows it; offsets per object kind
			// place it over that sprite, and other kinds get a small z offset only.
			action.gui_checkmark = Instantiate(prefab_checkmark);
			action.gui_checkmark.transform.parent = target.transform;
			if (target.IsGremlin)
			{
				action.gui_checkmark.transform.localPosition = new Vector3(0f, 70f, -70f);
			}
			else if (target.IsSleepyhead)
			{
				action.gui_checkmark.transform.localPosition = new Vector3(0f, 120f, -120f);
			}
			else if (target.IsCastle)
			{
				action.gui_checkmark.transform.localPosition = new Vector3(0, 128f, -300f);
			}
			else if (target.IsQuarry)
			{
				action.gui_checkmark.transform.localPosition = new Vector3(80f, 55f, -10f);
			}
			else if (target.IsMill)
			{
				action.gui_checkmark.transform.localPosition = new Vector3(70f, 0f, -10f);
			}
			else if (target.IsMine)
			{
				action.gui_checkmark.transform.localPosition = new Vector3(-25f, -25f, -100f);
			}
			else if (target.IsTroll)
			{
				action.gui_checkmark.transform.localPosition = new Vector3(0f, 0f, -75f);
			}
			else if (target.IsFern)
			{
				action.gui_checkmark.transform.localPosition = new Vector3(0f, 65f, -100f);
			}
			else if (target.IsGardenTree)
			{
				action.gui_checkmark.transform.localPosition = new Vector3(0f, 80f, -10f);
			}
			else
			{
				action.gui_checkmark.transform.localPosition = new Vector3(0, 0, -10f);
			}
			// The cost is charged up front from a new ResourcesAmount built from it and passed
			// through ResetWorkers, so action.cost keeps its worker counts for staffing in Update;
			// RemoveAction refunds the same amount.
			Player.I.DecreaseResources(
				new ResourcesAmount(action.cost).ResetWorkers(),
				target.IsHall ? null : target as BaseMapObject);
			if (target is BaseMapObject)
			{
				(target as BaseMapObject).currentAction_passive = actType;
			}
			actionsQueue.Add(action);
		}

		/// <summary>
		/// Removes the action.
		/// </summary>
		/// <param name="actType">Act type.</param>
		/// <param name="target">Target.</param>
		public void RemoveAction(ActionType actType, BaseObject target)
		{
			var a = actionsQueue.FirstOrDefault(x => x.action == actType && x.target == target);
			var inp = actionsInProgress.FirstOrDefault(x => x.action == actType && x.target == target);
			// Cancelling works only before any worker has been sent; once the action is in
			// actionsInProgress this does nothing.
			if (a != null && inp == null)
			{
				actionsQueue.Remove(a);
				Player.Instance.AddResources(
					new ResourcesAmount(a.cost).ResetWorkers(), null);
				if (a.gui_checkmark != null)
				{
					Destroy(a.gui_checkmark);
				}
				a.target.currentAction_passive = ActionType.Act_None;
				if (a.target is BaseMapObject)
				{
					(a.target as BaseMapObject).neededWorkers = 0;
				}
			}
		}

		#endregion

		#region Update 

		private void Update()
		{
			if (actionsQueue.Count == 0)
			{
				return;
			}
			//имеются в наличии ресурсы, которые можно отправить на выполнение действия
			ResourcesAmount availableRes = new ResourcesAmount(Player.I.ResourcesHave);
			for (int i = 0; i < actionsQueue.Count && availableRes.haveWorkers; ++i)
			{
				var curAction = actionsQueue[i];
				//если исследуют развалины то создаём кружок вокруг спрайта карты
				if (curAction.action == ActionType.Act_Explore_Ruin && curAction.gui_circle == null)
				{
					curAction.gui_circle = Instantiate(prefab_circle);
					curAction.gui_circle.transform.parent = curAction.gui_checkmark.transform;
					curAction.gui_circle.transform.localPosition = new Vector3(0f, 0f, 0.5f);
				}

                //если есть свободные рабочие и требуемые рабочие
                if (availableRes.IsEnoughWorkers(curAction.cost))
				{
					// neededWorkers is the sum of the four worker kinds in the cost, e.g. 2
					// workers and 1 wizard give 3.
					if (curAction.target is BaseMapObject)
					{
						(curAction.target as BaseMapObject).neededWorkers = curAction.cost.worker + curAction.cost.fireman +
							curAction.cost.wizard + curAction.cost.humorist;
					}
					//дома с путями до цели.
					var housesWithPathes = new Dictionary<House, PathInfo>();
					//добавляем дома, подходящие под действие, в housesWithPathes
					wqLocalSingletonBehaviour<ObjectsManager>.I.GetPathesToPerformAction(curAction.target, curAction.cost.WorkersTypes, false)
						.Do(a => housesWithPathes.Add(a.Value, a.Key)); // KeyValuePair<PathInfo, House>
					
					//сортируем дома по длине пути до точки
					foreach (House house in
						housesWithPathes.Keys.SortBy(
							(a, b) => housesWithPathes[a].length < housesWithPathes[b].length, false).ToList())
					{
                        //если в доме есть свободные рабочие того типа, который нужен для выполнения целевого действия
                        while (house.haveFreeWorkers &&
							curAction.usedWorkesCountByType[house.workerType] < curAction.cost[house.workerType])
						{
							//если выбранный рабочий хумурист, то воспроизводим звук начала движения
							if (house.workerType == ResourceType.Res_Humorist)
							{
								wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_humorist_start_walk, 0f);
							}
							//добавляем рабочего в список использованных и меняем количество ресурсов на необходимое
							curAction.usedWorkers.Add(house.SendWorker(curAction.target, curAction.action));
							// The per-type count rises with each dispatch; the while loop stops
							// when this house runs out of free workers or its type is fully
							// covered, and the next house is tried.
							curAction.usedWorkesCountByType[house.workerType]++;
							// The first dispatch moves the action into actionsInProgress and gives
							// it a circle; later dispatches skip this because the action is
							// already listed.
							if (actionsInProgress.FirstOrDefault(a => a == curAction) == null)
							{
								actionsInProgress.Add(curAction);
								if (curAction.gui_circle == null)
								{
									curAction.gui_circle = Instantiate(prefab_circle);
								}
								curAction.gui_circle.transform.parent = curAction.gui_checkmark.transform;
								curAction.gui_circle.transform.localPosition = new Vector3(0f, 0f, 0.5f);

								//для замка, гремлина и сони смещаем кружок
								if (curAction.target is Castle || curAction.target is Gremlin || curAction.target.ObjectType == ObjectType.Obst_Slepyhead)
								{
									curAction.gui_circle.transform.localPosition = new Vector3(0f, 0f, 1f);
								}
							}
						}
						// Example: the cost is 2 workers, the first house has 1 free and the next
						// has 3. The first house sends 1 and this check fails; the second sends 1
						// and the action is complete.
						if (curAction.usedWorkesCountByType.IsEnoughWorkers(curAction.cost))
						{
                            //если для выбранного действия хватает рабочих, то удаляем его из массива очереди
                            actionsQueue.Remove(curAction);
							// Removing shifts later items down one place, so stepping i back keeps
							// the next action from being skipped; break stops trying more houses
							// for the staffed action.
							--i;
							break;
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Called once per worker; the action is found only while it is in actionsInProgress. When
		/// its last worker finishes, the target's passive action is reset, the action is dropped
		/// and its checkmark destroyed if still present.
		/// </summary>
		public void WorkerFinishedWork(Unit worker, ActionType actType, BaseObject target)
		{
			Action a = actionsInProgress.FirstOrDefault(x => x.action == actType && x.target == target);
			if (a == null)
			{
				return;
			}
			a.usedWorkers.Remove(worker);
			if (a.usedWorkers.Count == 0)
			{
				if (target is BaseMapObject)
				{
					(target as BaseMapObject).currentAction_passive = ActionType.Act_None;
				}
				actionsInProgress.Remove(a);
				if (a.gui_checkmark != null)
				{
					Destroy(a.gui_checkmark);
				}
			}
		}

		public void WorkerArrived(Unit worker, ActionType actType, BaseObject target)
		{
			Action a = actionsInProgress.FirstOrDefault(x => x.action == actType && x.target == target);

			//Если Клэр дошла до цели, то удаляем исследование развалин из очереди.
			if (worker is Claire)
			{
				// Claire's arrival removes the first queued ruin exploration; breaking right after
				// Remove is required, because continuing a foreach over a modified List throws
				// InvalidOperationException.
				foreach (var queuedAction in actionsQueue)
				{
					if (queuedAction.action == ActionType.Act_Explore_Ruin)
					{
						actionsQueue.Remove(queuedAction);
						Destroy(queuedAction.gui_checkmark);
						break;
					}
				}
			}

			if (a == null)
			{
				return;
			}
			// For map objects the checkmark stays until IsAllWorkersArrived; other targets lose it
			// on the first arrival. StopProduction sits inside this check, so it runs only while
			// the checkmark still exists and only when a Worker reaches a production building.
			if (a.gui_checkmark != null)
			{
				if (target is BaseMapObject)
				{
					if ((target as BaseMapObject).IsAllWorkersArrived)
					{
						Destroy(a.gui_checkmark);
					}
				}
				else
				{
					Destroy(a.gui_checkmark);
				}
				//если целью был мельница/рудник то останавливаем производство
				if (target is ProductionBuilding && worker is Worker)
				{
					(target as ProductionBuilding).StopProduction();
				}
			}
		}
	}
}
