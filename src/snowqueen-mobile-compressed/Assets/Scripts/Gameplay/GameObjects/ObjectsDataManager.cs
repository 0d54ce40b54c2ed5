/*
 * Loads action data from a TSV file in streaming assets at startup and answers cost, reward and
 * duration questions for game actions. Start reads the file (through WWW on iPhone and Android,
 * straight from disk elsewhere), passes the text to ConfigParser, and fills three dictionaries
 * keyed by Act_Type_Raw: costs and durations come from the costs table, rewards from the gives
 * table. Most queries turn an ObjectType and ActionType into an enum member name in getRawActType
 * and then look that member up, returning an empty ResourcesAmount or 0 when there is no row. The
 * dictionaries stay null until Start has finished, so queries must come after loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using Object = UnityEngine.Object;

namespace TimeManagerEngine
{
    
	public class ObjectsDataManager : wqLocalSingletonBehaviour<ObjectsDataManager> {
		/// <summary>
		/// Member names are the keys that join the config rows to the game. Enum.Parse and
		/// Enum.IsDefined match names exactly, so a name must be spelled the same here, in the
		/// config's name column and in the strings built by getRawActType. Integer values are
		/// recomputed from names on each load.
		/// </summary>
		private enum Act_Type_Raw
		{
			/// <summary>
			/// Fallback returned by getRawActType when the built name is not a member. Lookups then
			/// find nothing unless a config row is named ACT_NONE.
			/// </summary>
			ACT_NONE,
			
			act_gather_food,	//Gather wild food
			act_gather_wood,	//Gather wild wood
			act_gather_stone,	//Gather wild stone
			act_gather_map,		//Gather wild: map
			act_gather_key,		//Gather wild: key
			act_gather_crown,	//Gather wild: crown
			act_gather_gem,		//Gather wild mine
			
			act_remove_aircraft,			//Removing an obstacle: aircraft
			act_remove_beacon,				//Removing an obstacle: beacon
			act_remove_bigwood,				//Removing an obstacle: bigwood
			act_remove_glider,				//Removing an obstacle: glider
			act_remove_gong,				//Removing an obstacle: gong
			act_remove_greatwall,			//Removing an obstacle: greatwall
			act_remove_helicopter,			//Removing an obstacle: helicopter
			act_remove_hermitage,			//Removing an obstacle: hermitage
			act_remove_hospital,			//Removing an obstacle: hospital
			act_remove_hourglass,			//Removing an obstacle: hourglass
			act_remove_iceboulder,			//Removing an obstacle: iceboulder
			act_remove_martialarts,			//Removing an obstacle: martialarts
			act_remove_offroad,				//Removing an obstacle: offroad
			act_remove_pandastatue,			//Removing an obstacle: pandastatue
			act_remove_redchest,			//Removing an obstacle: redchest
			act_remove_support,				//Removing an obstacle: support
			act_remove_fiord	,			//Removing an obstacle: fiord
			act_remove_treehouse	,		//Removing an obstacle: treehouse
			act_remove_shelter	,			//Removing an obstacle: shelter
			
			/// <summary>
			/// Groups ending in 01 to 03 are reached by taking the last two characters of the
			/// ObjectType name. For example, a stone obstacle type whose name ends in 02 resolves
			/// to act_remove_stone02.
			/// </summary>
			act_remove_stone01,			//Removing an obstacle: stone<--level1
			act_remove_stone02,
			act_remove_stone03,
			
			act_remove_wood01,			//Removing an obstacle: wood
			act_remove_wood02,
			act_remove_wood03,
			
			act_remove_swamp01,			//Removing an obstacle: swamp
			act_remove_swamp02,
			act_remove_swamp03,
			
			act_remove_pit01,			//Removing an obstacle: pit
			act_remove_pit02,
			act_remove_pit03,
			
			act_remove_bridge01,		//Removing an obstacle: bridge
			act_remove_bridge02,
			act_remove_bridge03,
			
			//============= BUILDINGS
			
			act_build_worker_house01,	//Building a worker house
			act_build_worker_house02,
			act_build_worker_house03,
			
			act_build_wizard_house01,	//Building a wizard house
			act_build_wizard_house02,
			act_build_wizard_house03,

			act_build_fireman_house01,	//Building a fireman house
			act_build_fireman_house02,
			act_build_fireman_house03,

			act_build_mill01,	//Building a mill
			act_build_mill02,
			act_build_mill03,
			
			act_build_sawmill01,		//Building sawmill
			act_build_sawmill02,
			act_build_sawmill03,

			act_build_quarry01,	//Building a quarry
			act_build_quarry02,
			act_build_quarry03,
			
			act_build_mine01,	//Building a mine
			act_build_mine02,
			act_build_mine03,
			//======================================
			
			act_plant_tree,	                //Resurrection of the faded tree
			act_restore_beehive,	        //Recovery of the collapsed beehive
			act_enable_portal,	            //Launch of a long-unused portal
			act_restore_wharf,	            //Recovery of the quay half eaten by the sea
			act_feed_fire,	                //Feeding the fire
			act_restore_tree,	            //Resurrecting the old dead tree
			act_plant_waterlily,	        //Planting a waterlily
			act_build_megalith,	            //Construction of megaliths from Stonehenge
			act_build_farm,	                //Build a farm
			act_restore_signal_tower,	    //Recovery of a long-abandoned signaling tower
			act_burn_signal_fire,	        //To ignite a signal fire in a signal tower
			act_restore_lotus,	            //Recovery of withered lotuses
			act_restore_altar,
			act_plant_big_tree,	            //Recovery of the withered of the big enchanted tree
			act_restore_well,	            //Repair of the collapsed well
			act_water_seedbed,	            //Watering a young tree to make it grow faster
			act_extinguish_building,        //Extinguishing a burning building
			act_kill_monster01,	            //Killing a gremlin monster
			act_kill_monster02,	            //Removing the sleeper
			act_kill_monster03,	            //Removing a flying greedy
			act_open_big_lotus,	            //Opening the biggest lotus
			act_restore_big_tree,	        //Recovery of the big enchanted tree
			
			//production
			act_production_food01,	//Выработка ресурса: еда
			act_production_food02,	//Выработка ресурса: еда
			act_production_food03,	//Выработка ресурса: еда
			
			act_production_wood01,	//Выработка ресурса: древесина
			act_production_wood02,	//Выработка ресурса: древесина
			act_production_wood03,	//Выработка ресурса: древесина
			
			act_production_stone01,	//Выработка ресурса: камни
			act_production_stone02,	//Выработка ресурса: камни
			act_production_stone03,	//Выработка ресурса: камни
			
			act_production_gem01,	//Выработка ресурса: кристаллы
			act_production_gem02,	//Выработка ресурса: кристаллы
			act_production_gem03,	//Выработка ресурса: кристаллы
			
			act_production_altar, //production altar resource
			act_chest_excavation,
			act_chest_open,
			act_production_chest,
			
			/// <summary>
			/// Farms have four production levels. Only act_build_farm exists for building, because
			/// getRawActType adds no level suffix there.
			/// </summary>
			act_production_farm01,	//Production farm resource
			act_production_farm02,
			act_production_farm03,
			act_production_farm04,
			
			act_stun_delay,		//Stun delay
			/// <summary>
			/// Reached by the generic bridge branch when the obstacle type's name ends in 04.
			/// </summary>
			act_remove_bridge04, //Чудесная арка
			act_restore_fishnet, //Restoration of the fishing net
			act_set_table, //Set the table 
			
			act_turn_on_scene,	            //Включение главной сцены после катсцены выполнения уровня
			act_kill_kraken,	            //Закончить осаду осаждённого
			act_restore_statue,	            //Восстановить статую
			act_kill_monster04,	            //Враг троль
			act_restore_cableway,	        //Восстановление  канатной дороги
			act_speedup_production,
			
			act_build_humorist_house01,	//Building a humorist house
			act_build_humorist_house02,
			act_build_humorist_house03,
			
			act_remove_castle,
			
			act_remove_fern01,
			
			act_demolish_gremlin,
			
			act_remove_concert_hall,
			act_remove_tower,
			
			act_explore_ruin,
			
			act_remove_rocket,
		};

		/// <summary>
		/// Filled by InitDictionary from the config's costs and gives tables. Both stay null until
		/// Start completes.
		/// </summary>
		private Dictionary<Act_Type_Raw, ResourcesAmount> acts_costs = null;
		private Dictionary<Act_Type_Raw, ResourcesAmount> acts_gives = null;
		/// <summary>
		/// Seconds or other time units per action, taken only from the costs table's time column.
		/// Its keys therefore match acts_costs.
		/// </summary>
		private Dictionary<Act_Type_Raw, int> acts_time = null;

		/// <summary>
		/// Relative to Application.streamingAssetsPath and joined with Path.Combine in Start.
		/// </summary>
		private const string configPath = "Config/config.tsv";
		
		/// <summary>
		/// Unity runs an IEnumerator Start as a coroutine. On mobile this lets loading wait for WWW
		/// across frames, so other scripts can run before the dictionaries exist.
		/// </summary>
		private IEnumerator Start() 
        {
			// Placeholder tables. They are replaced only if a branch below parses the file.
			ConfigData data = new ConfigData();
			data.costs = null;
			data.gives = null;

			string filePath = Path.Combine(Application.streamingAssetsPath, configPath);
			
			
			if (Application.platform == RuntimePlatform.IPhonePlayer 
				|| Application.platform == RuntimePlatform.Android)
			{
				if (!filePath.Contains("://"))
				{
					filePath = "file://" + filePath;
				}

				WWW www = new WWW(filePath);
				yield return www;
				
				data = ConfigParser.GetConfigData (www.text);
			}
			else if (File.Exists (filePath)) 
			{
				// On other platforms the file is read only if it exists on disk.
				data = ConfigParser.GetConfigData (File.ReadAllText (filePath));
			}

			// Costs must load before any time query, because acts_time is built inside LoadCosts.
			LoadCosts (data.costs);
			LoadGives (data.gives);
		}
		
		
		
		/// <summary>
		/// Rebuilds acts_costs and acts_time from scratch. First it resolves each row's name to an
		/// enum value and stores it in the row's type field, which InitDictionary then reads.
		/// </summary>
		private void LoadCosts(ODActionResourcesData data)
		{
			acts_costs = new Dictionary<Act_Type_Raw, ResourcesAmount>();
			acts_time = new Dictionary<Act_Type_Raw, int>();
			data.actions_resources.ForEach(a =>
            {
				// Enum.Parse throws ArgumentException for a name that is not a member, so an
				// unknown action name in the config stops loading.
				a.type = (int)(Enum.Parse(typeof(Act_Type_Raw), a.name));
				// Dictionary.Add throws on a duplicate key, so two cost rows with the same name
				// also stop loading.
				acts_time.Add((Act_Type_Raw)a.type, a.time);
			});
			InitDictionary (acts_costs, data);
		}

		private void LoadGives(ODActionResourcesData data)
		{
			acts_gives = new Dictionary<Act_Type_Raw, ResourcesAmount>();
			data.actions_resources.ForEach(a => {
				// The gives table resolves its own types separately, because InitDictionary relies
				// on type already being set.
				a.type = (int)(Enum.Parse(typeof(Act_Type_Raw), a.name));
			});
			InitDictionary (acts_gives, data);
		}

		/// <summary>
		/// Creates a new ResourcesAmount for each row and copies nine fields into it: food, wood,
		/// stone, gem, map, worker, fireman, wizard and humorist. Other row fields, such as time,
		/// are not carried over. Existing entries are cleared first.
		/// </summary>
		private void InitDictionary(Dictionary<Act_Type_Raw, ResourcesAmount> dict, ODActionResourcesData data)
		{
			dict.Clear ();
			foreach(ODActionResources actRes in data.actions_resources)
			{
				ResourcesAmount val = new ResourcesAmount();
				
				val.food = actRes.food;
				val.wood = actRes.wood;
				val.stone = actRes.stone;
				val.gem = actRes.gem;
				val.map = actRes.map;
				val.worker = actRes.worker;
			    val.fireman = actRes.fireman;
				val.wizard = actRes.wizard;
                val.humorist = actRes.humorist;
				
				// Keyed by the type that LoadCosts or LoadGives set. A duplicate row throws here
				// as well.
				dict.Add(((Act_Type_Raw)(actRes.type)), val);	
			}
		}
		
		/// <summary>
		/// Builds a member name as "act_", then an action word, then an object word, and for
		/// levelled objects the last two characters of the ObjectType name. It returns that member,
		/// or ACT_NONE when the name is not defined. Within each if/else chain the first matching
		/// GameConsts predicate wins. An ObjectType that matches no branch keeps a partial name,
		/// which is not a member and resolves to ACT_NONE.
		/// </summary>
		private Act_Type_Raw getRawActType(ObjectType obj, ActionType act, BaseObject baseObject = null)
		{			
			string rawValueString = "act_";

			// Build and Upgrade use the same build_ names. Callers tell upgrades apart by first
			// passing the next-level type from GameConsts.GetUpgradeType.
			if ((act == ActionType.Act_Obj_Build) || (act == ActionType.Act_Obj_Upgrade))
			{
				rawValueString += "build_";
				
				if(GameConsts.IsHouse(obj))
				{
					rawValueString += "worker_house";
				}
                else  if(GameConsts.IsFiremanHouse(obj))
                {
                    rawValueString += "fireman_house";
                }
				else if(GameConsts.IsWizardHouse(obj))
				{
					rawValueString += "wizard_house";
				}
                else if(GameConsts.IsHumoristHouse(obj))
                {
                    rawValueString += "humorist_house";
                }
				else if(GameConsts.IsMill(obj))
				{
					rawValueString += "mill";
				}
				else if(GameConsts.IsMine(obj))
				{
					rawValueString += "mine";
				}
				else if(GameConsts.IsQuarry(obj))
				{
					rawValueString += "quarry";
				}
				else if(GameConsts.IsSawmill(obj))
				{
					rawValueString += "sawmill";
				}
                else if(GameConsts.IsFarm(obj))
                {
                    // No suffix is added later, because farm is in the exclusion list, so this
                    // resolves to act_build_farm.
                    rawValueString += "farm";
                }
				else if(GameConsts.IsDeadTree(obj))
				{
					// Assignment replaces "act_build_" entirely. Special objects use fixed member
					// names.
					rawValueString = "act_restore_tree";
				}
                else if(GameConsts.IsGardenTree(obj))
                {
                    // The same garden tree maps to planting when built and to watering the seedbed
                    // when upgraded.
                    if (act == ActionType.Act_Obj_Build)
                    {
                        rawValueString = "act_plant_tree";
                    }
                    else  if (act == ActionType.Act_Obj_Upgrade)
                    {
                        rawValueString = "act_water_seedbed";
                    }
                }
                else if(GameConsts.IsStoneheadge(obj))
                {
                    rawValueString = "act_build_megalith";
                }
                else if(GameConsts.IsMagicTree(obj))
                {
                    rawValueString = "act_restore_big_tree";
                }
                else if(GameConsts.IsWaterColumn(obj))
                {
                    rawValueString = "act_restore_well";
                }
                else if(GameConsts.IsBeeHives(obj))
                {
                    rawValueString = "act_restore_beehive";
                }
                else if(GameConsts.IsFishNet(obj))
                {
                    rawValueString = "act_restore_fishnet";
                }
                else if(GameConsts.IsTower(obj))
                {
                    rawValueString = "act_restore_signal_tower";
                }
                else if(GameConsts.IsWharf(obj))
                {
                    rawValueString = "act_restore_wharf";
                }
                else if(GameConsts.IsPortal(obj))
                {
                    rawValueString = "act_enable_portal";
                }
                else if(GameConsts.IsAltar(obj))
                {
                    rawValueString = "act_restore_altar";
                }
				else if(GameConsts.IsCableway(obj))
				{
					rawValueString = "act_restore_cableway";
				}
				else if(GameConsts.IsStatue(obj))
				{
					rawValueString = "act_restore_statue";
				}
				
				// The level suffix is added only for objects whose names carry a level: houses and
				// production buildings. A castle is excluded here but has no build branch, so it
				// stays at "act_build_" and resolves to ACT_NONE.
				if (!GameConsts.IsFarm(obj)
                    && !GameConsts.IsDeadTree(obj)
                    && !GameConsts.IsGardenTree(obj)
                    && !GameConsts.IsStoneheadge(obj)
                    && !GameConsts.IsMagicTree(obj)
                    && !GameConsts.IsWaterColumn(obj)
                    && !GameConsts.IsBeeHives(obj)
                    && !GameConsts.IsFishNet(obj)
                    && !GameConsts.IsTower(obj)
                    && !GameConsts.IsWharf(obj)
                    && !GameConsts.IsPortal(obj)
                    && !GameConsts.IsAltar(obj)
					&& !GameConsts.IsStatue(obj)
					&& !GameConsts.IsCableway(obj)
					&& !GameConsts.IsCastle(obj)
				   )
				{
					string objType = obj.ToString();
					// The last two characters of the enum name: for example, a mill type ending in
					// 03 gives act_build_mill03. A name shorter than two characters would make
					// Substring throw ArgumentOutOfRangeException.
					rawValueString += objType.Substring(objType.Length - 2, 2);		//Dependence of the level
				}
			}
			else if (act == ActionType.Act_Res_Product)
			{	
				rawValueString += "production_";
				
                // Cleared for objects whose production members have no level suffix.
                bool addTypeSuffix = true;

				if(GameConsts.IsMill(obj))
				{
					rawValueString += "food";
				}
				else if(GameConsts.IsSawmill(obj))
				{
					rawValueString += "wood";
				}
				else if(GameConsts.IsQuarry(obj))
				{
					rawValueString += "stone";
				}
				else if(GameConsts.IsMine(obj))
				{
					rawValueString += "gem";
				}
                else if(GameConsts.IsFarm(obj))
                {
                    rawValueString += "farm";
                }
				else if(GameConsts.IsResourceChest(obj) || GameConsts.IsChest(obj))
				{
                    // Both chest kinds share act_production_chest.
                    rawValueString += "chest";
                    addTypeSuffix = false;
				}
                else if(GameConsts.IsGardenTree(obj))
                {
                    // Garden trees produce a gathered resource, and the name is restarted as
                    // act_gather_. If baseObject is null, or additionalInfo_2 is not one of the
                    // listed codes, the name stays "act_gather_" and resolves to ACT_NONE.
                    rawValueString = "act_gather_";
                    addTypeSuffix = false;
					Debug.Log ("ResourceFromGardenTree");
					if (baseObject != null) 
					{
						// additionalInfo_2 selects the resource: 2 food, 3 wood, 4 stone, 5 gem, 6
						// map.
						switch (baseObject.additionalInfo_2 )
						{
                            case 2: rawValueString += "food"; break;
                            case 3: rawValueString += "wood"; break;
                            case 4: rawValueString += "stone"; break;
							case 5: rawValueString += "gem"; break;
							case 6: rawValueString += "map"; break;
						}
					}
                }
				
                // Applies to mill, sawmill, quarry, mine and farm. For example, a sawmill type
                // ending in 01 gives act_production_wood01.
                if(addTypeSuffix)
                {
                    string objType = obj.ToString();
                    rawValueString += objType.Substring(objType.Length - 2, 2);			//Dependence of the level					
                }
			}
			else if(act == ActionType.Act_Res_Take)
			{
				// Gathering names have no level suffix, and the act_gather_* members match these
				// seven words exactly.
				rawValueString += "gather_";
				if(GameConsts.IsFood(obj))
				{
					rawValueString += "food";
				}
				else if(GameConsts.IsWood(obj))
				{
					rawValueString += "wood";
				}
				else if(GameConsts.IsStone(obj))
				{
					rawValueString += "stone";
				}
				else if (GameConsts.IsGem(obj))
				{
					rawValueString += "gem"; 
				}
				else if(GameConsts.IsMap(obj))
				{
					rawValueString += "map";
				}
				else if(GameConsts.IsKey(obj))
				{
					rawValueString += "key";
				}
				else if(GameConsts.IsCrown(obj))
				{
					rawValueString += "crown";
				}
			}
			else if(act == ActionType.Act_Obst_Remove)
			{
				// These checks are separate ifs, not else-if, so if several predicates match, the
				// last one in this order decides the name. If none match, the name stays "act_"
				// and resolves to ACT_NONE.
				if(GameConsts.IsEpicBuild(obj))
				{
					if(GameConsts.IsAircraft(obj))
					{
						rawValueString = "act_remove_aircraft";
					}
					if(GameConsts.IsBeacon(obj))
					{
						rawValueString = "act_remove_beacon";
					}
					if(GameConsts.IsBigwood(obj))
					{
						rawValueString = "act_remove_bigwood";
					}
					if(GameConsts.IsGlider(obj))
					{
						rawValueString = "act_remove_glider";
					}
					if(GameConsts.IsGong(obj))
					{
						rawValueString = "act_remove_gong";
					}
					if(GameConsts.IsGreatwall(obj))
					{
						rawValueString = "act_remove_greatwall";
					}
					if(GameConsts.IsHelicopter(obj))
					{
						rawValueString = "act_remove_helicopter";
					}
					if(GameConsts.IsHermitage(obj))
					{
						rawValueString = "act_remove_hermitage";
					}
					if(GameConsts.IsHospital(obj))
					{
						rawValueString = "act_remove_hospital";
					}
					if (GameConsts.IsConcertHall(obj))
					{
						rawValueString = "act_remove_concert_hall";
					}
					if(GameConsts.IsHourglass(obj))
					{
						rawValueString = "act_remove_hourglass";
					}
					if(GameConsts.IsIceboulder(obj))
					{
						rawValueString = "act_remove_iceboulder";
					}
					if(GameConsts.IsCastle(obj))
					{
						rawValueString = "act_remove_castle";
					}
					if(GameConsts.IsMartialarts(obj))
					{
						rawValueString = "act_remove_martialarts";
					}
					if(GameConsts.IsOffroad(obj))
					{
						rawValueString = "act_remove_offroad";
					}
					if(GameConsts.IsPandastatue(obj))
					{
						rawValueString = "act_remove_pandastatue";
					}
					if(GameConsts.IsRedchest(obj))
					{
						rawValueString = "act_remove_redchest";
					}
					if(GameConsts.IsSupport(obj))
					{
						rawValueString = "act_remove_support";
					}
					if(GameConsts.IsShelter(obj))
					{
						rawValueString = "act_remove_shelter";
					}
					if(GameConsts.IsFiord(obj))
					{
						rawValueString = "act_remove_fiord";
					}
					if(GameConsts.IsTreeHouse(obj))
					{
						rawValueString = "act_remove_treehouse";
					}
					// Inside the epic-build branch, crown and key types map to the tower and
					// rocket removal members, not to gathering.
					if(GameConsts.IsCrown(obj))
					{
						rawValueString = "act_remove_tower";
					}
					if(GameConsts.IsKey(obj))
					{
						rawValueString = "act_remove_rocket";
					}
				}
				else if (GameConsts.IsObst_Sleepyhead(obj))
				{
					rawValueString = "act_kill_monster02";
				}
				else if(GameConsts.IsObst_Troll(obj))
				{
					rawValueString = "act_kill_monster04";
				}
				else if(GameConsts.IsObst_Waterlily(obj))
				{
					// Appended to "act_", which gives act_plant_waterlily.
					rawValueString += "plant_waterlily";
				}
				else
				{
					// Level-suffixed obstacles. Only act_remove_fern01 exists for ferns, so other
					// fern suffixes resolve to ACT_NONE. An obstacle matching no kind becomes
					// "act_remove_" plus its suffix.
					rawValueString += "remove_";			
					if(GameConsts.IsObst_Bridge(obj))
					{
						rawValueString += "bridge";
					}
					else if(GameConsts.IsObst_Stone(obj))
					{
						rawValueString += "stone";
					}
					else if(GameConsts.IsObst_Wood(obj))
					{
						rawValueString += "wood";
					}
					else if(GameConsts.IsObst_Swamp(obj))
					{
						rawValueString += "swamp";
					}
					else if(GameConsts.IsObst_Pit(obj))
					{
						rawValueString += "pit";
					}
                    else if(GameConsts.IsObst_Fern(obj))
                    {
                        rawValueString += "fern";
                    }
					
					string objType = obj.ToString();
					// The suffix is always added in this branch, for example a bridge type ending
					// in 04 gives act_remove_bridge04.
					rawValueString += objType.Substring(objType.Length - 2, 2);			//Dependence of the level					
				}
			}
			else if(act == ActionType.Act_Obj_Demolish)
			{
                // These actions ignore the object type and use one fixed member each.
                rawValueString += "demolish_gremlin";
			}
			else if(act == ActionType.Act_Obj_SpeedUpProduction)
			{
                rawValueString += "speedup_production";
			}
			else if(act == ActionType.Act_Chest_Excavation)
            {
                rawValueString += "chest_excavation";
            }
            else if(act == ActionType.Act_Chest_Open)
            {
                rawValueString += "chest_open";
            }
			else if(act == ActionType.Act_Explore_Ruin)
			{
				rawValueString += "explore_ruin";
			}
			
			Act_Type_Raw rawValue = Act_Type_Raw.ACT_NONE;
			
			// Checking with IsDefined first means an unknown built name yields ACT_NONE, whereas
			// Enum.Parse would throw.
			if(Enum.IsDefined(typeof(Act_Type_Raw), rawValueString))
			{
				rawValue = ((Act_Type_Raw)Enum.Parse(typeof(Act_Type_Raw), rawValueString));
			}

			return rawValue;
		}
        
        /// <summary>
        /// Pattern shared by the cost getters: start from an empty ResourcesAmount and add the row
        /// if it exists, so a missing row gives the empty amount instead of throwing.
        /// </summary>
        public ResourcesAmount GetChestExcavationCost()
        {
            ResourcesAmount cost = new ResourcesAmount();
            
            Act_Type_Raw rawValue = Act_Type_Raw.act_chest_excavation;
            
            if(acts_costs.ContainsKey(rawValue))
            {
                cost.AddResources(acts_costs[rawValue]);
            }
            return cost;
        }

        /// <summary>
        /// Uses the fixed act_chest_open row, whatever the chest type.
        /// </summary>
        public ResourcesAmount GetChestOpenCost()
        {
            ResourcesAmount cost = new ResourcesAmount();
            
            Act_Type_Raw rawValue = Act_Type_Raw.act_chest_open;
            
            if(acts_costs.ContainsKey(rawValue))
            {
                cost.AddResources(acts_costs[rawValue]);
            }
            return cost;
        }
		
		public ResourcesAmount GetBuildingCost(ObjectType type)
		{
			ResourcesAmount cost = new ResourcesAmount();
			
			// The cost to build the given type as it is. Upgrades go through GetUpgradeCost
			// instead.
			Act_Type_Raw rawValue = getRawActType(type, ActionType.Act_Obj_Build);
			
			if(acts_costs.ContainsKey(rawValue))
			{
				cost.AddResources(acts_costs[rawValue]);
			}
			return cost;
		}

		public ResourcesAmount GetObstRemoveCost(ObjectType type)
		{
			ResourcesAmount cost = new ResourcesAmount();

			Act_Type_Raw rawValue = Act_Type_Raw.ACT_NONE;
			
			// Resource pickups are priced by their gather row, for example act_gather_wood, and
			// obstacles by their remove row.
			if (GameConsts.IsResource (type)) {
				rawValue = getRawActType (type, ActionType.Act_Res_Take);
			}
			else 
			{
				rawValue = getRawActType(type, ActionType.Act_Obst_Remove);
			}
			
			if (acts_costs.ContainsKey (rawValue)) 
			{
				cost.AddResources (acts_costs [rawValue]);
			}
			return cost;
		}
		
		public int GetProductionTime(ObjectType type)
		{
			Act_Type_Raw rawValue = getRawActType(type, ActionType.Act_Res_Product);
			// Unlike GetActionTime, this uses the indexer without checking. A type with no
			// production row, including ACT_NONE, raises KeyNotFoundException.
			return acts_time[rawValue];
		}
		
		public int GetActionTime(ObjectType type, ActionType action)
		{

            // For levelled buildings, the upgrade duration is read from the next level's build
            // row. Other objects use their own type.
            if(action == ActionType.Act_Obj_Upgrade)
            {
                if (GameConsts.IsProductionBuilding (type) 
                    || GameConsts.IsHouse (type)
                    || GameConsts.IsFiremanHouse(type) 
                    || GameConsts.IsWizardHouse (type) 
                    || GameConsts.IsHumoristHouse (type)) 
                {
                     type = GameConsts.GetUpgradeType (type);
                }  
            }
			Act_Type_Raw rawValue = getRawActType (type, action);
            
            // A missing row, including ACT_NONE, gives a duration of 0.
            if(acts_time.ContainsKey(rawValue))
            {
                return acts_time[rawValue];
            }
            else
            {
                return 0;
            }
		}
		
		public bool IsSnowLevel()
		{
            int curLevel = Player.I.CurrentLevel;

			// Returns true for levels up to 12 and for 58, 59 and 60. For example, level 12 gives
			// true, 13 gives false and 59 gives true.
			if ((curLevel > 12) && (curLevel != 58) && (curLevel != 59) && (curLevel != 60))
				return false;
			return true;
		}
		
		public ResourcesAmount GetAltarReward(ObjectType type)
		{
			// Built from the act_production_altar gives row, which must exist or the indexer
			// throws.
			ResourcesAmount gives = new ResourcesAmount (acts_gives [Act_Type_Raw.act_production_altar]);
			
			// For each of the four resource types, the other three of food, gem, wood and stone
			// are zeroed, so only the chosen resource is paid. Any other type keeps the whole row,
			// and map and unit counts are never changed.
			switch (type) 
			{
				case ObjectType.Res_Food:
					gives.gem = 0;
					gives.wood = 0;
					gives.stone = 0;
					break;
				case ObjectType.Res_Gem:
					gives.food = 0;
					gives.wood = 0;
					gives.stone = 0;
					break;
				case ObjectType.Res_Wood:
					gives.food = 0;
					gives.gem = 0;
					gives.stone = 0;
					break;
				case ObjectType.Res_Stone:
					gives.food = 0;
					gives.gem = 0;
					gives.wood = 0;
					break;
			}

			return gives;
		}

		
        public ResourcesAmount GetReward(ObjectType type, ActionType action, BaseObject baseObject = null)
        {
            ResourcesAmount rewards = new ResourcesAmount();

            if ((action == ActionType.Act_Obj_Build) || (action == ActionType.Act_Obj_Demolish))
            {
				// Houses give units instead of a config row, and Demolish uses the same counts as
				// Build.
				if (GameConsts.IsHouse(type))
                {
                    rewards.worker = 1;
                    // Contains searches the whole enum name, and "2" is checked before "3". For
                    // example, a name ending in 03 gives 3, and one ending in 01 keeps 1.
                    if(type.ToString().Contains("2"))
                        rewards.worker = 2;
                    else  if(type.ToString().Contains("3"))
                        rewards.worker = 3;
                }
                else if(GameConsts.IsFiremanHouse(type))
                {
                    rewards.fireman = 1;
                    if(type.ToString().Contains("2"))
                        rewards.fireman = 2;
                    else  if(type.ToString().Contains("3"))
                        rewards.fireman = 3;
                }
                else if(GameConsts.IsWizardHouse(type))
                {
                    rewards.wizard = 1;
                    if(type.ToString().Contains("2"))
                        rewards.wizard = 2;
                    else  if(type.ToString().Contains("3"))
                        rewards.wizard = 3;
                }
                else if(GameConsts.IsHumoristHouse(type))
                {
                    rewards.humorist = 1;
                    if(type.ToString().Contains("2"))
                        rewards.humorist = 2;
                    else  if(type.ToString().Contains("3"))
                        rewards.humorist = 3;
                }
                else
                {
					// Non-house builds look up their gives row under the build name.
					Act_Type_Raw rawValue = getRawActType (type, ActionType.Act_Obj_Build);
				
					if (acts_gives.ContainsKey (rawValue)) {
						rewards.AddResources (acts_gives [rawValue]);
					}
				}
			} 
            else if((action == ActionType.Act_Obst_Remove) || (action == ActionType.Act_Res_Take))
            {
                // As in GetObstRemoveCost, resources on the map are rewarded through their gather
                // row.
                if (action == ActionType.Act_Obst_Remove	&& GameConsts.IsResource (type))
                        action = ActionType.Act_Res_Take;

				Act_Type_Raw rawValue = getRawActType (type, action);
				
				if (acts_gives.ContainsKey (rawValue)) {
					rewards.AddResources (acts_gives [rawValue]);
				}
			}


			else if ((action == ActionType.Act_Res_Product) || (action == ActionType.Act_Obj_Work)) 
			{	
                // Work is rewarded like production.
                if (action == ActionType.Act_Obj_Work)
                    action = ActionType.Act_Res_Product;
				
                Act_Type_Raw rawValue;

                // baseObject only affects the result for garden trees, where it chooses the
                // gathered resource.
                if(baseObject == null)
                {
                    rawValue = getRawActType (type, action);
                }
                else
                {
                    rawValue = getRawActType(type, action, baseObject);
                }

                if(acts_gives.ContainsKey(rawValue))
                {
                    rewards.AddResources(acts_gives [rawValue]);
                }
            }
			
			return rewards;
		}

		public ResourcesAmount GetUpgradeCost (ObjectType type, int curLevel)
		{
			ResourcesAmount cost = new ResourcesAmount();
			// Swaps in the next-level type, so the cost is that level's build row. curLevel does
			// not affect the result.
			type = GameConsts.GetUpgradeType (type);
            Act_Type_Raw rawValue = getRawActType(type, ActionType.Act_Obj_Upgrade);
			if (acts_costs.ContainsKey (rawValue)) {
				cost.AddResources(acts_costs[rawValue]);
			}
			return cost;
		}
		
		public ResourcesAmount GetTreeGrowCost ()
		{
			ResourcesAmount cost = new ResourcesAmount();

            // Resolves through the garden-tree upgrade branch to act_water_seedbed.
            Act_Type_Raw rawValue = getRawActType(ObjectType.Obj_GardenTree, ActionType.Act_Obj_Upgrade);

			if (acts_costs.ContainsKey (rawValue)) {
				cost.AddResources (acts_costs [rawValue]);
			}
			
			return cost;
		}
		
		public ResourcesAmount GetTreeRestoreCost ()
		{
			ResourcesAmount cost = new ResourcesAmount();

            // Resolves through the build branch. If Obj_DeadTree passes IsDeadTree, this is
            // act_restore_tree.
            Act_Type_Raw rawValue = getRawActType(ObjectType.Obj_DeadTree, ActionType.Act_Obj_Build);

			if (acts_costs.ContainsKey (rawValue)) {
				cost.AddResources (acts_costs [rawValue]);
			}
			
			return cost;
		}

		public float GetStunCooldownTime()
		{
			// Tests acts_costs but reads acts_time. Both are filled from the same costs rows in
			// LoadCosts, so their keys coincide. The int time is returned as float.
			if (acts_costs.ContainsKey (Act_Type_Raw.act_stun_delay)) 
			{
				return acts_time [Act_Type_Raw.act_stun_delay];
			}
			return 0;
		}

		public ResourcesAmount GetGremlinKillCost ()
		{
			ResourcesAmount cost = new ResourcesAmount();
			
			// Fixed row: act_kill_monster01.
			Act_Type_Raw rawValue = Act_Type_Raw.act_kill_monster01;

			if(acts_costs.ContainsKey(rawValue))
			{
				cost.AddResources(acts_costs[rawValue]);
			}

			return cost;
		}
		
		public ResourcesAmount GetSignalTowerBurnCost ()
		{
			ResourcesAmount cost = new ResourcesAmount();
			
			// Fixed row for lighting the signal fire, separate from act_restore_signal_tower,
			// which getRawActType uses for building the tower.
			Act_Type_Raw rawValue = Act_Type_Raw.act_burn_signal_fire;
			
			if(acts_costs.ContainsKey(rawValue))
			{
				cost.AddResources(acts_costs[rawValue]);
			}
			
			return cost;
		}

		public ResourcesAmount GetWaterlilyPlantCost ()
		{
			ResourcesAmount cost = new ResourcesAmount();
			
			// Same row that getRawActType produces for waterlily obstacle removal.
			Act_Type_Raw rawValue = Act_Type_Raw.act_plant_waterlily;
			
			if(acts_costs.ContainsKey(rawValue))
			{
				cost.AddResources(acts_costs[rawValue]);
			}
			
			return cost;
		}
		
		public ResourcesAmount GetRemoveKrakenCost ()
		{
			ResourcesAmount cost = new ResourcesAmount();
			
			// Fixed row. No ObjectType path in getRawActType reaches act_kill_kraken.
			Act_Type_Raw rawValue = Act_Type_Raw.act_kill_kraken;
			
			if(acts_costs.ContainsKey(rawValue))
			{
				cost.AddResources(acts_costs[rawValue]);
			}
			
			return cost;
		}
		
		public ResourcesAmount GetSpeedUpProductionCost ()
		{
			ResourcesAmount cost = new ResourcesAmount();
			
			// Fixed row, the same one getRawActType returns for Act_Obj_SpeedUpProduction.
			Act_Type_Raw rawValue = Act_Type_Raw.act_speedup_production;
			
			if(acts_costs.ContainsKey(rawValue))
			{
				cost.AddResources(acts_costs[rawValue]);
			}
			
			return cost;
		}
	}

}
