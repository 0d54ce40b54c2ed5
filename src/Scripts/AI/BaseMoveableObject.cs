/*
 * Moves a path-graph object along a PathInfo in a coroutine and plays its Animator states.
 * StartRunToObject stops any earlier run. RunByPath then plays run and steps to each point in
 * turn, passing the object between two portals or cableway stations. At the end it settles the
 * object on the last graph point before calling onArrived. curRunCoroutine is non-null only while
 * a run is going, so callers can poll it.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
	/// <summary>
	/// An object that walks the path graph: units, Claire and the enemies.
	/// </summary>
	public class BaseMoveableObject : BaseObject
	{
		// Moveable objects stand this much in front of the path point they are placed at
		public static Vector3						WorkersLayer = new Vector3(0f, 0f, -50f);

		protected const string						RunAnimationName = "run";
		protected const string						IdleAnimationName = "idle";
		protected const string						WorkAnimationName = "work";

		[Header("BaseMoveableObject Fields")]
		public float								speed = 100f;
		public Animator								animator;
		public GameObject							model;
		public GameObject							modelShadow;

		protected BaseObject						target;
		protected PathInfo							curPath;
		protected Coroutine							curRunCoroutine;
		protected bool								isRunPaused;

		//---------------------------------------------------------------------------------------------------------------------------------------
		protected virtual void Start()
		{
		}

		/// <summary>
		/// Returns path from the object's path point to the path point of obj (at least two points)
		/// </summary>
		protected virtual PathInfo GetPathToObject(BaseObject obj)
		{
			// When both share a point, two copies of it keep the two-point shape callers expect.
			if (ObjectPathPoint == obj.ObjectPathPoint)
			{
				PathInfo path = new PathInfo();
				path.Add(ObjectPathPoint);
				path.Add(ObjectPathPoint);
				return path;
			}

			return PathGraph.I.CalculatePath(ObjectPathPoint, obj.ObjectPathPoint);
		}

		//---------------------------------------------------------------------------------------------------------------------------------------
		protected void StartRunToObject(System.Action onArrived, PathInfo path, BaseObject target)
		{
			// Only one run goes at a time: the earlier coroutine is stopped, and its onArrived is
			// never called.
			if (curRunCoroutine != null)
				StopCoroutine(curRunCoroutine);

			this.target = target;
			curPath = path;
			curRunCoroutine = StartCoroutine(RunByPath(path, onArrived));
		}

		private IEnumerator RunByPath(PathInfo path, System.Action onArrived)
		{
			PlayAnimation(ActionType.Act_None, RunAnimationName);
			yield return null;

			for (int i = 0; i < path.Count; i++)
			{
				while (true)
				{
					if (!isRunPaused)
					{
						Vector3 pos = transform.position;
						Vector3 dest = path[i].PointPosition;
						// Keeping the current z holds the object at its own depth while only x and
						// y move.
						dest.z = pos.z;

						// Example: speed 100, coefficient 1 and a gameDTime of 0.02 give a step of
						// 2. Within 2 units the object snaps onto the point and goes on to the
						// next one, so it never overshoots.
						float step = speed * GetMovementSpeedCoeff() * AppTimer.I.gameDTime;
						if (Vector3.Distance(pos, dest) <= step)
						{
							transform.position = dest;
							break;
						}
						transform.position = pos + (dest - pos).normalized * step;
					}
					yield return null;
				}

				if (i + 1 < path.Count)
					EnterOtherPortal(path[i], path[i + 1]);
			}

			// the work point added to a path is not a point of the graph
			for (int i = path.Count - 1; i >= 0; i--)
			{
				// The search runs from the end and skips points with PointID -1, so the object
				// settles on the last real graph point and leaves the previous point's object
				// list.
				if (path[i].PointID != -1)
				{
					if (objectPathPoint != null)
						objectPathPoint.PointObjects.Remove(this);
					ObjectPathPoint = path[i];
					break;
				}
			}

			// This is cleared before onArrived, so the callback can start a new run without
			// StopCoroutine hitting this one.
			curRunCoroutine = null;
			if (onArrived != null)
				onArrived();
		}

		// A way between two portals (or two cableway stations) is passed through them: the one at the next point takes the object
		private void EnterOtherPortal(PathPoint fromPoint, PathPoint toPoint)
		{
			Portal fromPortal = fromPoint.PointObjects.FirstOrDefault(a => a is Portal) as Portal;
			Portal toPortal = toPoint.PointObjects.FirstOrDefault(a => a is Portal) as Portal;
			// Both ends must hold a portal, and not the same one; the portal at the next point
			// receives the object.
			if (fromPortal != null && toPortal != null && fromPortal != toPortal)
				toPortal.HandleMoveableObjectEnteredOtherPortal(this);

			Cableway fromStation = fromPoint.PointObjects.FirstOrDefault(a => a is Cableway) as Cableway;
			Cableway toStation = toPoint.PointObjects.FirstOrDefault(a => a is Cableway) as Cableway;
			if (fromStation != null && toStation != null && fromStation != toStation)
				toStation.HandleMoveableObjectEnteredOtherPortal(this);
		}

		protected virtual float GetMovementSpeedCoeff()
		{
			// Overridable; Gremlin returns 1 so the boost doesn't speed it up.
			return BoostsManager.I.MovementSpeedCoeff;
		}

		public void SetPause(bool pause)
		{
			isRunPaused = pause;
		}

		public void SetVisibleCharacterModel(bool visible)
		{
			if (model)
				model.SetActive(visible);
			if (modelShadow)
				modelShadow.SetActive(visible);
		}

		public void ContinueRunAnimation()
		{
			PlayAnimation(ActionType.Act_None, RunAnimationName);
		}

		//---------------------------------------------------------------------------------------------------------------------------------------
		protected virtual void ResetAnimationRelatedObjects()
		{
		}

		protected virtual string GetAnimationNameAndEnableObjects(ActionType action, string animName = null)
		{
			if (!string.IsNullOrEmpty(animName))
				return animName;

			return action == ActionType.Act_None ? IdleAnimationName : WorkAnimationName;
		}

		public virtual float GetAnimationSpeed(int animNameHash)
		{
			// The run state plays at the movement coefficient, so the animation keeps pace with
			// the boosted speed.
			if (animNameHash == Animator.StringToHash("Base Layer." + RunAnimationName))
				return GetMovementSpeedCoeff();

			return 1f;
		}

		public float GetAnimationSpeed(AnimatorStateInfo stateInfo)
		{
			return GetAnimationSpeed(stateInfo.fullPathHash);
		}

		protected virtual void CallSoundAccordingToAnimation(string animName)
		{
		}

		protected virtual void PlayAnimation(ActionType action, string animName = null)
		{
			ResetAnimationRelatedObjects();

			string animationName = GetAnimationNameAndEnableObjects(action, animName);
			if (animator == null || string.IsNullOrEmpty(animationName))
				return;

			animator.Play(animationName);
			// Speed is taken from the state the animator reports on layer 0 after Play.
			animator.speed = GetAnimationSpeed(animator.GetCurrentAnimatorStateInfo(0));
			CallSoundAccordingToAnimation(animationName);
		}
	}
}
