/*
 * Turns the player's selection of a map object into a queued action. Selecting goes through the
 * SelectedObject setter, which raises event_selectedObjectChanged, and the handler subscribed in
 * OnEnable picks the object's action and checks its cost, its path and some special cases. It then
 * adds or removes an entry in ActionsQueueManager, or opens an explaining panel.
 * GetAvailableAction decides what can be done with an object, GetResourcesAmountForAction and
 * GetReward price it, and PathExists and CheckIfActionCanBeDone test whether it can happen;
 * HighlightingObject calls these same checks. The selected object is the shared state, and the
 * public methods use it as a default when no object is passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Reached through wqLocalSingletonBehaviour&lt;GameLogicManager&gt;.I, as HighlightingObject
	/// does, or through the shorter GameLogicManager.I form.
	/// </summary>
	public class GameLogicManager : wqLocalSingletonBehaviour<GameLogicManager>
	{
		// Changing SelectedObject property
		// automatically raises
		// event_selectedObjectChanged
		private BaseObject				selectedObject = null;
		/// <summary>
		/// The setter fires the event on every assignment, even when the same object or null is set
		/// again. Reselecting an object whose default action is already queued therefore reruns the
		/// handler, which removes that action.
		/// </summary>
		public BaseObject SelectedObject
		{
			get{ return selectedObject; }
			private set
			{
				selectedObject = value;

				if( event_selectedObjectChanged != null )
					event_selectedObjectChanged( value );
			}
		}

		public event Action<BaseObject> event_selectedObjectChanged;
		public event Action<BaseObject> event_afterObjectCreated;
		public event Action<BaseObject> event_beforeObjectDestroyed;
        public event Action<int>        event_levelStarted;
		
		/// <summary>
		/// Its own handler hangs on the public event, so selection logic runs in the same dispatch
		/// as outside listeners. It is unsubscribed in both OnDisable and OnDestroy.
		/// </summary>
		private void OnEnable()
		{
			event_selectedObjectChanged += OnSelectedObjectChanged;
		}

		private void OnDisable()
		{
			event_selectedObjectChanged -= OnSelectedObjectChanged;
		}

		private void Start()
		{
			// Subscribed in Start, so every scene object's Awake has already run before the Player
			// and TaskManager singletons are accessed.
			Player.I.event_resourcesAmountChanged += OnPlayerResourcesAmountChanged;

            wqLocalSingletonBehaviour<TaskManager>.I.event_tasksCompleted += HandleTasksCompleted;
        }

        public void OnLevelStart()
        {
            // Writes the field, not the property, so no selection-changed event fires and the
            // handler does not clear path highlights here.
            selectedObject = null;

            if (event_levelStarted != null)
            {
                // The level number comes from Player; LevelStarted raises the same event with a
                // number the caller supplies and starts no music.
                event_levelStarted(Player.I.CurrentLevel);
            }

            wqGlobalSingletonBehaviour<AudioManager>.I.PlayGameMusic();
        }

        void HandleTasksCompleted()
        {
            // Also bypasses the property, so listeners are not told that the selection was
            // dropped.
            selectedObject = null;
        }

        public override void OnDestroy()
        {
            Player.I.event_resourcesAmountChanged -= OnPlayerResourcesAmountChanged;
            event_selectedObjectChanged -= OnSelectedObjectChanged;

            base.OnDestroy();
        }

		private void OnPlayerResourcesAmountChanged(ResourcesAmount obj)
		{
		}

		/// <summary>
		/// Example trace: selecting a production building whose default action is not an upgrade
		/// forces Act_Obj_SpeedUpProduction. If that action for this object is already queued it is
		/// removed; otherwise it is queued once the player can pay and a path exists.
		/// </summary>
		private void OnSelectedObjectChanged( BaseObject obj )
		{
			if( obj != null && obj.uiItem.enabled )
			{
				// The first pass ignores the object's passive action, so the toggle check below
				// can match an action that is already in progress.
				var defaultAction = GetAvailableAction(obj, true);

				if (obj.IsProductionBuilding && defaultAction != ActionType.Act_Obj_Upgrade)
				{
					defaultAction = ActionType.Act_Obj_SpeedUpProduction;
				}

				// A queue entry with the same action and the same target means this selection
				// cancels it instead of adding another.
				if (wqLocalSingletonBehaviour<ActionsQueueManager>.I.actionsQueue.Any(a => a.action == defaultAction && a.target == obj))
				{
					ActionsQueueManager.I.RemoveAction(defaultAction, obj);
				} else
				{
					if (defaultAction != ActionType.Act_Obj_SpeedUpProduction)
					{
						// The second pass respects currentAction_passive and gives Act_None for a
						// busy object, so nothing is queued twice; a forced speed-up keeps its
						// value.
						defaultAction = GetAvailableAction (obj, false);
					}

					if (defaultAction != ActionType.Act_None)
					{
						// CHECK IF ENOUGH RESOURCES
						var needResource = GetResourcesAmountForAction (defaultAction, obj);
						// The order of checks decides which panel shows: a resource shortage is
						// reported before a missing path.
						if (Player.I.ResourcesHave.IsEnoughResources (needResource)) {

							// CHECK IF THERE'S A PATH
							if (PathExists (defaultAction, obj)) {

								// CHECK FOR LAST RUIN LEVEL
								if (obj.IsEpickBuilding && wqLocalSingletonBehaviour<EpicBuildingsController>.I.CurrentEpic.HasArtefact && wqLocalSingletonBehaviour<EpicBuildingsController>.I.CheckForLastLevel()) {
									// An epic building at its last level that holds an artefact
									// sends Claire and queues Act_Explore_Ruin in place of the
									// default action.
									wqLocalSingletonBehaviour<ClaireManager>.I.SendWorker (obj, ActionType.Act_Explore_Ruin);
									Debug.Log ("Claire Explore Ruins");
									wqLocalSingletonBehaviour<ActionsQueueManager>.I.AddAction (ActionType.Act_Explore_Ruin, obj);
								} else {

									if (obj.IsGardenTree) {
										(obj as GardenTree).treeNum = obj.additionalInfo_1;
										if ((obj as GardenTree).state == GardenTree.State.sprout) {
											// A sprout also needs some non-destroyed water column
											// reachable by a one-fireman party; otherwise the
											// no-well panel opens and nothing is queued.
											List<WaterColumn> wellColumns = wqLocalSingletonBehaviour<ObjectsManager>.I.waterColumnsList.Where (a => !a.isDestroyed).ToList ();

											bool isWellReachable = false;
											if (wellColumns.Count > 0)
												isWellReachable = wellColumns.FirstOrDefault (x => wqLocalSingletonBehaviour<ObjectsManager>.I.PathExists (x, new ResourcesAmount () { fireman = 1 })) != null;

											if (!isWellReachable) {
												wqLocalSingletonBehaviour<ActionPanelsManager>.I.ShowPanel_NoWell (obj);
												return;
											}

										}
										CallAudioClipAccordingToObject (obj);
										wqLocalSingletonBehaviour<ActionsQueueManager>.I.AddAction (defaultAction, obj);

									} else
									{
										CallAudioClipAccordingToObject (obj);
										wqLocalSingletonBehaviour<ActionsQueueManager>.I.AddAction (defaultAction, obj);
									}
								}

							} else
							{
								// show panel
								wqLocalSingletonBehaviour<ActionPanelsManager>.I.ShowPanel_NoWay (obj);
								// Shown together with the no-way panel; the null call in the else
								// branch below clears these highlights on a later empty selection.
								wqLocalSingletonBehaviour<PathesUtility>.I.HighlightPathesForObject (obj);
							}
						} else
						{
							// play error SFX
							wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound (AudioClipId.sound_no_enough_resources);

							// show panel
							wqLocalSingletonBehaviour<ActionPanelsManager>.I.ShowPanel_NotEnoughResources (obj, needResource);
						}
					}
				}


			} else
			{
				// A null selection, or an object whose uiItem is disabled, clears any path
				// highlight left from an earlier no-way result.
				wqLocalSingletonBehaviour<PathesUtility>.I.HighlightPathesForObject (null);
			}
		}

		void CallAudioClipAccordingToObject( BaseObject obj )
		{
			// The sound follows the cost of the default action that ignores the passive action,
			// checking worker first, then fireman, then wizard. A cost of worker 1 and fireman 1
			// plays the worker sound; a cost with none of the three plays nothing.
			var costOfAction = GetResourcesAmountForAction (GetAvailableAction (obj, true), obj);
			if (costOfAction.worker != 0) {
				wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound (AudioClipId.sound_worker_start_walk);
			} else if (costOfAction.fireman != 0) {
				wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound (AudioClipId.sound_fireman_start_walk);
			} else if (costOfAction.wizard != 0) {
				wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound (AudioClipId.sound_druid_start_walk);
			}
		}

		/// <summary>
		/// Always goes through the property, so the handler runs even when obj is already selected.
		/// </summary>
		public void SelectObject( BaseObject obj )
		{
			SelectedObject = obj;
		}

		public void ResetSelectedObject()
		{
			SelectedObject = null;
		}

		public void BeforeObjectDestroyed( BaseMapObject obj )
		{
			// Subscribers receive the BaseMapObject typed as BaseObject.
			if( event_beforeObjectDestroyed != null )
				event_beforeObjectDestroyed( obj );
		}

		public void AfterObjectCreated( BaseMapObject obj )
		{
			if( event_afterObjectCreated != null )
				event_afterObjectCreated( obj );

		}

        public void LevelStarted( int levelNumber )
        {
            if (event_levelStarted != null)
            {
                event_levelStarted(levelNumber);
            }
        }

		/// <summary>
		/// Check if point exists for work at buildingArea position
		/// If no work point specified, 
		///     action worker cost will be used
		///     worker point will be generated automatically if it is not suitable in empty space
		/// 
		/// If work point specified 
		///     And it is free - a worker will be ARRIVED to the needed position
		///     If point unreachable - looking for a free point around
		/// 
		/// Note, that points are attachants for the buildingPlace - not a free spaces
		/// </summary>
		/// <returns>The exists.</returns>
		public bool PathExists( ActionType action, BaseObject objToWork = null )
		{
			// A null object falls back to the current selection; with neither, the result is
			// false.
			if( objToWork == null )
				objToWork = selectedObject;

			if( objToWork == null )
				return false;

			// Only the worker part of the action's cost reaches ObjectsManager.PathExists.
			var workerNeed = GetWorkersAmountForAction( objToWork, action );

			return ObjectsManager.I.PathExists( objToWork, workerNeed );
		}

		public ResourcesAmount GetWorkersAmountForAction( BaseObject objToWork, ActionType action )
		{
			var amount = GetResourcesAmountForAction( action, objToWork );
			// The full cost from GetResourcesAmountForAction is trimmed with ResetAllButWorkers
			// before it is returned.
			amount.ResetAllButWorkers();

			return amount;
		}

		public ResourcesAmount GetResourcesAmountForAction( ActionType action, BaseObject obj = null )
		{
			if( obj == null ) obj = selectedObject;
			// With no object and no selection the result is null, not an empty amount.
			if( obj == null ) return null;

			if (obj.IsHall && action == ActionType.Act_Res_Take)
			{
				// A hall taking resources is matched before the generic Act_Res_Take branch below.
				// It copies res_from and sets worker to 1.
				return new ResourcesAmount(((Hall) obj).res_from){ worker = 1 };
			}
			else
			{
				if( obj.IsProductionBuilding && action == ActionType.Act_Obj_SpeedUpProduction )
				{
					return ObjectsDataManager.I.GetSpeedUpProductionCost();
				} else
				{
					if (action == ActionType.Act_Obst_Remove || action == ActionType.Act_Res_Take)
					{
						if (obj.IsKraken)
						{
							// Kraken removal has its own price, whatever the object type.
							return ObjectsDataManager.I.GetRemoveKrakenCost ();
						}
						return ObjectsDataManager.I.GetObstRemoveCost (obj.ObjectType);
					} else
					{
						if (action == ActionType.Act_Obj_Build)
						{
							if (obj.IsDeadTree)
							{
								return ObjectsDataManager.I.GetTreeRestoreCost ();
							} 
							else if (obj.IsGardenTree) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}
							else if (obj.IsStoneheadge) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}
							else if (obj.IsMagicTree) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}
							else if (obj.IsWaterColumn) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}
							else if (obj.IsBeeHives) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}
							else if (obj.IsFishNet) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}
							else if (obj.IsTower) {
								// A tower's build price is its signal-burn cost, not a building
								// cost.
								return ObjectsDataManager.I.GetSignalTowerBurnCost ();
							}
							else if (obj.IsWharf) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}
							else if (obj.IsPortal) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}
							else if (obj.IsAltar) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}
							else if (obj.IsStatue) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}
							else if (obj.IsCableway) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}
							else if (obj.IsCastle) {
								return ObjectsDataManager.I.GetBuildingCost (obj.ObjectType);
							}

							// Any build target not in the list above is cast to BuildingArea and
							// priced as the type it will become.
							var objTypeToBuild = ((BuildingArea)obj).objToBuild;
							return ObjectsDataManager.I.GetBuildingCost (objTypeToBuild);
						} else
						{
							// Чест
							if( action == ActionType.Act_Chest_Excavation )
							{
								return ObjectsDataManager.I.GetChestExcavationCost();
							}
							// ЧестКвест
							else if( action == ActionType.Act_Chest_Open )
							{
								return ObjectsDataManager.I.GetChestOpenCost();
							}
							else
							{
								if (action == ActionType.Act_Obj_Upgrade)
								{
									if (obj.IsGardenTree)
									{
										return ObjectsDataManager.I.GetTreeGrowCost ();
									} else
									{
										// Upgrade prices depend on type and current level. Garden
										// trees use the grow cost, and an epic building falls
										// through the checks below to an empty amount.
										if (!obj.IsEpickBuilding)
										{
											return ObjectsDataManager.I.GetUpgradeCost (obj.ObjectType, ((BaseBuilding)obj).level);
										}
									}
								}

								if (obj.IsGremlin && action == ActionType.Act_Obj_Demolish)
								{
									return ObjectsDataManager.I.GetGremlinKillCost ();
								}
								
								// UPGRADE, OTHER
								if (action == ActionType.Act_Obj_Work)
								{
									// Working costs one worker and exploring a ruin one claire;
									// any other unmatched action costs an empty amount.
									return new ResourcesAmount () { worker = 1 };
								}
								if (action == ActionType.Act_Explore_Ruin)
								{
									return new ResourcesAmount () { claire = 1 };									
								}
							
								return new ResourcesAmount();
							}
						}
					}
				}
			}
		}

		public ResourcesAmount GetReward( ActionType action, BaseObject obj )
		{
			// Unlike the cost method, obj has no fallback to the selection here.
			if (obj.IsHall && action == ActionType.Act_Res_Take)
			{
				// A hall pays out res_to, the counterpart of the res_from that
				// GetResourcesAmountForAction charges.
				return new ResourcesAmount (((Hall)obj).res_to);
			} else 
			{
				if (obj.IsObstacle && action == ActionType.Act_Obst_Remove)
				{
					return ObjectsDataManager.I.GetReward (obj.ObjectType, action);
				} else
				{
					if (obj.IsProductionBuilding || obj.IsFarm)
					{
						if (action == ActionType.Act_Obj_Work)
						{
							return ObjectsDataManager.I.GetReward (obj.ObjectType, action);
						}
					}

					if (action == ActionType.Act_Obj_Build)
					{
						// HOUSE
						if (obj.IsHouse)
						{
							return ObjectsDataManager.I.GetReward (obj.ObjectType, action);
						} else
						{
							if (obj.ObjectType == ObjectType.Obj_BuildingPlace)
							{
								// A building place rewards as the object type it builds; other
								// non-house builds fall through to the checks below.
								var objTypeToBuild = ((BuildingArea)obj).objToBuild;
								return ObjectsDataManager.I.GetReward (objTypeToBuild, action);
							}
						}
					}

					// Gremlins and upgrades yield an empty amount; every remaining case asks
					// ObjectsDataManager and passes the object itself.
					if (obj.IsGremlin)
					{
						return new ResourcesAmount ();
					}

					if (action == ActionType.Act_Obj_Upgrade)
					{
						return new ResourcesAmount ();
					}

					return ObjectsDataManager.I.GetReward (obj.ObjectType, action, obj);
				}
			}
		}

		/// <summary>
		/// Gets the available action. If ignoreCurrentAction is true, the object's current passive action is not checked
		/// </summary>
		/// <returns>The available action.</returns>
		/// <param name="obj">Object.</param>
		/// <param name="ignoreCurrentAction">If set to <c>true</c> ignore current action.</param>
		public ActionType GetAvailableAction( BaseObject obj, bool ignoreCurrentAction )
		{
			// If no category matches, Act_None is returned, which callers treat as nothing to do.
			var action = ActionType.Act_None;

			// don't do the action on IGNORECURRENTACTION = FALSE - so, there will be no action added to the ob, when user selects his hero to walk
			if( obj.currentAction_passive != ActionType.Act_None && !ignoreCurrentAction )
				return action;

			//Экспедиция
			if (obj.IsEpickBuilding && wqLocalSingletonBehaviour<EpicBuildingsController>.I.CheckForLastLevel()) 
			{ 
				// The first matching category wins, so an epic building at its last level is
				// checked before obstacles, resources and the rest.
				action = ActionType.Act_Explore_Ruin;
			//Препятствие
			} else if (obj.IsObstacle) 
			{ 
				action = ActionType.Act_Obst_Remove;
			//Ресурсы
			} else if (obj.IsResource) 
			{ 
				action = ActionType.Act_Res_Take;
			//Ячейка Здания 
			} else if (obj.IsBuildingPlace) 
			{
					action = ActionType.Act_Obj_Build;
			//Здания производители и Дома
			} else if (obj.IsProductionBuilding || obj.IsHouse || obj.IsFiremanHouse || obj.IsWizardHouse || obj.IsHumoristHouse) 
			{ 	
				// An upgrade needs level below maxLevel and the enum value one above the object's
				// type present in the level. For example, a type with value 10 at level 1 of 3
				// upgrades only if type 11 is present.
				if( ((BaseBuilding)obj).level < ((BaseBuilding)obj).maxLevel && LevelDataManager.I.IsBuildingPresent( (ObjectType)((int)obj.ObjectType + 1) ) )
					action = ActionType.Act_Obj_Upgrade;
			} else 
			{
				//Ферма
				if (obj.IsFarm)
				{ 
					// A destroyed farm offers Act_Obj_Upgrade; an intact farm offers work only
					// once production has completed.
					if( ((Farm)obj).isDestroyed )
						action = ActionType.Act_Obj_Upgrade;
					else
					{
						if ( ((Farm)obj).productionCompleted )
							action = ActionType.Act_Obj_Work;
					}
				} else 
				{
					//НеивленаяЕля
					if (obj.IsDeadTree) 
					{
						if( !((DeadTree)obj).isRestored )
						action = ActionType.Act_Obj_Build;
					} else 
					{

						// ЧЕСТ,
                        if (obj.IsResourceChest)
                        { 
                            // Chest states other than the two listed give no action.
                            switch (((ChestProduction)obj).CurrentState)
                            {
                                // Excavation
                                case ChestProduction.ChestState.Excavation:
                                    action = ActionType.Act_Chest_Excavation;
                                    break;

								case ChestProduction.ChestState.ClosedChest:
									action = ActionType.Act_Chest_Open;
									break;

                            }
                        }
                        else
						//ТочкаСбора
						if (obj.IsGardenTree) 
						{ 
							GardenTree obj_GardenTree = (GardenTree)obj;
							// A bed builds and a sprout upgrades; any other tree state gives no
							// action.
							if (obj_GardenTree.state == GardenTree.State.bed)
								action = ActionType.Act_Obj_Build;
							else if (obj_GardenTree.state == GardenTree.State.sprout) 
								action = ActionType.Act_Obj_Upgrade;
                        }
						else
						// Камнелиси
						if (obj.IsStoneheadge) 
						{ 
							if( ! ((Stoneheadge)obj).isRestore )
								action = ActionType.Act_Obj_Build;
						} else 
						//ДомикСкрата
						if (obj.IsMagicTree) 
						{ 
							if( !((MagicTree)obj).isRestore )
								action = ActionType.Act_Obj_Build; 
						} else
						//ПасекаДуми
						if (obj.IsBeeHives) 
						{ 
							if( !((Beehives)obj).isRestore )
								action = ActionType.Act_Obj_Build; 
						} else
						//Маяк
						if (obj.IsFishNet) 
						{ 
							if( !((FishNet)obj).isRestore )
								action = ActionType.Act_Obj_Build; 
						} else
						//ВышкаСигнальная
						if (obj.IsTower) 
						{ 
							if( !((Tower)obj).isRestore )
								action = ActionType.Act_Obj_Build; 
						} else
						//ПешийПирс
						if (obj.IsWharf) 
						{ 
							if( !((Wharf)obj).isRestore )
								action = ActionType.Act_Obj_Build; 
						} else
						//Портал
						if (obj.IsPortal) 
						{ 
							if( !((Portal)obj).isActivated )
								action = ActionType.Act_Obj_Build; 
						//Алтарь
						} else if (obj.IsAltar) 
						{ 
							if( !((Altar)obj).isRestored )
								action = ActionType.Act_Obj_Build; 
						//Статуя
						} else if( obj.IsStatue )
						{
							if( !((Statue)obj).isRestore )
								action = ActionType.Act_Obj_Build; 
						} else if( obj.IsCableway )
						{
							if( !((Cableway)obj).isRestore )
								action = ActionType.Act_Obj_Build; 
						} else if( obj.IsWaterColumn )
						{
							// Water columns invert the pattern: build is offered only while
							// destroyed.
							if( ((WaterColumn)obj).isDestroyed )
								action = ActionType.Act_Obj_Build; 
						} else if (obj.IsHall) 
						{ // склад
							// Halls and gremlins always have an action, regardless of their state.
							action = ActionType.Act_Res_Take;
						} else if (obj.IsGremlin) 
						{ // Гремлин
							action = ActionType.Act_Obj_Demolish;
						} else 
						{
							if (obj.IsCastle) 
							{
								if (!((Castle)obj).isRestore)
								action = ActionType.Act_Obj_Build; 
							}
						}
					}
				}
			}

			return action;
		}

		public bool CheckIfActionCanBeDone(ActionType action, BaseObject obj = null)
		{
			if (obj == null) obj = selectedObject;
			if (obj == null) return false;

			// Here garden trees need a reachable well in every state. A failure opens the no-well
			// panel as a side effect, also when this is called from
			// HighlightingObject.ShouldBeHighlighted.
			if (obj.IsGardenTree) 
			{ 
				List<WaterColumn> wellColumns = ObjectsManager.I.waterColumnsList.Where (a => !a.isDestroyed).ToList ();

				bool isWellReachable = false;
				if (wellColumns.Count > 0)
					isWellReachable = wellColumns.FirstOrDefault (x => ObjectsManager.I.PathExists (x, new ResourcesAmount () { fireman = 1 })) != null;

				if (!isWellReachable) {
					ActionPanelsManager.I.ShowPanel_NoWell (obj);
					return false;
				}
			}

			// Path is not tested here; callers check PathExists separately.
			var costOfAction = GetResourcesAmountForAction(action, obj);
			return Player.I.ResourcesHave.IsEnoughResources(costOfAction);
		}
	}
}
