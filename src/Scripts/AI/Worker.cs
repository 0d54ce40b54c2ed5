/*
 * A unit that shows a tool or bag for each kind of job. GetAnimationNameAndEnableObjects picks the
 * clip and activates the matching prop from the action and the target's type name. OnWorkComplete
 * shows the icon of the carried resource and sends the worker home when there is a reward.
 * Animation events spawn tool effects at each tool's transform.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Worker : Unit
	{
		public GameObject			pick;
		public GameObject			hammer;
		public GameObject			axe;
		public GameObject			bag;
		
		public Transform			pickEffectTransform;
		public Transform			hummerEffectTransform;
		public Transform			axeEffectTransform;

		public tk2dBaseSprite		ico_res;
        
		protected override void Start()
		{
			base.Start();
			
			pick.SetActive( false );
			hammer.SetActive( false );
			axe.SetActive( false );

			ico_res.gameObject.SetActive(false);
			
			// Registered props are hidden by the base class on each new run and on animation
			// reset.
			animationRelatedObjects.Add(pick);
			animationRelatedObjects.Add(hammer);
			animationRelatedObjects.Add(axe);
			animationRelatedObjects.Add(bag);
		}

		public override void StartRunToWorkObject(BaseObject objToWork)
		{
			ico_res.gameObject.SetActive(false);
			bag.SetActive(false);
			base.StartRunToWorkObject(objToWork);
		}

		protected override void CallSoundAccordingToAnimation(string animName)
		{
		}

		protected override void OnWorkComplete()
		{
			// This reward only decides the icon and the trip home; base.OnWorkComplete rebuilds
			// currReward separately.
			ResourcesAmount reward = GameLogicManager.I.GetReward(currentAction, target);
			if (target.IsResource)
				AudioManager.I.PlaySound(AudioClipId.sound_resources_picked);
			if (target.IsResourceChest)
				needToReturnHomeAfterWork = true;

            if (reward.haveResources)
            {
                // The icon shows the first non-zero resource in index order up to Res_Map. The
                // sprite name is the enum name in lower case, so Res_Wood gives "res_wood".
                for (int i = 0; i <= (int)ResourceType.Res_Map; i++)
                {
                    if (reward[i] != 0)
                    {
                        ico_res.SetSprite(((ResourceType)i).ToString().ToLower());
                        break;
                    }
                }
                ico_res.gameObject.SetActive(true);
                needToReturnHomeAfterWork = true;
                bag.SetActive(true);
            }

			// Working on its own house also ends with a direct trip home.
			if (objectHouse == target)
                needToReturnHomeAfterWork = true;
            
            base.OnWorkComplete();
		}

		protected override string GetAnimationNameAndEnableObjects (ActionType action, string animName = null) 
		{
			// The lower-cased type name is what the string tests below match against.
			var objName = target.ObjectType.ToString().ToLower();
			string animationName = null;

			if (action == ActionType.Act_Obj_Build || action == ActionType.Act_Obj_Upgrade)
			{
				hammer.SetActive(true);

				// The water column uses a take clip with no tools or bag shown. Stoneheadge shows
				// the pick along with the hammer enabled above.
				if (objName == "obj_watercolumn")
				{
					animationName = "TakeWithoutBag";
					bag.SetActive(false);
					hammer.SetActive(false);
				} 
				else if (target.ObjectType == ObjectType.Obj_Stoneheadge)
				{
					animationName = "Pick";
					pick.SetActive (true);
				}
				else
					animationName = "Hammer_2";
			}
			else if (action == ActionType.Act_Chest_Excavation)
			{
				animationName = "Pick";
				pick.SetActive (true);
			}
			else if (action == ActionType.Act_Chest_Open)
			{
				animationName = "Pick";
				pick.SetActive (true);
			}
			else if (action == ActionType.Act_Obst_Remove)
			{
                // Names are tested by substring in order, so earlier tests win. Bigwood is kept
                // out of the axe branch and gets the pick later, stoneheadge is kept out of the
                // stone branch, and pit skips hospital. For example, a name containing both "wood"
                // and "bridge03" gets the axe.
                string objectName = target.ObjectType.ToString().ToLower();
                // Стучит по дереву
				if (objectName.Contains("wood") && !objectName.Contains("bigwood"))
				{
					axe.SetActive(true);
					animationName = "Hammer";
				}
                // Стучит по камушкам кучками
				else if (objectName.Contains("stone") && !objectName.Contains("stoneheadge"))
				{
					hammer.SetActive(true);
					animationName = "Hammer_2";
				}
                // Стучит по болотам
				else if (objectName.Contains("swamp")
					|| objectName.Contains("bridge01")
					|| objectName.Contains("bridge02"))
				{
					hammer.SetActive(true);
					animationName = "Hammer_2";
				}
                // Стучит по ямам
				else if (objectName.Contains("pit") && !objectName.Contains("hospital"))
				{
					axe.SetActive(true);
					animationName = "Hammer";
				}
                // Разбирает через кирку мосты, маяки, шпили
				else if (objectName.Contains("bridge03")
					|| objectName.Contains("bridge04")
					|| objectName.Contains("aircraft")
					|| objectName.Contains("beacon"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("bigwood"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("glider"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("gong"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("greatwall"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("helicopter"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("hermitage"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("hospital"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("hourglass"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("iceboulder"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("martialarts"))
				{
					hammer.SetActive(true);
					animationName = "Hammer_2";
				}
				else if (objectName.Contains("offroad"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("pandastatue"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("redchest"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("shelter"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("support"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("concerthall"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if (objectName.Contains("stoneheadge"))
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if( target.ObjectType == ObjectType.Res_Crown )
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
				else if( target.ObjectType == ObjectType.Res_Key )
				{
					pick.SetActive(true);
					animationName = "Pick";
				}
			}
			else if (action == ActionType.Act_Obj_Work)
			{
				animationName = "take";
			}
			else if (action == ActionType.Act_None)
			{
				// Any Act_None animation other than idle shows the bag.
				if (animName != "idle")
					bag.SetActive(true);
			}

            // With no match, the base class picks the clip.
            if (string.IsNullOrEmpty(animationName))
                animationName = base.GetAnimationNameAndEnableObjects(action, animName);

			return animationName;
		}

		/// <summary>
		/// Scratch position reused by all three spawn methods.
		/// </summary>
		private Vector3 effectPos = Vector3.zero;

		public void Spawn_PickEffect()
		{
			effectPos = pickEffectTransform.position;
			// The effect is placed 20 units lower in z than the tool transform.
			effectPos.z -= 20;
			EffectManager.I.CreateEffect(EffectType.kEffect_StoneDestruction, effectPos, null, true);
		}
		public void Spawn_HummerEffect()
		{
			effectPos = hummerEffectTransform.position;
			effectPos.z -= 20;
			EffectManager.I.CreateEffect(EffectType.kEffect_WorkSpark, effectPos, null, true);
		}
		public void Spawn_AxeEffect()
		{
			effectPos = axeEffectTransform.position;
			effectPos.z -= 20;
			EffectManager.I.CreateEffect(EffectType.kEffect_WoodDestruction, effectPos, null, true);
		}
	}
}
