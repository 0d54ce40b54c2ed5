/*
 * Awards one-time achievements by listening to events from the player, object, task, boost and
 * enemy managers and mapping each trigger to an AchievementType. Every award goes through
 * EarnAchievement, which marks the type in Player.I.achievements, saves, and queues it for
 * display. Update then hands queued types to the panel one at a time. Some achievements are
 * counted on the Player side first and become earned only when CheckCountedAchievement finds them
 * taken. DoAwake subscribes and DoDestroy unsubscribes, both only when trophies are enabled in
 * ProjectSettings.
 */
using System.Collections.Generic;
using UnityEngine;


namespace TimeManagerEngine
{
	/// <summary>
	/// Achievement manager.
	/// </summary>
	public class AchievementManager : wqLocalSingletonBehaviour<AchievementManager>
	{

		/// <summary>
		/// Panel that plays the unlock animation; Update waits on its IsAnimate flag before showing
		/// the next queued achievement.
		/// </summary>
		public GameAchievementPanel panel;

		/// <summary>
		/// The earned list.
		/// </summary>
		[HideInInspector]
		public List<AchievementType> earnedList = new List<AchievementType>();

		/// <summary>
		/// Static lookup from achievement type to an uppercase string id; any type not listed has
		/// no entry.
		/// </summary>
		public static Dictionary<AchievementType, string> _steamAchievmentNames = new Dictionary<AchievementType, string>()
		{
			{AchievementType.Architect, "SCULPTOR" },
			{AchievementType.Argonaut, "ARGONAUT"},
			{AchievementType.Artifact01, "TRACKER"},
			{AchievementType.Artifact02, "GREAT_ARCHAEOLOGIST"},
			{AchievementType.Bulldozer, "BULLDOZER"},
			{AchievementType.Cartographer, "CARTOGRAPHER"},
			{AchievementType.Collector, "COLLECTOR"},
			{AchievementType.Digger, "DRILLER"},
			{AchievementType.Expert01, "NOVICE"},
			{AchievementType.Expert02, "EXPERT"},
			{AchievementType.Expert03, "GENIUS"},
			{AchievementType.FathersDaughter, "VICTOR"},
			{AchievementType.Fearless, "CROCODILE_TAMER"},
			{AchievementType.FifthSeed, "ART_EXPERT"},
			{AchievementType.Gardener, "STRATEGIST"},
			{AchievementType.Hunter, "ICEBREAKER"},
			{AchievementType.Knight, "KNIGHT"},
			{AchievementType.Mage, "MAGE"},
			{AchievementType.Patrol, "SENTRY"},
			{AchievementType.Pilot, "PILOT"},
			{AchievementType.Pupil, "FAST_WORKER"},
			{AchievementType.Scorpions, "SCORPION_TAMER"},
			{AchievementType.Tempered, "HEAT-TREATED"},
			{AchievementType.TreasureHunter, "TREASURE_HUNTER"},
			{AchievementType.Wizard, "OMNIPRESENT"}
		};


		/// <summary>
		/// Queue of earned types waiting for the panel: EarnAchievement appends and Update shows
		/// and removes the head.
		/// </summary>
		private List<AchievementType> showList = new List<AchievementType>();

		#region Awake/Destroy

		public override void DoAwake()
		{
			if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
			{
				Player.I.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;
				GameLogicManager.I.event_afterObjectCreated += Handleevent_afterObjectCreated;
				GameLogicManager.I.event_beforeObjectDestroyed += Handleevent_beforeObjectDestroyed;
				TaskManager.I.event_taskChanged += Handleevent_taskChanged;
				TaskManager.I.event_tasksCompleted += Handleevent_tasksCompleted;
				BoostsManager.I.event_boostUsed += Handleevent_boostUsed;
				EnemyManager.I.gremlinAchievement += Handleevent_gremlinAchievement;

				// Holds the player's counted-achievement list for CheckCountedAchievement; it
				// stays null when trophies are disabled, and the check then returns at once.
				_countedAchievements = Player.I.CountedAchievements;
			}
		}

		public override void DoDestroy()
		{
			// Mirrors DoAwake; the Inited checks mean no handler is removed through a manager that
			// is not initialised.
			if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
			{
				Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
				if (GameLogicManager.Inited)
				{
					GameLogicManager.I.event_afterObjectCreated -= Handleevent_afterObjectCreated;
					GameLogicManager.I.event_beforeObjectDestroyed -= Handleevent_beforeObjectDestroyed;
				}
				if (TaskManager.Inited)
				{
					TaskManager.I.event_taskChanged -= Handleevent_taskChanged;
					TaskManager.I.event_tasksCompleted -= Handleevent_tasksCompleted;
				}
				if (BoostsManager.Inited)
				{
					BoostsManager.I.event_boostUsed -= Handleevent_boostUsed;
				}
				if (EnemyManager.Inited)
				{
					EnemyManager.I.gremlinAchievement -= Handleevent_gremlinAchievement;
				}
			}

			base.DoDestroy();
		}

		#endregion
		#region Update 

		private void Update()
		{
			// Shows at most one achievement per frame and only while the panel is idle, so several
			// unlocks from one event appear one after another in earn order.
			if (showList.Count > 0 && !panel.IsAnimate)
			{
				panel.Show(showList[0]);
				showList.RemoveAt(0);
			}
		}

		#endregion

		private List<TimeManagerEngine.AchievementCounted> _countedAchievements;
		/// <summary>
		/// Re-checks every counted entry; EarnAchievement ignores types already marked, so calling
		/// this after each count change only shows newly taken ones.
		/// </summary>
		public void CheckCountedAchievement()
		{
			if (_countedAchievements == null || _countedAchievements.Count == 0)
				return;

			foreach (var countedAchievement in _countedAchievements)
			{
				if (countedAchievement.Taked)
				{
					EarnAchievement(countedAchievement.AchievementType);
					Debug.Log(countedAchievement.AchievementType);
				}
			}
		}

		public void GetAchievement(BaseObject baseObject)
		{
			if (baseObject.ObjectType == ObjectType.Obst_Slepyhead)
			{
				EarnAchievement(AchievementType.Hunter);
			}
			else if (baseObject.ObjectType == ObjectType.Obst_Troll)
			{
				EarnAchievement(AchievementType.Fearless);
			}
		}

		/// <summary>
		/// Marks a type earned once: its slot in Player.I.achievements goes from below 1 to 1, and
		/// the type is queued for display and added to earnedList. A repeat call for an earned type
		/// changes nothing but still calls Save. The type's int value indexes the array, so the
		/// array must cover every AchievementType.
		/// </summary>
		private void EarnAchievement(AchievementType type)
		{
			int[] playerAchievements = Player.I.achievements;
			int count = playerAchievements[(int)type];

			if (count < 1)
			{
				Player.I.achievements[(int)type] = 1;
				showList.Add(type);
				earnedList.Add(type);
			}

			Player.I.Save();
		}

		#region EventHandlers 

		private void Handleevent_resourcesAmountChanged(ResourcesAmount obj)
		{
		}
		
		private void Handleevent_afterObjectCreated(BaseObject obj)
		{
			if (GameConsts.IsPortal(obj.ObjectType))
			{
				EarnAchievement(AchievementType.Wizard);
			}
			if (GameConsts.IsStatue(obj.ObjectType))
			{
				EarnAchievement(AchievementType.Pilot);
			}
			if (GameConsts.IsFishNet(obj.ObjectType))
			{
				EarnAchievement(AchievementType.Patrol);
			}
			// Maps and stonehenge objects only increment Player-side counters; the
			// CheckCountedAchievement call below turns them into earned achievements once the
			// Player marks them taken.
			if (obj.ObjectType == ObjectType.Res_Map)
			{
				Player.I.CountAchievement(AchievementType.Cartographer);
			}
			if (GameConsts.IsStoneheadge(obj.ObjectType) || obj.ObjectType == ObjectType.Obj_Stoneheadge)
			{
				Player.I.CountAchievement(AchievementType.Architect);
			}
			CheckCountedAchievement();
		}

		private void Handleevent_beforeObjectDestroyed(BaseObject obj)
		{
		}

		/// <summary>
		/// Scans parallel task arrays; a task counts as done when its have-amount reaches its
		/// target, e.g. taskAmount 3 with taskHaveAmount 3. FifthSeed needs a finished take_seed
		/// task on level 38 only.
		/// </summary>
		private void Handleevent_taskChanged()
		{
			for (int i = 0; i < wqLocalSingletonBehaviour<TaskManager>.I.taskType.Length; i++)
			{
				if (wqLocalSingletonBehaviour<TaskManager>.I.taskAmount[i] <= wqLocalSingletonBehaviour<TaskManager>.I.taskHaveAmount[i])
				{
					if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.enable_portal)
					{
						EarnAchievement(AchievementType.Wizard);
					}
					if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.take_seed
						&& Player.I.CurrentLevel == 38)
					{
						EarnAchievement(AchievementType.FifthSeed);
					}
				}
			}
		}

		private void Handleevent_tasksCompleted()
		{
			// Counts levels with at least three stars. The loop covers 49 stored slots but skips
			// index CurrentLevel - 1, because that level's stars come from currStarsAmount instead
			// (while CurrentLevel is below 50), so the current level is counted once. Example:
			// stored three-star levels 1 to 4, then level 10 finished with 3 stars, gives 5 and
			// earns Expert01.
			int counter = 0;
			for (int i = 0; i < 49; i++)
			{
				if (i != Player.I.CurrentLevel - 1 && Player.I.levelStars[i] >= 3)
				{
					counter++;
				}
			}
			if (Player.I.CurrentLevel < 50 && Player.I.currStarsAmount >= 3)
			{
				counter++;
			}
			if (counter >= 5)
			{
				EarnAchievement(AchievementType.Expert01);
			}
			if (counter >= 15)
			{
				EarnAchievement(AchievementType.Expert02);
			}
			if (counter >= 49)
			{
				EarnAchievement(AchievementType.Expert03);
			}
			// Level thresholds use >=, so reaching level 40 earns Tempered, Argonaut and Knight in
			// one call, while Artifact01 and Artifact02 need the exact level.
			if (Player.I.CurrentLevel >= 50)
			{
				EarnAchievement(AchievementType.FathersDaughter);
			}
			if (Player.I.CurrentLevel >= 12)
			{
				EarnAchievement(AchievementType.Tempered);
			}
			if (Player.I.CurrentLevel >= 24)
			{
				EarnAchievement(AchievementType.Argonaut);
			}
			if (Player.I.CurrentLevel >= 37)
			{
				EarnAchievement(AchievementType.Knight);
			}
			if (Player.I.CurrentLevel == 25)
			{
				EarnAchievement(AchievementType.Artifact01);
			}
			if (Player.I.CurrentLevel == 45)
			{
				EarnAchievement(AchievementType.Artifact02);
			}
		}

		private void Handleevent_boostUsed(BoostsManager.BoostType boostType)
		{
			switch (boostType)
			{
				case BoostsManager.BoostType.MovementSpeed:
					{
						EarnAchievement(AchievementType.Pupil);
					}
					break;
				case BoostsManager.BoostType.DestroyBlocker:
					{
						EarnAchievement(AchievementType.Bulldozer);
					}
					break;
				// The digging boost earns two achievements at once; boost types not listed earn
				// nothing.
				case BoostsManager.BoostType.BoostDigging:
					{
						EarnAchievement(AchievementType.Digger);
						EarnAchievement(AchievementType.Mage);
					}
					break;
				case BoostsManager.BoostType.TakeResources:
					{
						EarnAchievement(AchievementType.Collector);
					}
					break;
			}
		}

		private void Handleevent_gremlinAchievement()
		{
			EarnAchievement(AchievementType.Scorpions);
		}

		#endregion
	}
}
