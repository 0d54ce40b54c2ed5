/*
 * Loads a level's JSON description from streaming assets, picked by the player's current level
 * number, and hands its parts to the scene's manager singletons. Start freezes game time, reads
 * the file (through WWW on Android and iPhone, straight from disk elsewhere), then clears and
 * loads. LoadLevel clears every manager before deserializing, then feeds background, tasks,
 * environment, path graph, objects, enemies and boosts in turn, and ends by telling
 * GameLogicManager the level has started. PrevLevel and NextLevel only change the level number and
 * clear the schedule, while LoadLevelData is a static read that returns parsed data without
 * touching scene state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using System.IO;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class LevelDataManager : wqLocalSingletonBehaviour<LevelDataManager>
    {
        /// <summary>
        /// Replaced by a new object on each LoadLevel call, so a reference taken earlier keeps
        /// pointing at the previous level's data.
        /// </summary>
        public LDLevel LevelData
        {
            get { return levelData; }
        }

        /// <summary>
        /// Starts as an empty LDLevel so the first Clear call in Start or LoadLevel has an object
        /// to act on.
        /// </summary>
        private LDLevel levelData = new LDLevel();
        private IEnumerator Start()
        {
            // Game time stays frozen while the level file loads; this class never sets the scale
            // back.
            wqGlobalSingletonBehaviour<AppTimer>.I.gameTimeScale = 0;
            string path = "";
            string json = "";
            // For example, CurrentLevel 7 gives "Levels/level_07.txt"; "D2" pads to at least two
            // digits, so 123 stays "level_123".
            path = Path.Combine(Application.streamingAssetsPath,
                         "Levels/level_" + Player.I.CurrentLevel.ToString("D2") + ".txt");           
                        
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!path.Contains("://"))
                {
                    path = "file://" + path;
                }
                WWW www = new WWW(path);
                // Yielding the WWW suspends the coroutine until the download finishes, without
                // blocking frames.
                yield return www;
                json = www.text;               
                www.Dispose();
            }
            else
            {
                // A missing file throws here and ends the coroutine before anything is cleared or
                // loaded.
                json = File.ReadAllText(path);
            }
            // LoadLevel runs these same two clears again before deserializing.
            ClearLevel();
            levelData.Clear();
            LoadLevel(json);
        }

        /// <summary>
        /// The number is not range-checked; from level 1 it becomes 0, which maps to level_00.txt
        /// on the next load.
        /// </summary>
        public void PrevLevel()
        {
            Player.I.CurrentLevel--;
            RestartLevel();
        }

        public void NextLevel()
        {
            Player.I.CurrentLevel++;
            RestartLevel();
        }
        
        /// <summary>
        /// Only empties the ScheduleHelper task list; it neither reads nor parses any level file
        /// itself.
        /// </summary>
        public void RestartLevel()
        {
            wqLocalSingletonBehaviour<ScheduleHelper>.I.ClearTaskList();
        }
        
        /// <summary>
        /// Builds the same path as Start for an arbitrary id and returns the parsed data without
        /// clearing or feeding any manager.
        /// </summary>
        public static LDLevel LoadLevelData(int id)
        {
            string path = "";
            string json = "";
            path = Path.Combine (Application.streamingAssetsPath, 
                                 "Levels/level_" + id.ToString ("D2") + ".txt");
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!path.Contains("://"))
                {
                    path = "file://" + path;
                }
                WWW www = new WWW(path);
                // Spins until the download completes, so the calling thread is blocked for the
                // whole read.
                while (!www.isDone) { }
                json = www.text;
                www.Dispose();
            }
            else
            {
                json = File.ReadAllText(path);
            }
            // Newtonsoft returns null for empty text, so callers get null rather than an empty
            // level in that case.
            return JsonConvert.DeserializeObject<LDLevel>(json);            
        }

        /// <summary>
        /// Order matters: clearing first empties ResourcesHave, so InitStartParameters adds the
        /// start resources to zero instead of to the previous level's stock.
        /// </summary>
        public void LoadLevel(string json)
        {
            ClearLevel();
            levelData.Clear();
            levelData = JsonConvert.DeserializeObject<LDLevel>(json);
            InitStartParameters();
            // The background comes from Player's current level number, not from the JSON, so text
            // passed in for another level still gets the current level's background.
            wqLocalSingletonBehaviour<BackgroundManager>.I.LoadData(Player.I.CurrentLevel);
            wqLocalSingletonBehaviour<TaskManager>.I.LoadData(levelData.start_condition, levelData.end_condition, levelData.level_tasks);
            wqLocalSingletonBehaviour<EnvironmentManager>.I.LoadData(levelData.env_objects);
		    wqLocalSingletonBehaviour<PathGraph>.I.LoadData(levelData.path_points, levelData.path_joints);
            wqLocalSingletonBehaviour<ObjectsManager>.I.LoadData(levelData.objects);
            wqLocalSingletonBehaviour<EnemyManager>.I.LoadData(levelData.enemies);
            // start_condition must be present in the JSON; it is read here, for tasks and in
            // InitStartParameters.
            wqLocalSingletonBehaviour<BoostsManager>.I.LoadData(levelData.start_condition.availableBoosts);
            wqLocalSingletonBehaviour<GameLogicManager>.I.OnLevelStart();
        }

        private void ClearLevel()
        {
            Player.I.ResourcesHave.Clear();
            wqLocalSingletonBehaviour<TaskManager>.I.ClearAll();
            wqLocalSingletonBehaviour<BackgroundManager>.I.Clear();
            // HexGrid is removed here, but LoadLevel does not reload it.
            wqLocalSingletonBehaviour<HexGrid>.I.RemoveGrid();
            wqLocalSingletonBehaviour<EnvironmentManager>.I.ClearAll();
			wqLocalSingletonBehaviour<PathGraph>.I.ClearAll();            
            wqLocalSingletonBehaviour<ObjectsManager>.I.ClearAll();
            wqLocalSingletonBehaviour<EnemyManager>.I.ClearAll();
        }

        private void InitStartParameters()
        {
            // Copies the four start amounts from start_condition and adds them to the player in
            // one AddResources call.
            ResourcesAmount amount = new ResourcesAmount();
            amount.food = levelData.start_condition.food;
            amount.wood = levelData.start_condition.wood;
            amount.stone = levelData.start_condition.stone;
            amount.gem = levelData.start_condition.gem;
            Player.I.AddResources(amount);
        }

        /// <summary>
        /// Each building family maps to one start count, and tier N counts as present when that
        /// count is at least N; with mill01 = 2, Obj_Mill01 and Obj_Mill02 give true and Obj_Mill03
        /// false. Types not listed give false.
        /// </summary>
        public bool IsBuildingPresent(ObjectType objType)
        {
            switch (objType)
            {
                case ObjectType.Obj_House01:
                    return levelData.start_condition.house01 >= 1;
                case ObjectType.Obj_House02:
                    return levelData.start_condition.house01 >= 2;
                case ObjectType.Obj_House03:
                    return levelData.start_condition.house01 >= 3;

                case ObjectType.Obj_Mill01:
                    return levelData.start_condition.mill01 >= 1;
                case ObjectType.Obj_Mill02:
                    return levelData.start_condition.mill01 >= 2;
                case ObjectType.Obj_Mill03:
                    return levelData.start_condition.mill01 >= 3;

                case ObjectType.Obj_Sawmill01:
                    return levelData.start_condition.sawmill01 >= 1;
                case ObjectType.Obj_Sawmill02:
                    return levelData.start_condition.sawmill01 >= 2;
                case ObjectType.Obj_Sawmill03:
                    return levelData.start_condition.sawmill01 >= 3;

                case ObjectType.Obj_Quarry01:
                    return levelData.start_condition.quarry01 >= 1;
                case ObjectType.Obj_Quarry02:
                    return levelData.start_condition.quarry01 >= 2;
                case ObjectType.Obj_Quarry03:
                    return levelData.start_condition.quarry01 >= 3;

                case ObjectType.Obj_Mine01:
                    return levelData.start_condition.mine01 >= 1;
                case ObjectType.Obj_Mine02:
                    return levelData.start_condition.mine01 >= 2;
                case ObjectType.Obj_Mine03:
                    return levelData.start_condition.mine01 >= 3;

                // Fireman houses read the barracks01 count, and wizard houses read magichouse01.
                case ObjectType.Obj_FiremanHouse01:
                    return levelData.start_condition.barracks01 >= 1;
                case ObjectType.Obj_FiremanHouse02:
                    return levelData.start_condition.barracks01 >= 2;
                case ObjectType.Obj_FiremanHouse03:
                    return levelData.start_condition.barracks01 >= 3;

                case ObjectType.Obj_WizardHouse01:
                    return levelData.start_condition.magichouse01 >= 1;
                case ObjectType.Obj_WizardHouse02:
                    return levelData.start_condition.magichouse01 >= 2;
                case ObjectType.Obj_WizardHouse03:
                    return levelData.start_condition.magichouse01 >= 3;

                case ObjectType.Obj_HumoristHouse01:
                    return levelData.start_condition.humoristhouse01 >= 1;
                case ObjectType.Obj_HumoristHouse02:
                    return levelData.start_condition.humoristhouse01 >= 2;
                case ObjectType.Obj_HumoristHouse03:
                    return levelData.start_condition.humoristhouse01 >= 3;                
                default:
                    return false;
            }
        }
    }
}
