/*
 * Keeps one integer count per ResourceType in a flat array and offers slot-by-slot arithmetic and
 * checks over it. Callers read and write slots through the two indexers or the named properties.
 * They check affordability with IsEnoughResources or IsEnoughWorkers, then apply AddResources or
 * DecreaseResources. The two Reset methods zero one group of slots and return the same instance,
 * so calls can chain. Each loop walks every slot from zero up to Res_MaxIndex, and the named
 * groups exist only in which ResourceType values a method checks.
 */
using System.Collections.Generic;

using UnityEngine;

namespace TimeManagerEngine
{
	public class ResourcesAmount
	{
		/// <summary>
		/// Sized by Res_MaxIndex, so every ResourceType below it has exactly one slot; an index
		/// outside that range throws IndexOutOfRangeException.
		/// </summary>
		int[] resources = new int[(int)ResourceType.Res_MaxIndex];
		/// <summary>
		/// Loop counter shared by the methods here instead of a local.
		/// </summary>
		int i;

		public ResourcesAmount()
		{
			Clear();
		}

		/// <summary>
		/// Copies slot by slot, so the new object owns its own array and later changes to either
		/// side leave the other alone.
		/// </summary>
		public ResourcesAmount(ResourcesAmount clone) : this()
		{
			for(i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				resources[i] = clone[i];
			}
		}

		public bool haveResources
		{
			// Any nonzero count, negative ones included, makes this true.
			get { return food != 0 || gem != 0 || stone != 0 || wood != 0 || map != 0; }
		}

		public bool haveWorkers
		{
			get { return worker != 0 || wizard != 0 || fireman != 0 || humorist != 0 || claire != 0; }
		}

		public int this[int type]
		{
			get { return resources[type]; }
			set { resources[type] = value; }
		}

		public int this[ResourceType type]
		{
			get { return resources[(int)type]; }
			set { resources[(int)type] = value; }
		}

		public void Clear()
		{
			for(i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				resources[i] = 0;
			}
		}

		// Методы для проверки на возпожность "Сделать"
		public bool IsEnoughResources(ResourcesAmount resourcesToDecrease, bool ignoreWorkers = false)
		{
			// Fails on the first slot below the requested amount; with ignoreWorkers the five
			// worker kinds may fall short. Example: food 5 against 3 passes, worker 0 against 2
			// fails unless ignoreWorkers is set.
			for(i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				if(resources[i] < resourcesToDecrease[i])
				{
					if(ignoreWorkers && (i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Wizard || i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Humorist || i == (int)ResourceType.Res_Claire))
					{
						continue;
					}
					else
					{
						return false;
					}
				}
			}

			return true;
		}

		//Методы для проверки на возможность сделать с учетом количество рабочих
		public bool IsEnoughWorkers(ResourcesAmount target)
		{
			// Checks only the five worker kinds; equal counts pass.
			return (
				worker >= target.worker && 
				fireman >= target.fireman && 
				wizard >= target.wizard && 
				humorist >= target.humorist &&
				claire >= target.claire
			);
		}

		public void AddResources(ResourcesAmount resourcesToAdd)
		{
			for(i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				resources[i] = resources[i] + resourcesToAdd[i];
			}
		}

		/// <summary>
		/// Without forced, subtracts only when IsEnoughResources passes with workers included;
		/// forced subtracts anyway, so slots can go negative. Example: wood 2 and cost 5 with
		/// forced gives -3 and returns true.
		/// </summary>
		public bool DecreaseResources(ResourcesAmount resourcesToDecrease, bool forced = false)
		{
			if(IsEnoughResources(resourcesToDecrease) || forced)
			{
				for(i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
				{
					resources[i] = resources[i] - resourcesToDecrease[i];
				}

				return true;
			}

			return false;
		}

		public ResourcesAmount ResetWorkers()
		{
			// Zeroes the five worker kinds and returns this for chaining.
			worker = wizard = fireman = humorist = claire = 0;
			return this;
		}

		public ResourcesAmount ResetAllButWorkers()
		{
			for(i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				// Keeps worker, wizard, fireman and humorist; claire is zeroed along with every
				// other slot.
				if(i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Wizard || i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Humorist)
				{
					continue;
				}
				else
				{
					resources[i] = 0;
				}
			}

			return this;
		}

		public List<ResourceType> WorkersTypes
		{
			get
			{
				// Built fresh on each read, in the order worker, fireman, wizard, humorist; claire
				// is not listed.
				List<ResourceType> workers = new List<ResourceType>();

				if(worker != 0) workers.Add(ResourceType.Res_Worker);
				if(fireman != 0) workers.Add(ResourceType.Res_Fireman);
				if(wizard != 0) workers.Add(ResourceType.Res_Wizard);
				if(humorist != 0) workers.Add(ResourceType.Res_Humorist);

				return workers;
			}
		}

		public int food {
			get { return resources[(int)ResourceType.Res_Food]; }
			set { resources[(int)ResourceType.Res_Food] = value; }
		}

		public int wood {
			get { return resources[(int)ResourceType.Res_Wood]; }
			set { resources[(int)ResourceType.Res_Wood] = value; }
		}

		public int map {
			get { return resources[(int)ResourceType.Res_Map]; }
			set { resources[(int)ResourceType.Res_Map] = value; }
		}

		public int stone {
			get { return resources[(int)ResourceType.Res_Stone]; }
			set { resources[(int)ResourceType.Res_Stone] = value; }
		}

		public int gem {
			get { return resources[(int)ResourceType.Res_Gem]; }
			set { resources[(int)ResourceType.Res_Gem] = value; }
		}

		public int worker {
			get { return resources[(int)ResourceType.Res_Worker]; }
			set { resources[(int)ResourceType.Res_Worker] = value; }
		}

		public int claire {
			get { return resources[(int)ResourceType.Res_Claire]; }
			set { resources[(int)ResourceType.Res_Claire] = value; }
		}

		public int fireman {
			get { return resources[(int)ResourceType.Res_Fireman]; }
			set { resources[(int)ResourceType.Res_Fireman] = value; }
		}

		public int wizard {
			get { return resources[(int)ResourceType.Res_Wizard]; }
			set { resources[(int)ResourceType.Res_Wizard] = value; }
		}

		public int humorist {
			get { return resources[(int)ResourceType.Res_Humorist]; }
			set { resources[(int)ResourceType.Res_Humorist] = value; }
		}
	}
}
