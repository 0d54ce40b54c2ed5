/*
 * A unit whose work is a cast animation. Animation events spawn the cast effect on the target, and
 * the cast clip is sped up or slowed so one cast spans the configured action time. After each job
 * it heads straight home instead of waiting.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
	public class Wizard : Unit
	{
		public ParticleSystem effect_cast;
		public AnimationClip castClip;

        protected override void OnWorkComplete()
        {
            // Setting the flag before the base call makes it call RunToHouse directly rather than
            // through Schedule.
            needToReturnHomeAfterWork = true;
            isFree = true;
            base.OnWorkComplete();
        }

        protected override IEnumerator AnimateWork(float duration, System.Action callback)
        {
			// Forcing this off makes the base coroutine time the work by duration rather than wait
			// for CastEffectEnded.
			objectToWorkHaveAnimation = false;
            return base.AnimateWork(duration, callback);
        }

		public void SpawnCastEffect()
		{
			ParticleSystem ef = GameObject.Instantiate (effect_cast.gameObject).GetComponent<ParticleSystem>();

			// The effect sits 10 units lower in z than the target.
			ef.transform.position = target.transform.position + new Vector3(0, 0, -10);
			ef.gameObject.SetActive (true);
			ef.Clear ();
			ef.Play ();

			// Each spawned copy is destroyed 4 seconds later, and the prefab in effect_cast is
			// left alone.
			GameObject.Destroy (ef.gameObject, 4);

			if (target is Sleepyhead)
			{
				Schedule.Action( ()=> { (target as Sleepyhead).PlayDeathAnim(); }, 0.1f );
			}
			if (target is Troll) 
			{
				Schedule.Action( ()=> { (target as Troll).PlayDeathAnim(); }, 0.1f );
			}
		}

		public void CastEffectEnded()
		{
			needToStopWork = true;
		}

		//---------------------------------------------------------------------------------------------------------------------------------------
		public override float GetAnimationSpeed(int animNameHash)
		{
			if (animNameHash == Animator.StringToHash("Base Layer.druidCast"))
			{
				float animTime = ObjectsDataManager.I.GetActionTime(target is BuildingArea ? (target as BuildingArea).objToBuild : target.ObjectType, currentAction);
				// Speed is clip length divided by action time. For example, a 2 s clip with a 4 s
				// action time plays at speed 0.5.
				return castClip.length/animTime;
			}
			
			return base.GetAnimationSpeed(animNameHash);
		}

		protected override string GetAnimationNameAndEnableObjects (ActionType action, string animName = null) 
		{
			string animationName = null;

			// Build, upgrade and obstacle removal all use the cast clip; other actions use the
			// base choice.
			if (action == ActionType.Act_Obj_Build || action == ActionType.Act_Obj_Upgrade || action == ActionType.Act_Obst_Remove)
				animationName = "druidCast";
			
			if (string.IsNullOrEmpty(animationName))
				animationName = base.GetAnimationNameAndEnableObjects(action, animName);
            
			return animationName;
		}

		protected override void CallSoundAccordingToAction(ActionType action)
		{
		}
	}
}
