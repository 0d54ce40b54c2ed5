/*
 * Turns a map altar into a production building that stays idle until it is restored. Init first
 * reads the production settings packed into additionalInfo_2, then draws either the broken state
 * (additionalInfo_1 == 0) or the restored state (1). Restore switches to the restored look at
 * runtime. Once restored, the base production loop asks this class for a random delay and cycles
 * through the parsed resources in order.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Altar : ProductionBuilding
	{
		[SerializeField]
		private GameObject _snowBroken;
		[SerializeField]
		private GameObject _snowNormal;
		[SerializeField]
		private GameObject _normalParts;

		[HideInInspector]
		public bool isRestored;

		private int minProductionDelay;
		private int maxProductionDelay;
		private int currentResourceIndex;
		private ResourceType[] productionResources;
		
		/// <summary>
		/// Fallback digit string used when additionalInfo_2 has fewer than five digits; it goes
		/// through the same parsing as a real value.
		/// </summary>
		private const string DEFAULT_CONFIG_STR = "11215213";

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			
			ParseAdditionalInfo2();

			if (additionalInfo_1 == 0)
			{
				this.spriteObject.SetSprite(this.objectsAtlas, "Altar_lvl1");

				if (wqLocalSingletonBehaviour<ObjectsDataManager>.I.IsSnowLevel())
				{
					_snowBroken.SetActive(true);
					_snowNormal.SetActive(false);
				}
				_normalParts.SetActive(false);
			}
			else if (additionalInfo_1 == 1)
			{
				if (wqLocalSingletonBehaviour<ObjectsDataManager>.I.IsSnowLevel())
				{
					_snowBroken.SetActive(false);
					_snowNormal.SetActive(true);
				}

				this.spriteObject.SetSprite(this.objectsAtlas, "Altar_lvl2_back");
				_normalParts.SetActive(true);
			}
			this.spriteObject.ForceCreateCollider();


			if (additionalInfo_1 == 1)
			{
				Restored();
			}
		}

		/// <summary>
		/// Digit layout: the first digit is skipped, digits 2-3 give the minimum delay and digits
		/// 4-5 the maximum, and each later digit picks a resource (0 food, 1 gem, 2 stone, 3 wood,
		/// anything else food). Example: 1050812 gives delays 5 to 8 and the resources gem and
		/// stone.
		/// </summary>
		private void ParseAdditionalInfo2()
		{
			string str = additionalInfo_2.ToString();
			if (str.Length < 5)
				str = DEFAULT_CONFIG_STR;
			
			minProductionDelay = Int32.Parse(str[1] + str[2].ToString());
			maxProductionDelay = Int32.Parse(str[3] + str[4].ToString());
			productionResources = new ResourceType[str.Length - 5];
			for (int i = 5; i < str.Length; i++)
			{
				ResourceType curResType;
				switch (Int32.Parse(str[i].ToString()))
				{
					case 0: curResType = ResourceType.Res_Food; break;
					case 1: curResType = ResourceType.Res_Gem; break;
					case 2: curResType = ResourceType.Res_Stone; break;
					case 3: curResType = ResourceType.Res_Wood; break;
					default: curResType = ResourceType.Res_Food; break;
				}
				productionResources[i - 5] = curResType;
			}
		}

		/// <summary>
		/// Shared end state for an altar loaded as restored and for one restored at runtime;
		/// production restarts from the first resource.
		/// </summary>
		private void Restored()
		{
			isRestored = true;
			_canProduce = true;
			currentResourceIndex = 0;
		}
		
		public void Restore()
		{
			this.spriteObject.SetSprite(this.objectsAtlas, "Altar_lvl2_back");
			_normalParts.SetActive(true);
			if (wqLocalSingletonBehaviour<ObjectsDataManager>.I.IsSnowLevel())
			{
				_snowBroken.SetActive(false);
				_snowNormal.SetActive(true);
			}

			this.spriteObject.ForceCreateCollider();

			Restored();
		}

		/// <summary>
		/// Random.Range with ints excludes the upper bound, so the +1 lets maxProductionDelay
		/// itself be chosen.
		/// </summary>
		protected override int GetProductionTime()
		{
			return UnityEngine.Random.Range(minProductionDelay, maxProductionDelay+1);
		}

		/// <summary>
		/// Round-robin: returns the current resource and advances the index, wrapping to 0 after
		/// the last one. The ObjectType is found by the ResourceType's name, so ObjectType needs a
		/// member with the same name or Enum.Parse throws.
		/// </summary>
		protected override ObjectType GetResType()
		{
		    ResourceType resType = productionResources[currentResourceIndex];			
			currentResourceIndex++;
			currentResourceIndex %= productionResources.Length;
		    return (ObjectType)Enum.Parse(typeof(ObjectType), resType.ToString());
		}

		/// <summary>
		/// An unrestored altar never produces, whatever the base rules allow.
		/// </summary>
		protected override bool ShouldProduce()
		{
			return base.ShouldProduce() && isRestored;
		}

		protected override AudioClipId GetAudioClipId()
		{
			return AudioClipId.sound_altar;
		}
	}
}
