// The prefabs of the level's special objects: the restorable ones (dead tree, magic tree, stoneheadge, beehives and
// their bees, fish net, signal tower, wharf, statue, well), the garden tree, the altar, portals, the cableway's
// stations, the monsters (the kraken on its waterlily, the troll, the sleepyhead and the fern it sleeps in) and the
// resource chests; with the sprites their code sets by name and the waterlily's planting animations. Obstacles,
// bridges and waterlilies share the obstacle prefab (Prefabs.Obstacle). The castle has none: GetPrefab takes it for
// an obstacle (an epic building) before it reaches prefab_castle.
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>The sprites the special objects' code sets by name; SpecialObjects adds the numbered and coloured ones.</summary>
        private static readonly string[] SpecialSprites =
        {
            "garden_bed", "garden_sprout", "garden_tree", "stoneheadge", "stoneheadge_broken", "water_column_1", "water_column_destroyed",
            "magic_tree_bed", "magic_tree_1", "fish_net", "fish_net_broken", "signal_tower", "signal_tower_broken", "wharf", "wharf_broken",
            "statue", "statue_broken", "Altar_lvl1", "Altar_lvl2_back", "station_1", "station_2", "station_destroy_2", "cable_railway",
            "cable_railway_left", "cable_railway_right", "Excavation", "ClosedChest", "OpenedChest", "snow_excavation", "snow_closed",
            "snow_opened", "water_leaf_1"
        };

        private static GameObject deadTree, gardenTree, stoneheadge, waterColumn, magicTree, bees, beehives, fishNet, tower, wharf,
            portal, altar, kraken, statue, cableway, fern, sleepyhead, troll, resourceChest;
        private static tk2dSpriteAnimation waterlilyAnimation;

        /// <summary>ObjectsManager's fields of the special objects, each with its prefab (the five resource chests share one:
        /// Init sets what it holds by its type).</summary>
        public static object[] SpecialObjects
        {
            get
            {
                Atlas.With(SpecialSprites);
                for (int i = 1; i <= 3; i++)
                    Atlas.With("garden_tress_burnen_" + i, "garden_tress_" + i, "bees_" + i, "beehive_" + i, "beehive_" + i + "_destroy", "obst_wood0" + i,
                        "obst_swamp0" + i, "obst_swamp0" + i + "_bridge", "obst_pit0" + i, "obst_pit0" + i + "_engulf");
                for (int i = 1; i <= 4; i++)
                    foreach (string side in new[] { "_left", "_right" }) Atlas.With("obst_bridge0" + i + side, "obst_bridge0" + i + side + "_broken");
                foreach (string color in new[] { "blue", "green", "violet" }) Atlas.With("portal_" + color, "portal_" + color + "_disabled");
                return new object[]
                {
                    "prefab_deadTree", Once(ref deadTree, MakeDeadTree), "prefab_gardenTree", Once(ref gardenTree, MakeGardenTree),
                    "prefab_stoneHeadge", Once(ref stoneheadge, () => Building<Stoneheadge>("Stoneheadge", "stoneheadge_broken").gameObject),
                    "prefab_waterColumn", Once(ref waterColumn, () => Building<WaterColumn>("WaterColumn", "water_column_destroyed").gameObject),
                    "prefab_magicTree", Once(ref magicTree, () => Building<MagicTree>("MagicTree", "magic_tree_bed").gameObject),
                    "prefab_bees", Once(ref bees, () => Flock<Bees>("Bees", "bees_1", "Swarm", "Idle", "FlyAway")),
                    "prefab_beehives", Once(ref beehives, () => Flock<Beehives>("Beehives", "beehive_1_destroy", "Bird", "Idle", "GetBird")),
                    "prefab_fishnet", Once(ref fishNet, MakeFishNet),
                    "prefab_tower", Once(ref tower, () => Building<Tower>("Tower", "signal_tower_broken").gameObject),
                    "prefab_wharf", Once(ref wharf, () => Building<Wharf>("Wharf", "wharf_broken").gameObject),
                    "prefab_statue", Once(ref statue, () => Building<Statue>("Statue", "statue_broken").gameObject),
                    "prefab_portal", Once(ref portal, MakePortal), "prefab_altar", Once(ref altar, MakeAltar),
                    "prefab_cableway", Once(ref cableway, MakeCableway), "prefab_kraken", Once(ref kraken, MakeKraken),
                    "prefab_troll", Once(ref troll, () => Monster<Troll>("Troll", "troll", "_animator")),
                    "prefab_sleepyhead", Once(ref sleepyhead, () => Monster<Sleepyhead>("Sleepyhead", "sleepyhead", "animator")),
                    "prefab_fern", Once(ref fern, () => Monster<Sleepyhead>("Fern", "obst_fern01", "animator")),
                    "prefab_chest_artifact", ResourceChest, "prefab_chest_wood", ResourceChest, "prefab_chest_stone", ResourceChest,
                    "prefab_chest_gem", ResourceChest, "prefab_chest_food", ResourceChest
                };
            }
        }

        /// <summary>The waterlily's planting clips plant1 to plant3 (AnimationsLibsManager), one frame each.</summary>
        public static tk2dSpriteAnimation WaterlilyAnimation
        {
            get
            {
                return Once(ref waterlilyAnimation, () =>
                {
                    var library = new GameObject("WaterlilyAnimation").AddComponent<tk2dSpriteAnimation>();
                    var clips = new tk2dSpriteAnimationClip[3];
                    for (int i = 0; i < clips.Length; i++)
                    {
                        var frame = new tk2dSpriteAnimationFrame { spriteCollection = Atlas.Main, spriteId = Atlas.Main.AddSprite("water_leaf_plant_" + (i + 1)) };
                        clips[i] = new tk2dSpriteAnimationClip { name = "plant" + (i + 1), frames = new[] { frame }, fps = 10f, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
                    }
                    library.clips = clips;
                    return library;
                });
            }
        }

        private static GameObject ResourceChest { get { return Once(ref resourceChest, MakeResourceChest); } }

        private static RuntimeAnimatorController States(string name, params string[] states)
        {
            var controller = new RuntimeAnimatorController { name = name };
            foreach (string state in states) controller.clips.Add(Kit.Clip(state, 0.5f));
            return controller;
        }

        // Burnt until restored: then its flowers show, its leaves fall and the glow of its kind (additionalInfo_2) shines.
        private static GameObject MakeDeadTree()
        {
            DeadTree tree = MapObject<DeadTree>("DeadTree", "garden_tress_burnen_1", -50f);
            var glows = new List<GameObject>();
            for (int i = 1; i <= 3; i++) glows.Add(Kit.Sprite(tree.gameObject, "Glow" + i, "garden_tress_glow_" + i, false).gameObject);
            Kit.Set(tree, "sprite_flowers", Kit.Sprite(tree.gameObject, "Flowers", "garden_tress_flowers"),
                "leafParticles", Kit.Obj("Leaves", tree.gameObject).AddComponent<ParticleSystem>(), "_particles", glows);
            return tree.gameObject;
        }

        private static GameObject MakeGardenTree()
        {
            GardenTree tree = MapObject<GardenTree>("GardenTree", "garden_bed", -40f);
            tree.spawnPoint = new Vector3(60f, -30f, -1f);
            return tree.gameObject;
        }

        // Bees and beehives: an Animator beside the sprite, whose controller is the colour of additionalInfo_2 (1 to 3).
        private static GameObject Flock<T>(string name, string sprite, string animated, params string[] states) where T : BaseMapObject
        {
            T obj = MapObject<T>(name, sprite, -40f);
            var animator = Kit.Sprite(obj.gameObject, animated, animated.ToLower()).gameObject.AddComponent<Animator>();
            Kit.Set(obj, "_animator", animator, "_blueAnimator", States(name + "Blue", states), "_greenAnimator", States(name + "Green", states),
                "_redAnimator", States(name + "Red", states));
            return obj.gameObject;
        }

        private static GameObject MakeFishNet()
        {
            FishNet net = MapObject<FishNet>("FishNet", "fish_net_broken", -50f);
            Kit.Set(net, "_snowBroken", Kit.Sprite(net.gameObject, "SnowBroken", "fish_net_broken_snow", false).gameObject,
                "_snowNormal", Kit.Sprite(net.gameObject, "SnowNormal", "fish_net_snow", false).gameObject);
            return net.gameObject;
        }

        // The particles of each colour (additionalInfo_2) shine while it is active.
        private static GameObject MakePortal()
        {
            Portal p = Building<Portal>("Portal", "portal_blue_disabled");
            var particles = new List<GameObject>();
            foreach (string color in new[] { "blue", "green", "violet" })
                particles.Add(Kit.Sprite(p.gameObject, "Particles_" + color, "portal_particles_" + color, false).gameObject);
            Kit.Set(p, "_particles", particles);
            return p.gameObject;
        }

        // Broken until restored: then its front parts stand; its resources appear at its spawn point, beside it.
        private static GameObject MakeAltar()
        {
            Altar a = MapObject<Altar>("Altar", "Altar_lvl1", -50f);
            a.spawnPoint = new Vector3(70f, -40f, -1f);
            Kit.Set(a, "_snowBroken", Kit.Sprite(a.gameObject, "SnowBroken", "Altar_lvl1_snow", false).gameObject,
                "_snowNormal", Kit.Sprite(a.gameObject, "SnowNormal", "Altar_lvl2_snow", false).gameObject,
                "_normalParts", Kit.Sprite(a.gameObject, "Front", "Altar_lvl2_front", false).gameObject);
            return a.gameObject;
        }

        // A station: the first of a pair (additionalInfo_2 0) holds the cabin, which runs between its left point and the
        // other station's right point; the second (1) loses its cabin and its collider.
        private static GameObject MakeCableway()
        {
            Cableway station = MapObject<Cableway>("Cableway", "station_destroy_1", -50f);
            GameObject go = station.gameObject;
            Object.DestroyImmediate(go.GetComponent<BoxCollider>());
            go.AddComponent<MeshCollider>();
            GameObject cabin = Kit.Sprite(go, "Cabin", "cable_railway_broken").gameObject;
            Kit.Set(station, "Cabin", cabin, "_cabineParticle", Kit.Sprite(go, "CabinSparks", "cable_railway_sparks").gameObject,
                "_particleToLeftPosition", Kit.Obj("SparksLeft", go, true, -20f, 40f).transform,
                "_particleToRightPosition", Kit.Obj("SparksRight", go, true, 20f, 40f).transform,
                "CabinLeftStation", Kit.Obj("CabinLeft", go, true, 10f, 60f).transform,
                "CabinRightStation", Kit.Obj("CabinRight", go, true, -10f, 60f).transform,
                "sparkleParticles", Kit.Obj("Sparkles", go).AddComponent<ParticleSystem>());
            return go;
        }

        // The kraken sits on a waterlily leaf: when it dies its model goes and the leaf shows, a way over the water.
        private static GameObject MakeKraken()
        {
            Kraken k = MapObject<Kraken>("Kraken", "kraken_water", -30f);
            tk2dSprite leaf = Kit.Sprite(k.gameObject, "Waterlily", "water_leaf_1");
            leaf.GetComponent<MeshRenderer>().enabled = false;
            var animator = Kit.Sprite(k.gameObject, "Model", "kraken").gameObject.AddComponent<Animator>();
            animator.runtimeAnimatorController = States("KrakenController", "Idle", "Death");
            Kit.Set(k, "render", leaf.GetComponent<MeshRenderer>(), "_animator", animator);
            return k.gameObject;
        }

        // A monster that the wizard's cast removes: its model plays Death.
        private static GameObject Monster<T>(string name, string sprite, string animatorField) where T : BaseMapObject
        {
            T monster = MapObject<T>(name, sprite, -40f);
            var animator = Kit.Obj("Model", monster.gameObject).AddComponent<Animator>();
            animator.runtimeAnimatorController = States(name + "Controller", "Idle", "Death");
            Kit.Set(monster, animatorField, animator);
            return monster.gameObject;
        }

        private static GameObject MakeResourceChest()
        {
            ChestProduction chest = MapObject<ChestProduction>("ResourceChest", "Excavation", -40f);
            chest.spawnPoint = new Vector3(50f, -30f, -1f);
            Kit.Set(chest, "_snow", Kit.Sprite(chest.gameObject, "Snow", "snow_excavation"));
            return chest.gameObject;
        }
    }
}
