// The prefabs the level's code instantiates, made once per process as assets: the map objects (houses, mills,
// the obstacle prefab that resources and obstacles share, the building place, a plain map object), the worker,
// the action queue's checkmark and circle, EffectManager's 18 effects, the level's ambient effects and the
// environment's decor; and the atlases and data assets the managers hold.
using System;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>The sprites the map objects and the worker are set to by name.</summary>
        private static readonly string[] CodeSprites =
        {
            "res_food", "res_wood", "res_stone", "res_gem", "res_map", "obst_stone01", "obst_stone02", "obst_stone03",
            "building_place01", "symbol_stone_1", "symbol_eat_1", "symbol_builder_1", "symbol_cristall_1", "symbol_mage_1",
            "symbol_firefighter_1", "symbol_wood_1", "symbol_humorist_1", "bg_world_1", "bg_world_2", "bg_world_3", "bg_world_4",
            "resurses_food_1", "resurses_wood_1", "resurses_stone_1", "resurses_cristall_1", "resurses_map_1", "ico_head_builder",
            "ico_head_firefighter", "ico_head_mage", "ico_head_humorist", "ico_head_clare"
        };

        /// <summary>The sprites that ObjectsHighlighter pulses (HighlightingObject looks them up by name).</summary>
        private static readonly string[] Highlighted =
        {
            "res_food", "res_wood", "res_stone", "res_gem", "obst_stone01", "obst_stone02", "obst_stone03", "building_place01"
        };

        /// <summary>The states of the worker's Animator: those the code plays.</summary>
        private static readonly string[] WorkerStates = { "idle", "run", "work", "Hammer", "Hammer_2", "Pick", "take", "TakeWithoutBag", "Stun" };

        /// <summary>
        /// Cached prefabs, each null until its property is first read.
        /// </summary>
        private static GameObject baseObject, obstacle, buildingPlace, worker, checkmark, circle, envObject;
        private static List<GameObject> houses, mills, effects, levelEffects;
        private static List<EnvironmentPrefab> environments;
        private static tk2dSpriteCollectionData highlightAtlas;
        private static EpicBuildingList epicBuildings;

        /// <summary>The one atlas, with the sprites the code sets by name.</summary>
        public static tk2dSpriteCollectionData Sprites
        {
            // Not cached here: every read calls Atlas.With with the whole CodeSprites list, and
            // each map object reads it once.
            get { return Atlas.With(CodeSprites); }
        }

        /// <summary>
        /// The plain map object has one work point, centred 40 below it.
        /// </summary>
        public static GameObject BaseObject { get { return Once(ref baseObject, () => MapObject<BaseMapObject>("BaseObject", "base_object", -40f).gameObject); } }
        public static GameObject Obstacle { get { return Once(ref obstacle, MakeObstacle); } }
        public static GameObject BuildingPlace { get { return Once(ref buildingPlace, MakeBuildingPlace); } }
        public static GameObject Worker { get { return Once(ref worker, MakeWorker); } }
        public static GameObject Checkmark { get { return Once(ref checkmark, () => Kit.Sprite(null, "Checkmark", "checkmark").gameObject); } }
        public static GameObject Circle { get { return Once(ref circle, () => Kit.Sprite(null, "Circle", "circle").gameObject); } }
        /// <summary>
        /// kNone makes Env pick the sprite "env_none". Environments skips this type, so EnvObject
        /// is the only prefab that uses it.
        /// </summary>
        public static GameObject EnvObject { get { return Once(ref envObject, () => Env("EnvObject", EnvironmentType.kNone)); } }

        /// <summary>The houses of levels 1 to 3 (ObjectsManager.prefabs_houses).</summary>
        public static List<GameObject> Houses { get { return Once(ref houses, () => Levels(i => MakeHouse(i))); } }

        /// <summary>The mills of levels 1 to 3 (ObjectsManager.prefabs_mills).</summary>
        public static List<GameObject> Mills { get { return Once(ref mills, () => Levels(i => Building<ProductionBuilding>("Mill0" + i, "mill0" + i).gameObject)); } }

        /// <summary>EffectManager's effects, in the order of EffectType.</summary>
        public static List<GameObject> Effects { get { return Once(ref effects, MakeEffects); } }

        /// <summary>The level's ambient effects, one a band of levels (LevelEffectManager._effect1.._effect4).</summary>
        public static List<GameObject> LevelEffects
        {
            // The order is SnowFall, FallingLeaves, Fireflies, Rain.
            get
            {
                return Once(ref levelEffects, () => new List<GameObject>
                {
                    Ambient("SnowFall", "effect_snowfall"), Ambient("FallingLeaves", "effect_leaves"),
                    Ambient("Fireflies", "effect_fireflies"), Ambient("Rain", "effect_rain")
                });
            }
        }

        /// <summary>The decor EnvironmentManager places, one a type (it places them without Init, as they are).</summary>
        public static List<EnvironmentPrefab> Environments
        {
            get
            {
                return Once(ref environments, () =>
                {
                    var list = new List<EnvironmentPrefab>();
                    // kNone is skipped, so the list gets one prefab for each other EnvironmentType
                    // value, in enum order.
                    foreach (EnvironmentType type in Enum.GetValues(typeof(EnvironmentType)))
                        if (type != EnvironmentType.kNone)
                            list.Add(new EnvironmentPrefab { EnvironmentType = type, EnvirnmentPrefab = Env(type.ToString(), type) });
                    return list;
                });
            }
        }

        /// <summary>
        /// This is an atlas of its own, on its own GameObject, separate from Sprites. It holds only
        /// the Highlighted names.
        /// </summary>
        public static tk2dSpriteCollectionData HighlightAtlas
        {
            get
            {
                return Once(ref highlightAtlas, () =>
                {
                    var atlas = new GameObject("HighlightAtlas").AddComponent<tk2dSpriteCollectionData>();
                    foreach (string s in Highlighted) atlas.AddSprite(s);
                    return atlas;
                });
            }
        }

        /// <summary>
        /// Built by MakeEpicBuildings as a ScriptableObject from the Epics table.
        /// </summary>
        public static EpicBuildingList EpicBuildings
        {
            get { return Once(ref epicBuildings, MakeEpicBuildings); }
        }

        /// <summary>
        /// Builds a value lazily. If the field is still null, make runs inside
        /// EngineLoop.MakeAssets and its result is stored in the field.
        /// </summary>
        private static T Once<T>(ref T field, Func<T> make) where T : class
        {
            if (field == null)
            {
                // The result comes back through this local, which the lambda captures. It is read
                // only after MakeAssets returns. If the callback has not run by then, or make
                // returns null, the field stays null and the next read builds again.
                T made = null;
                EngineLoop.MakeAssets(() => made = make());
                field = made;
            }
            return field;
        }

        private static List<GameObject> Levels(Func<int, GameObject> make)
        {
            // make runs for levels 1, 2 and 3 in that order, so index 0 holds level 1.
            return new List<GameObject> { make(1), make(2), make(3) };
        }

        // A map object: its class, its sprite, its click (tk2dUIItem), renderer and collider, and its work points
        // (each with its visual point) spread below it.
        private static T MapObject<T>(string name, string sprite, float workPointsY, int workPoints = 1) where T : BaseMapObject
        {
            // Order matters: the sprite, collider and tk2dUIItem have to exist before Kit.Add
            // passes them to the component as fields.
            GameObject go = Kit.Obj(name);
            tk2dSprite spriteObject = Kit.SpriteOn<tk2dSprite>(go, sprite);
            go.AddComponent<BoxCollider>();
            var uiItem = go.AddComponent<tk2dUIItem>();
            var points = new List<WorkPoint>();
            // Zero or fewer work points leave the list empty.
            for (int i = 0; i < workPoints; i++)
            {
                // The points spread evenly from x -40 to x 40. With 2 points: i=0 gives -40 and
                // i=1 gives -40+80·1/1 = 40. With 3 points: -40, 0, 40. A single point sits at 0,
                // which also avoids dividing by workPoints-1 = 0.
                float x = workPoints == 1 ? 0f : -40f + 80f * i / (workPoints - 1);
                // Each point gets a child object, WorkPoint1, WorkPoint2 and so on, at height
                // workPointsY. Its transform becomes the point's visualPoint.
                points.Add(new WorkPoint { visualPoint = Kit.Obj("WorkPoint" + (i + 1), go, true, x, workPointsY).transform });
            }
            return Kit.Add<T>(go, "spriteObject", spriteObject, "objectsAtlas", Sprites, "uiItem", uiItem, "workPoints", points);
        }

        private static T Building<T>(string name, string sprite) where T : BaseBuilding
        {
            // Buildings use one work point, 60 below them, plus a Snow sprite named after the
            // building's sprite with "_snow" added.
            T building = MapObject<T>(name, sprite, -60f);
            Kit.Sprite(building.gameObject, "Snow", sprite + "_snow");
            // The is tests also match any class derived from House or ProductionBuilding. Other
            // buildings skip UpgradeIcon.
            if (building is House || building is ProductionBuilding) UpgradeIcon(building);
            return building;
        }

        private static GameObject MakeHouse(int level)
        {
            House house = Building<House>("House0" + level, "house0" + level);
            GameObject smoke = Kit.Sprite(house.gameObject, "Smoke", "house_smoke", false).gameObject;
            var atHome = house.gameObject.AddComponent<BuildingAnimation>();
            atHome.objectsToEnable.Add(smoke);
            // A house of level n gets n icons. For example, level 3 gets WorkerIcon1 to
            // WorkerIcon3, all with the sprite "ico_worker_home".
            var icons = new tk2dBaseSprite[level];
            for (int i = 0; i < level; i++)
                icons[i] = Kit.Sprite(house.gameObject, "WorkerIcon" + (i + 1), "ico_worker_home");
            // The smoke is the only object that atHome enables. Both fields are set once the icons
            // exist.
            Kit.Set(house, "anim_workerAtHome", atHome, "iconUnit", icons);
            return house.gameObject;
        }

        // Resources and obstacles share it: Init sets the sprite of the type. The path blocker's renderer is the fern's.
        private static GameObject MakeObstacle()
        {
            // Two work points, 20 below the object, at x -40 and x 40. The sprite starts as
            // res_food.
            Obstacle obst = MapObject<Obstacle>("Obstacle", "res_food", -20f, 2);
            // DestroyImmediate removes the BoxCollider that MapObject added at once, rather than
            // at the end of the frame. The returned prefab therefore carries only the
            // MeshCollider.
            UnityEngine.Object.DestroyImmediate(obst.GetComponent<BoxCollider>());
            obst.gameObject.AddComponent<MeshCollider>();
            GameObject blocker = Kit.Obj("PathBlocker", obst.gameObject);
            // The renderer belongs to a separate child object, PathBlocker, not to the obstacle
            // itself.
            Kit.Set(obst, "renderer_pathBlocker", blocker.AddComponent<MeshRenderer>());
            // HighlightingObject goes only on this prefab and on the building place, the two
            // prefabs whose sprites are in Highlighted.
            obst.gameObject.AddComponent<HighlightingObject>();
            return obst.gameObject;
        }

        private static GameObject MakeBuildingPlace()
        {
            // Two work points, 30 below the object, at x -40 and x 40.
            BuildingArea area = MapObject<BuildingArea>("BuildingPlace", "building_place01", -30f, 2);
            Kit.Set(area, "icon", Kit.Sprite(area.gameObject, "Icon", "symbol_builder_1"));
            Kit.Sprite(area.gameObject, "Snow", "building_place01_snow");
            area.gameObject.AddComponent<HighlightingObject>();
            return area.gameObject;
        }

        private static GameObject MakeWorker()
        {
            GameObject go = Kit.Obj("Worker");
            GameObject model = Kit.Obj("Model", go);
            tk2dSprite body = Kit.SpriteOn<tk2dSprite>(model, "worker");
            var controller = new RuntimeAnimatorController { name = "WorkerController" };
            // idle gets 1f in Kit.Clip's second argument and every other state gets 0.5f. The
            // clips must exist before the events below name them.
            foreach (string state in WorkerStates) controller.clips.Add(Kit.Clip(state, state == "idle" ? 1f : 0.5f));
            // Each event fires at 0.25 into its clip. Hammer fires Spawn_AxeEffect and Hammer_2
            // fires Spawn_HummerEffect.
            Kit.Event(controller, "Pick", "Spawn_PickEffect", 0.25f);
            Kit.Event(controller, "Hammer", "Spawn_AxeEffect", 0.25f);
            Kit.Event(controller, "Hammer_2", "Spawn_HummerEffect", 0.25f);
            Kit.Event(controller, "take", "Spawn_TakeEffect", 0.25f);
            var animator = model.AddComponent<Animator>();
            animator.runtimeAnimatorController = controller;
            // Each tool has an EffectPoint child. The effect transforms below look those children
            // up by name with transform.Find, which returns null if the name changes.
            GameObject pick = Tool(model, "Pick", "worker_pick");
            GameObject hammer = Tool(model, "Hammer", "worker_hammer");
            GameObject axe = Tool(model, "Axe", "worker_axe");
            GameObject bag = Kit.Sprite(model, "Bag", "worker_bag", false).gameObject;
            GameObject shadow = Kit.Sprite(go, "Shadow", "worker_shadow").gameObject;
            tk2dSprite icoRes = Kit.Sprite(go, "IcoRes", "res_food", false);
            GameObject trail = Kit.Obj("SpeedTrail", go);
            trail.AddComponent<TrailRenderer>();
            // The stun, speed-boost and slow-down objects are all on the root, not on the model.
            // The speed trail is a TrailRenderer object, not a sprite.
            var unit = Kit.Add<Worker>(go, "spriteObject", body, "objectsAtlas", Sprites, "animator", animator, "model", model,
                "modelShadow", shadow, "effect_stun", Kit.Sprite(go, "StunStars", "effect_stun", false).gameObject,
                "effect_speedBoost", trail, "effect_slowDown", Kit.Sprite(go, "SlowDown", "effect_slow_down", false).gameObject,
                "pick", pick, "hammer", hammer, "axe", axe, "bag", bag, "ico_res", icoRes,
                "pickEffectTransform", pick.transform.Find("EffectPoint"), "hummerEffectTransform", hammer.transform.Find("EffectPoint"),
                "axeEffectTransform", axe.transform.Find("EffectPoint"));
            // The events component sits on the model, beside the Animator, because Unity sends
            // animation events to components on the Animator's own object.
            Kit.Add<WorkerAnimationEvents>(model, "target", unit);
            return go;
        }

        private static GameObject Tool(GameObject model, string name, string sprite)
        {
            GameObject tool = Kit.Sprite(model, name, sprite, false).gameObject;
            // The effect point sits at offset 20, 10 inside its tool.
            Kit.Obj("EffectPoint", tool, true, 20f, 10f);
            return tool;
        }

        private static GameObject Env(string name, EnvironmentType type)
        {
            GameObject go = Kit.Obj(name);
            // A type named Env_X uses the sprite X. A name without the "Env_" prefix is used as it
            // stands.
            string sprite = type == EnvironmentType.kNone ? "env_none" : type.ToString().Replace("Env_", "");
            tk2dSprite spriteEnv = Kit.SpriteOn<tk2dSprite>(go, sprite);
            Kit.Add<BaseEnvObject>(go, "objectsEnvAtlas", Sprites, "spriteEnvObject", spriteEnv, "objectType", type);
            return go;
        }

        private static GameObject Ambient(string name, string sprite)
        {
            GameObject go = Kit.Sprite(null, name, sprite).gameObject;
            // Ambient effects loop with no duration set; Effect below sets duration and looping
            // itself.
            go.AddComponent<ParticleSystem>().loop = true;
            return go;
        }

        private static List<GameObject> MakeEffects()
        {
            // There are 18 entries, and their index must follow EffectType. Inserting, removing or
            // moving one shifts every entry after it.
            return new List<GameObject>
            {
                Effect<EffectFinishLevel>("EffectLevelFinish", "effect_fireworks", 2f, "particleSystems"),
                Effect<EffectDefault>("EffectBuildingEnd", "effect_building_end", 1f, "particleSystems"),
                Effect<EffectBuildingLevelUp>("EffectBuildingLevelUp", "effect_level_up", 1f, "particleSys"),
                Effect<EffectDefault>("EffectBuildingLoop", "effect_building_dust", 0f, "particleSystems"),
                Effect<EffectDefault>("EffectStoneDestruction", "effect_stone_chips", 0.5f, "particleSystems"),
                Effect<EffectDefault>("EffectWoodDestruction", "effect_wood_chips", 0.5f, "particleSystems"),
                Effect<EffectDefault>("EffectWorkSpark", "effect_spark", 0.5f, "particleSystems"),
                ResourceEffect("EffectFallDownResource"),
                ResourceEffect("EffectFlyUpResources"),
                Kit.Obj("EffectResourceGroup").AddComponent<EffectResourcesGroup>().gameObject,
                Effect<EffectDefault>("EffectFarmGrow", "effect_farm_grow", 1f, "particleSystems"),
                ItemFlyEffect(),
                SeedEffect(),
                Effect<EffectDefault>("EffectCommonMagic", "effect_magic", 1f, "particleSystems"),
                Effect<EffectDefault>("EffectBoostAvailable", "effect_boost_ready", 1f, "particleSystems"),
                Effect<EffectDefault>("EffectButterflies", "effect_butterflies", 2f, "particleSystems"),
                Effect<EffectDefault>("EffectExplosion", "effect_explosion", 1f, "particleSystems"),
                Effect<EffectDefault>("EffectObstacleExplosion", "effect_obstacle_explosion", 1f, "particleSystems")
            };
        }

        // An effect that shows its sprite while its particles play (for a duration of 0 they loop until it is stopped).
        private static GameObject Effect<T>(string name, string sprite, float duration, string particlesField) where T : EffectBase
        {
            // The root carries both the sprite and the ParticleSystem, so the effect component
            // gets this one system.
            GameObject go = Kit.Sprite(null, name, sprite).gameObject;
            var particles = go.AddComponent<ParticleSystem>();
            particles.duration = duration;
            // Only a duration of 0 or less loops. Here that is EffectBuildingLoop, at index 3.
            particles.loop = duration <= 0f;
            // EffectBuildingLevelUp takes a single system in its field "particleSys". Every other
            // type takes a one-element array in "particleSystems".
            object value = typeof(T) == typeof(EffectBuildingLevelUp) ? (object)particles : new[] { particles };
            Kit.Add<T>(go, particlesField, value);
            return go;
        }

        private static GameObject ResourceEffect(string name)
        {
            // The EffectResource component added by Effect is the one that GetComponent finds
            // below. The Icon child starts with the food sprite.
            GameObject go = Effect<EffectResource>(name, "effect_resource", 1f, "particleSystems");
            tk2dSprite iconSprite = Kit.Sprite(go, "Icon", "resurses_food_1");
            var icon = Kit.Add<GameIconView>(iconSprite.gameObject, "iconSprite", iconSprite, "iconsAtlas", Sprites);
            Kit.Set(go.GetComponent<EffectResource>(), "icon", icon, "value", Kit.Label(go, "Value"));
            return go;
        }

        private static GameObject ItemFlyEffect()
        {
            GameObject go = Kit.Obj("EffectItemFly");
            // The item is a full Obstacle map object with one work point. SetParent with false
            // keeps its local position under the effect.
            Obstacle item = MapObject<Obstacle>("Item", "res_food", -20f);
            item.transform.SetParent(go.transform, false);
            // The star particles sit on the effect's root, not on the item.
            Kit.Add<EffectItemFly>(go, "starParticles", go.AddComponent<ParticleSystem>(), "obstacle", item);
            return go;
        }

        private static GameObject SeedEffect()
        {
            GameObject go = Kit.Obj("EffectSeed");
            var seed = Kit.Sprite(go, "Seed", "seed_magic_tree_1");
            // The seed atlas holds three stages, and the Seed sprite starts as the first.
            Kit.Add<EffectSeed>(go, "seedAtlas", Atlas.With("seed_magic_tree_1", "seed_magic_tree_2", "seed_magic_tree_3"),
                "seedSprite", seed, "starParticles", go.AddComponent<ParticleSystem>());
            return go;
        }
    }
}
