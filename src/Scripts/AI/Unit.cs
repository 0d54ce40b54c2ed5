/*
 * Runs a unit's work cycle. StartRunToWorkObject reserves a work point and runs to the target, and
 * OnWorkObjectReached looks up the work time and starts AnimateWork. OnWorkComplete then rebuilds
 * currReward and either heads home at once or defers RunToHouse through Schedule.
 * OnReturnedToHouse deactivates the unit and pays currReward to the player. isFree, workPoint,
 * currentAction and currReward carry state between these steps. Stuns and game time scale changes
 * pause animations and work timers without losing the step the unit was on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class Unit : BaseMoveableObject
	{
		[Header("Unit Fields")]
		public GameObject							effect_stun;
		public GameObject							effect_speedBoost;
		public GameObject							effect_slowDown;
		public ResourceType							unitType = ResourceType.Res_MaxIndex;

		/// <summary>
		/// Props shown only for some animations; subclasses fill this list, and every prop in it is
		/// hidden when a new run to work starts or animations reset.
		/// </summary>
		protected List<GameObject>					animationRelatedObjects = new List<GameObject>();
		
		/// <summary>
		/// Cleared when a run to a work object begins and set again when work completes or the unit
		/// reaches home; DoStun's recovery sends only a free, non-running unit home.
		/// </summary>
		protected bool								isFree = true;

		[HideInInspector]
		public WorkPoint							workPoint;
		public House								objectHouse;

		/// <summary>
		/// Reward for the current cycle, cleared and rebuilt in OnWorkComplete and paid out in
		/// OnReturnedToHouse.
		/// </summary>
		public ResourcesAmount						currReward = new ResourcesAmount ();

		/// <summary>
		/// Ends the open-ended work loop in AnimateWork when objectToWorkHaveAnimation is set;
		/// OnWorkComplete resets it.
		/// </summary>
		public bool									needToStopWork;
		public bool									objectToWorkHaveAnimation;
		/// <summary>
		/// When set, OnWorkComplete calls RunToHouse directly instead of deferring it; the flag is
		/// cleared at the end of that method.
		/// </summary>
		public bool									needToReturnHomeAfterWork;

		public bool									IsFree 							{ get { return isFree; } }

		public ActionType							currentAction = ActionType.Act_None;
		public bool									isAtHome;

		public bool									isStunned;

		public WorkPanel							currWorkPanel;
		
		//---------------------------------------------------------------------------------------------------------------------------------------
		protected override void Start()
		{
			base.Start();

			if (effect_stun)
				effect_stun.SetActive(false);
            
            if (effect_speedBoost)
            {
                effect_speedBoost.GetComponent<TrailRenderer>().time = 0.5f;
                // The trail matches whether the movement speed boost is running when the unit
                // spawns.
                effect_speedBoost.SetActive(BoostsManager.I.boosts[BoostsManager.BoostType.MovementSpeed].isWorking);
            }

			if (effect_slowDown)
				effect_slowDown.SetActive(false);

			// Lets the animator freeze and resume with the game time scale.
			AppTimer.I.event_GameTimeScaleChanged += HandleGameTimeScaleChanged;
		}

	    /// <summary>
	    /// Returns path to the object (object should be passed in obj parameter)
	    /// </summary>
	    /// <param name="obj"></param>
	    /// <returns></returns>
	    protected override PathInfo GetPathToObject(BaseObject obj)
        {
            // The base path's last point is replaced by the closest free work point, searched from
            // the second-to-last point, so the path needs at least two points. For example, path
            // A,B,C becomes A,B,W, where W is the work point's visual position at A's depth.
            PathInfo curPath = base.GetPathToObject(obj);

            // Drops the old reservation only if this unit still owns it, so another worker's claim
            // is untouched.
            if (workPoint != null && workPoint.CurrentWorker == this)
                workPoint.CurrentWorker = null;

            workPoint = obj.GetClosestFreeWorkPoint(curPath[curPath.Count - 2].PointPosition);
            curPath.RemoveAt(curPath.Count - 1);
            if (workPoint == null)
            {
                Debug.LogError("Alarm");
            }

            if (workPoint != null)
            {
                AddWorkPointToPath(curPath, workPoint);
                // Reserving the point keeps other units from getting it from
                // GetClosestFreeWorkPoint.
                workPoint.CurrentWorker = this;
            }

		    return curPath;
		}

		protected void AddWorkPointToPath(PathInfo aPath, WorkPoint aWorkPoint)
		{
			PathPoint workPathPoint = new PathPoint();
			workPathPoint.PointID = -1;
		    if (aWorkPoint == null)
		    {
		        Debug.DebugBreak();
		    }
			Vector3 tmpPos = aWorkPoint.visualPoint.position;
			// The work point takes the path start's z so the unit keeps its depth while walking
			// onto it.
			tmpPos.z = aPath[0].PointPosition.z;
			workPathPoint.PointPosition = tmpPos;
			aPath.Add(workPathPoint);
		}

		public virtual void StartRunToWorkObject(BaseObject objToWork)
		{
			// Cancels a trip home queued by an earlier OnWorkComplete so it cannot pull the unit
			// off the new job.
			Schedule.RemoveAction(RunToHouse);
			animationRelatedObjects.Do(a => { a.SetActive(false); });
			target = objToWork;
			// curPath must be set here because RunToWorkObject hands it to StartRunToObject.
			curPath = GetPathToObject(target);
			RunToWorkObject(OnWorkObjectReached);
		}

		//---------------------------------------------------------------------------------------------------------------------------------------
		protected virtual void OnWorkComplete()
		{
			if (target is BaseMapObject)
				(target as BaseMapObject).WorkFinished(this, currentAction);
			
			if (unitFinishWork_event != null)
				unitFinishWork_event();

			// Работа закончена - выдаём награду
			// Награда за ресурсы

			currReward.Clear();
			ActionsQueueManager.I.WorkerFinishedWork(this, currentAction, target);
            
            // Obstacles made by an altar, a resource chest or a garden tree give one unit of the
            // matching resource. Other obstacle creators use the production reward from
            // ObjectsDataManager. Non-obstacle targets use GameLogicManager's reward, except
            // builds, which add nothing here.
            if (target is Obstacle && (target as Obstacle).creator != ObjectType.Obj_None)
		    {
		        if ((target as Obstacle).creator == ObjectType.Obj_Altar)
		        {
		            if (target.ObjectType == ObjectType.Res_Food)
		            {
		                currReward[ResourceType.Res_Food] += 1;
		            }
		            else if (target.ObjectType == ObjectType.Res_Wood)
		            {
		                currReward[ResourceType.Res_Wood] += 1;
		            }
		            else if (target.ObjectType == ObjectType.Res_Gem)
		            {
		                currReward[ResourceType.Res_Gem] += 1;
		            }
		            else if (target.ObjectType == ObjectType.Res_Stone)
		            {
		                currReward[ResourceType.Res_Stone] += 1;
		            }
		        }
                else if (GameConsts.IsResourceChest((target as Obstacle).creator))
		        {
		            switch ((target as Obstacle).creator)
		            {
                        case ObjectType.Obj_Chest_Food:
		                    currReward[ResourceType.Res_Food] += 1;
		                    break;
                        case ObjectType.Obj_Chest_Wood:
		                    currReward[ResourceType.Res_Wood] += 1;
		                    break;
                        case ObjectType.Obj_Chest_Stone:
		                    currReward[ResourceType.Res_Stone] += 1;
		                    break;
                        case ObjectType.Obj_Chest_Gem:
		                    currReward[ResourceType.Res_Gem] += 1;
		                    break;
                        // Artifact chests pay out as a map resource.
                        case ObjectType.Obj_Chest_Artifact:
		                    currReward[ResourceType.Res_Map] += 1;
		                    break;
		            }
		        }
		        else if (GameConsts.IsGardenTree((target as Obstacle).creator))
		        {
		            switch (target.ObjectType)
		            {
                        case ObjectType.Res_Food:
		                    currReward[ResourceType.Res_Food] += 1;
		                    break;
                        case ObjectType.Res_Wood:
		                    currReward[ResourceType.Res_Wood] += 1;
		                    break;
                        case ObjectType.Res_Stone:
		                    currReward[ResourceType.Res_Stone] += 1;
		                    break;
                        case ObjectType.Res_Gem:
		                    currReward[ResourceType.Res_Gem] += 1;
		                    break;
                        case ObjectType.Res_Map:
		                    currReward[ResourceType.Res_Map] += 1;
		                    break;
		            }
		        }
                else
                    currReward.AddResources(ObjectsDataManager.I.GetReward((target as Obstacle).creator, ActionType.Act_Res_Product, target));
		    }
		    else if (currentAction != ActionType.Act_Obj_Build)
				currReward.AddResources( GameLogicManager.I.GetReward( currentAction, target ) );

			// Only stone, food, wood and gem are multiplied. For example, 2 food with a multiplier
			// of 3 becomes 6, while a map reward stays unchanged. Multipliers of 1 or less leave
			// the reward as it is.
			if( target.RewardMultiplier > 1 )
			{
				currReward.stone *= target.RewardMultiplier;
				currReward.food  *= target.RewardMultiplier;
				currReward.wood  *= target.RewardMultiplier;
				currReward.gem   *= target.RewardMultiplier;
			}
			
			// Shows the model again if OnWorkObjectReached hid it.
			SetVisibleCharacterModel(true);
			
			currentAction = ActionType.Act_None;
			objectToWorkHaveAnimation = false;
			needToStopWork = false;
			
			if (needToReturnHomeAfterWork == true)
				RunToHouse();
			else
			{
				// Humorist and Claire leave through Schedule with no delay argument. Other units
				// play idle and pass 2f to Schedule first. Clearing curRunCoroutine lets DoStun's
				// recovery treat the unit as not running.
				if (unitType == ResourceType.Res_Humorist || unitType == ResourceType.Res_Claire)
				{
					isFree = true;
                    curRunCoroutine = null;
                    Schedule.Action(RunToHouse);
				}
				else
				{
					isFree = true;
					PlayAnimation( ActionType.Act_None, "idle" );
                    curRunCoroutine = null;
                    Schedule.Action(RunToHouse, 2f);
                }
			}
			
			needToReturnHomeAfterWork = false;
		}

		//---------------------------------------------------------------------------------------------------------------------------------------
		protected virtual void RunToWorkObject(System.Action callback)
		{
			isFree = false;
			StartRunToObject(callback, curPath, target);
		}

		//---------------------------------------------------------------------------------------------------------------------------------------
		protected virtual void RunToHouse()
		{
			// A stunned unit stays put; DoStun's delayed recovery calls this again if the unit is
			// still free and not running.
			if (isStunned)
				return;

			curPath = GetPathToObject(objectHouse);
			StartRunToObject(OnReturnedToHouse, curPath, objectHouse);
		}

		//---------------------------------------------------------------------------------------------------------------------------------------
		protected virtual void OnReturnedToHouse()
		{
			isFree = true;
			if (this is Claire)
				Debug.Log("Claire return home");
			// меняем состояние
			gameObject.SetActive(false);
			
			// The house's path point becomes the unit's own, so the next GetPathToObject starts
			// from home.
			objectPathPoint = objectHouse.ObjectPathPoint;

			objectHouse.HandleWorkerReturnedHome(this);
			
			// TAKE CYCLE REWARD
			if (currReward != null)
				Player.I.AddResources(currReward, transform.position);
			
			// Listeners run after resources are added, so they see the updated player totals.
			if (unitReturnedHome_event != null)
				unitReturnedHome_event();
		}

		//---------------------------------------------------------------------------------------------------------------------------------------
		protected virtual void OnWorkObjectReached()
		{
			if (target is BaseMapObject) 
			{
				// Claire arriving at an obstacle that carries an EpicBuilding switches to
				// exploring the ruin before the target and queue are notified.
				if (target is Obstacle && this is Claire && target.GetComponent<EpicBuilding>() != null)
				{
					currentAction = ActionType.Act_Explore_Ruin;
					Debug.Log( "Claire come to epic" );
				}
				(target as BaseMapObject).WorkerArrived( this );
			}
			ActionsQueueManager.I.WorkerArrived(this, currentAction, target);

			// The target's own animation shows the work, so the unit's model is hidden until
			// OnWorkComplete.
			if (objectToWorkHaveAnimation)
				SetVisibleCharacterModel(false);

			var objType = target.ObjectType;
		    // On a building place under construction, the time is looked up for the building being
		    // built, not the place.
		    if (objType == ObjectType.Obj_BuildingPlace && currentAction == ActionType.Act_Obj_Build)
                objType = (target as BuildingArea).objToBuild;

		    float workTime = ObjectsDataManager.I.GetActionTime( objType, currentAction );
			// A zero time from ObjectsDataManager falls back to GameConsts defaults. Removing an
			// obstacle that is a resource uses the take time instead.
			if( Mathf.Approximately(workTime, 0) )
			{
				workTime = GameConsts.GetActionTime( currentAction );
				if( currentAction == ActionType.Act_Obst_Remove && target.IsResource )
					workTime = GameConsts.GetActionTime( ActionType.Act_Res_Take );
			}
			StartCoroutine( AnimateWork( workTime, OnWorkComplete ) );
		}

		protected override void ResetAnimationRelatedObjects()
		{
			animationRelatedObjects.Do(a => { a.SetActive(false); });
		}

		//---------------------------------------------------------------------------------------------------------------------------------------
		protected virtual IEnumerator AnimateWork(float duration, System.Action callback)
		{
			// Claire at an obstacle needs no other workers, so the wait below ends once she has
			// arrived.
			if (this is Claire && target is Obstacle)
				(target as BaseMapObject).neededWorkers = 1;
			
			PlayAnimation( ActionType.Act_None, "idle" );
			// Work starts only when every needed worker has arrived and the unit is no longer
			// stunned.
			while( target is BaseMapObject && !(target as BaseMapObject).IsAllWorkersArrived )
				yield return new WaitForFixedUpdate();
			while( isStunned ) 
				yield return new WaitForEndOfFrame();
			
			PlayAnimation( currentAction, null );
			CallSoundAccordingToAction(currentAction);
			
			if (objectToWorkHaveAnimation)
			{
				// The timer ignores duration here and runs until needToStopWork is set from
				// outside, for example by Wizard.CastEffectEnded.
				for (float curDuration = 0; needToStopWork == false; )
				{
					while (isStunned)
						yield return new WaitForEndOfFrame();

					curDuration += AppTimer.I.gameDTime;
					if (currWorkPanel != null)
					{
						currWorkPanel.UpdateTimer(System.TimeSpan.FromSeconds(duration - curDuration));
					}
					yield return new WaitForFixedUpdate();
				}
			}
			else
			{
				for (float curDuration = 0; curDuration < duration; )
				{
					while (isStunned)
						yield return new WaitForEndOfFrame();

					// Progress uses AppTimer's game delta, so work time follows the game clock and
					// stops counting while stunned.
					curDuration += AppTimer.I.gameDTime;
					if (currWorkPanel != null)
					{
						currWorkPanel.UpdateTimer(System.TimeSpan.FromSeconds(duration - curDuration));
					}
					yield return new WaitForEndOfFrame();
				}
			}
			
			if (callback != null)
				callback();
		}

		protected virtual void CallSoundAccordingToAction(ActionType actType)
		{
		}

	    /// <summary>
	    /// A value of -1 means no animation state was saved by a pause.
	    /// </summary>
	    protected int prevAnimNameHash = -1;
	    protected float prevAnimTime = 0f;
		protected virtual void HandleGameTimeScaleChanged(float val)
        {
            if (animator == null)
                return;
            
			// At scale zero the current state and its normalized time are saved and idle plays.
			// The next non-zero scale resumes that state once; for example, a pause 40% into a
			// clip resumes at 0.4.
			if (Mathf.Approximately(val, 0))
			{
			    prevAnimNameHash = animator.GetCurrentAnimatorStateInfo( 0 ).fullPathHash;
			    prevAnimTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
				animator.Play( "idle" );
			}
			else
			{
                if (prevAnimNameHash != -1)
                {
                    animator.Play(prevAnimNameHash, 0, prevAnimTime);
                    prevAnimNameHash = -1;
                    prevAnimTime = 0;
                }
			}
		}

		/// <summary>
		/// Animation saved by StopBeforeStun and restored by DoStun's recovery.
		/// </summary>
		private int animationBeforeStun = -1;

		/// <summary>
		/// First half of a stun: it pauses running, cancels a pending trip home and saves the
		/// current animation. It must run before DoStun, whose recovery replays that saved state.
		/// </summary>
		public virtual void StopBeforeStun()
		{
			isRunPaused = true;
			isStunned = true;
			Schedule.RemoveAction(RunToHouse);

			animationBeforeStun = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
			animator.Play ("idle");
		}

		/// <summary>
		/// Workers play a stun clip and wizards play idle. The recovery passed to Schedule with 5f
		/// clears the stun, resumes running and restores the saved animation. It then sends a free,
		/// non-running unit home.
		/// </summary>
		public virtual void DoStun()
		{
			if (unitType == ResourceType.Res_Worker)
				animator.Play ("Stun");
			else if (unitType == ResourceType.Res_Wizard)
				animator.Play ("idle");
			
			effect_stun.SetActive (true);

			Schedule.Action(() => 
				{
				    isStunned = false;
				    effect_stun.SetActive(false);
				    isRunPaused = false;
				    animator.Play(animationBeforeStun);
				    if( isFree && curRunCoroutine == null ) 
				        RunToHouse(); 
				}, 5f);
		}


		/// <summary>
		/// Raised from OnReturnedToHouse after the reward is paid; unitFinishWork_event is raised
		/// from OnWorkComplete before the reward is built.
		/// </summary>
		public event System.Action unitReturnedHome_event;
		public event System.Action unitFinishWork_event;

	}
}
