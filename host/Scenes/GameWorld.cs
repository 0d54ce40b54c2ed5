// The level's world and its managers, as the scene "Game_temp" holds them: the camera, the background, the map
// objects' manager with its prefabs (Prefabs), the path graph, the decor, the tasks, the action queue, the
// effects, the enemies, boosts, Claire, achievements, trophies, epic buildings, tutorials, highlighting, the
// schedule; and, made last, the two that load the config table and then the level in their Start.
using priritor_Kit;
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static class GameWorld
    {
        /// <summary>
        /// The camera and background come first, then the managers, and everything that is later
        /// looked up by type is made before that lookup.
        /// </summary>
        public static void Build()
        {
            GameObject camera = Kit.Obj("Camera");
            camera.AddComponent<tk2dCamera>();
            camera.AddComponent<PinchToZoomCamera2DTK>();
            Background();

            // Kit.Add gets the prefabs as name/value pairs. This ObjectsManager is not kept in a
            // variable, so the later settings find it again with FindObjectOfType, which could
            // return any of them if the scene held more than one ObjectsManager.
            Kit.Add<ObjectsManager>(Kit.Obj("ObjectsManager"),
                "prefab_baseObject", Prefabs.BaseObject, "prefab_worker", Prefabs.Worker, "prefabs_houses", Prefabs.Houses,
                "prefabs_mills", Prefabs.Mills, "prefab_obstacle", Prefabs.Obstacle, "prefab_buildingArea", Prefabs.BuildingPlace);
            Kit.Set(Object.FindObjectOfType<ObjectsManager>(), Prefabs.SpecialObjects);
            Kit.Set(Object.FindObjectOfType<ObjectsManager>(), Prefabs.BuildingsInPlay);
            Kit.Add<EnvironmentManager>(Kit.Obj("EnvironmentManager"), "baseEnvObjectPrefab", Prefabs.EnvObject,
                "_environments", Prefabs.Environments);

            GameObject managers = Kit.Obj("Managers");
            // Manager<T> is used for managers that get no settings here; those that take prefabs
            // go through Kit.Add instead.
            Manager<PathGraph>(managers);
            Manager<HexGrid>(managers);
            Manager<BackgroundManager>(managers);
            Manager<TaskManager>(managers);
            Manager<GameLogicManager>(managers);
            Kit.Add<ActionsQueueManager>(Kit.Obj("ActionsQueueManager", managers),
                "prefab_checkmark", Prefabs.Checkmark, "prefab_circle", Prefabs.Circle);
            Manager<ScheduleHelper>(managers);
            Manager<PathesUtility>(managers);
            EffectManager effects = Manager<EffectManager>(managers);
            string[] effectFields =
            {
                "effectFinishLevel", "effectBuildingEnd", "effectBuildingLevelUp", "effectBuildingLoop", "effectStoneDestruction",
                "effectWoodDestruction", "effectWorkSpark", "effectFallDownResource", "effectFlyUpResurces", "effectResourceGroup",
                "effectFarmGrow", "effectItemFly", "effectSeed", "effectCommonMagic", "effectBoostAvailable", "effectButterflies",
                "effectExplosion", "effectObstacleExplosion"
            };
            // Names and prefabs are paired by index, so Prefabs.Effects[0] goes to
            // effectFinishLevel and Prefabs.Effects[17] to effectObstacleExplosion; the two orders
            // must match, and Prefabs.Effects needs at least 18 entries or this throws
            // IndexOutOfRangeException.
            for (int i = 0; i < effectFields.Length; i++) Kit.Set(effects, effectFields[i], Prefabs.Effects[i]);
            var ambient = Prefabs.LevelEffects;
            // Each of the first four level effects is wrapped by One into its own one-element
            // list, so LevelEffectManager gets four lists rather than the array.
            Kit.Add<LevelEffectManager>(Kit.Obj("LevelEffectManager", managers), "_effect1", One(ambient[0]),
                "_effect2", One(ambient[1]), "_effect3", One(ambient[2]), "_effect4", One(ambient[3]));
            Manager<EnemyManager>(managers);
            Manager<BoostsManager>(managers);
            Manager<ClaireManager>(managers);
            Manager<AchievementManager>(managers);
            Kit.Set(Manager<TrophyGameManager>(managers), "_trophies", Trophies.All);
            // The enemy and Claire prefabs reach the ObjectsManager only after EnemyManager,
            // ClaireManager and the other game managers exist, and it is found by type once more.
            Kit.Set(Object.FindObjectOfType<ObjectsManager>(), "prefab_gremlin", Prefabs.Gremlin, "prefab_chest", Prefabs.EnemyChest, "prefab_claire", Prefabs.Claire);
            Kit.Add<EpicBuildingsController>(Kit.Obj("EpicBuildingsController", managers), "_epicBuildingList", Prefabs.EpicBuildings);
            // The tutorial lies 100 behind its manager (TutorialsManager), so the manager lies 200 in front: the steps in
            // front of the UI blocker.
            TutorialsManager tutorials = Manager<TutorialsManager>(managers);
            tutorials.transform.localPosition = new Vector3(0f, 0f, -200f);
            Kit.Set(tutorials, "implementationsPrefabsDescriptions", Prefabs.Tutorials);
            Kit.Add<ObjectsHighlighter>(Kit.Obj("ObjectsHighlighter", managers), "highlightingAtlas", Prefabs.HighlightAtlas);
        }

        /// <summary>ObjectsDataManager, then LevelDataManager: their Start reads the config table, then the level.</summary>
        public static void BuildLevelLoaders()
        {
            Kit.Obj("ObjectsDataManager").AddComponent<ObjectsDataManager>();
            Kit.Obj("LevelDataManager").AddComponent<LevelDataManager>();
        }

        private static void Background()
        {
            GameObject go = Kit.Obj("Background");
            // The same sprite is handed to Background as backSprite.
            tk2dSprite sprite = Kit.SpriteOn<tk2dSprite>(go, "bg_world_1");
            // There are four particle children, Particles1 to Particles4, each set to loop;
            // packs[0] to packs[3] go to m_ParticlesPack01 to m_ParticlesPack04 in that order.
            var packs = new GameObject[4];
            for (int i = 0; i < packs.Length; i++)
            {
                packs[i] = Kit.Obj("Particles" + (i + 1), go, false);
                packs[i].AddComponent<ParticleSystem>().loop = true;
            }
            Kit.Add<Background>(go, "backAtlas", Prefabs.Sprites, "backSprite", sprite, "m_ParticlesPack01", packs[0],
                "m_ParticlesPack02", packs[1], "m_ParticlesPack03", packs[2], "m_ParticlesPack04", packs[3]);
        }

        /// <summary>
        /// Names the child after the type, so Manager&lt;TaskManager&gt;(managers) makes a child
        /// "TaskManager" under Managers. It returns the new component so the caller can configure
        /// it, as is done for the effects, trophies and tutorials.
        /// </summary>
        private static T Manager<T>(GameObject parent) where T : Component
        {
            return Kit.Obj(typeof(T).Name, parent).AddComponent<T>();
        }

        private static System.Collections.Generic.List<GameObject> One(GameObject prefab)
        {
            return new System.Collections.Generic.List<GameObject> { prefab };
        }
    }
}
