/*
 * Plays single levels of a fresh profile through Run.Level and drives them with player commands.
 * Each test then checks the text screen dump, where a line reads as object path followed by its
 * look in brackets, and what the commands printed, such as "play" sound lines. It also checks task
 * counts and Player achievement counters. Each Run is disposed at the end of its using block,
 * which puts the console back and asserts the engine logged no errors. A "#n" suffix in a click
 * picks the nth object with that path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using TimeManagerEngine;
using UnityEngine;
using Xunit;
using static Game.Tests.Run;

namespace Game.Tests
{
    // Levels 8, 11 and 14 to 17 (Levels/level_NN.txt), played from the map as a player who has reached them.
    public class SpecialObjectsTests
    {
        /// <summary>
        /// Joins the level's per-task counts in task order, so one string compares every task at
        /// once; on level 14, "1,0,1,1,0,0" says tasks 2, 5 and 6 are still at zero.
        /// </summary>
        private static string Tasks()
        {
            return string.Join(",", TaskManager.I.taskHaveAmount);
        }

        /// <summary>
        /// Counts occurrences of part anywhere in text, escaped so the parentheses of "(Clone)"
        /// match literally. C# looks in the enclosing class before members imported by using
        /// static, so calls here reach this method and not Run.Count, which matches whole lines
        /// only.
        /// </summary>
        private static int Count(string text, string part)
        {
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }

        // Level 11: the house at point 1; the fallen tree (Obstacle#1) bars the food (#2); the swamp (#3), the pit (#4) and
        // the broken bridge (#5) one after the other bar the gem (#6).
        [Fact]
        public void ClearedObstaclesOpenTheWayWithTheEffectOfTheirKindAndABridgeIsBuiltTheSameWay()
        {
            using (var run = Level(11))
            {
                // The food sits behind the fallen tree, so asking for it first must open
                // NoWayPanel instead of sending a worker.
                run.Do("click Obstacle(Clone)#2");
                Assert.Contains("NoWayPanel/Title", run.Screen);

                // Both orders are given before any waiting, so their work shares the same 7.3
                // seconds. Afterwards the tree's look is gone, the swamp shows its bridge look,
                // and both the explosion and the end-of-building effects are on screen.
                string said = run.Do("click Obstacle(Clone)#1", "click Obstacle(Clone)#3", "wait 7.3");
                string screen = run.Screen;
                Assert.DoesNotContain("[obst_wood01]", screen);
                Assert.Contains("EffectBuildingEnd(Clone): [effect_building_end]", screen);
                Assert.Contains("ObjectsManager/Obstacle(Clone): [obst_swamp01_bridge]", screen);
                Assert.Contains("EffectExplosion(Clone): [effect_explosion]", screen);
                Assert.Contains("play sound_explosion", said);

                // Numbers count the obstacles still present, so they shift as obstacles go. With
                // the tree gone, #1 is the food and #3 the pit; once the food is taken, #3 is the
                // broken bridge and #4 the gem.
                run.Do("click Obstacle(Clone)#1", "click Obstacle(Clone)#3", "wait 10");
                Assert.Contains("ObjectsManager/Obstacle(Clone): [obst_pit01_engulf]", run.Screen);
                run.Do("click Obstacle(Clone)#3", "wait 12");
                Assert.Contains("ObjectsManager/Obstacle(Clone): [obst_bridge01_left]", run.Screen);
                // The first four tasks are ticked, and the last two are still at zero.
                Assert.Equal("1,1,1,1,0,0", Tasks());
                run.Do("click Obstacle(Clone)#4");
                // With the whole chain cleared, clicking the gem queues it with a checkmark, and
                // no NoWayPanel opens.
                Assert.Contains("Obstacle(Clone)/Checkmark(Clone)", run.Screen);
                Assert.DoesNotContain("NoWayPanel", run.Screen);
            }
        }

        // Level 11: the swamp (Obstacle#3) takes 2 of the 8 wood to drain.
        [Fact]
        public void ADrainedSwampClickedAgainChargesNothing()
        {
            using (var run = Level(11))
            {
                // The second click lands on the swamp that is already drained. Wood goes from 8 to
                // 6, one charge of 2, so the repeat costs nothing.
                run.Do("click Obstacle(Clone)#3", "wait 8", "click Obstacle(Clone)#3", "wait 8");
                Assert.Contains("ObjectsManager/Obstacle(Clone): [obst_swamp01_bridge]", run.Screen);
                Assert.Contains("GUI/ResourcesPanel/Wood: \"6\"", run.Screen);
            }
        }

        // Level 14: around the house, the beehive with its bees, the dead tree, the stoneheadge, the magic tree, the fish
        // net and the wharf, each with its task.
        [Fact]
        public void RestoredObjectsShowTheirRestoredLookAndCountForTheirTasks()
        {
            using (var run = Level(14))
            {
                // Three restorations are ordered at once and share the 11 seconds. The restored
                // beehive drops its Bees child from the screen, and the dead tree gains a Flowers
                // child.
                run.Do("click Beehives(Clone)", "click DeadTree(Clone)", "click Stoneheadge(Clone)", "wait 11");
                string screen = run.Screen;
                Assert.Contains("ObjectsManager/Beehives(Clone): [beehive_2]", screen);
                Assert.DoesNotContain("Bees(Clone)", screen);
                Assert.Contains("ObjectsManager/DeadTree(Clone): [garden_tress_2]", screen);
                Assert.Contains("DeadTree(Clone)/Flowers: [garden_tress_flowers]", screen);
                Assert.Contains("ObjectsManager/Stoneheadge(Clone): [stoneheadge]", screen);
                // Exactly one Architect is counted for the stoneheadge.
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Architect]);
                Assert.Equal("1,0,1,1,0,0", Tasks());

                // The second group fills tasks 2, 5 and 6, so every task reads 1.
                run.Do("click MagicTree(Clone)", "click FishNet(Clone)", "click Wharf(Clone)", "wait 12");
                screen = run.Screen;
                Assert.Contains("[magic_tree_1]", screen);
                Assert.Contains("[fish_net]", screen);
                Assert.Contains("[wharf]", screen);
                Assert.Equal("1,1,1,1,1,1", Tasks());
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Patrol]);
            }
        }

        // Level 15: the broken well, the garden bed that drops food, the signal tower, the altar, the statue; a house of
        // workers and a fireman's house.
        [Fact]
        public void AGardenTreeIsPlantedThenWateredFromAReachableWellAndDropsItsResource()
        {
            using (var run = Level(15))
            {
                // The first click only plants a sprout. Clicking the sprout again while the well
                // is still broken opens NoWellPanel instead of watering it.
                run.Do("click GardenTree(Clone)", "wait 9");
                Assert.Contains("ObjectsManager/GardenTree(Clone): [garden_sprout]", run.Screen);
                run.Do("click GardenTree(Clone)");
                Assert.Contains("NoWellPanel/Title", run.Screen);

                // Once the water column is restored, the same click is accepted, and within a
                // second a fireman's model is on screen.
                run.Do("click WaterColumn(Clone)", "wait 6");
                Assert.Contains("ObjectsManager/WaterColumn(Clone): [water_column_1]", run.Screen);
                run.Do("click GardenTree(Clone)", "wait 1");
                Assert.Contains("Fireman(Clone)/Model", run.Screen);
                run.Do("wait 11");
                Assert.Contains("ObjectsManager/GardenTree(Clone): [garden_tree]", run.Screen);
                Assert.Contains("GardenTree(Clone)/Obstacle(Clone): [res_food]", run.Screen);
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Gardener]);

                // Picking up the dropped food removes it from under the tree, and the panel then
                // reads 6 food.
                run.Do("click GardenTree(Clone)/Obstacle(Clone)", "wait 15");
                Assert.DoesNotContain("GardenTree(Clone)/Obstacle(Clone)", run.Screen);
                Assert.Contains("GUI/ResourcesPanel/Food: \"6\"", run.Screen);
            }
        }

        /// <summary>
        /// Level 15, the altar, tower and statue are restored together. The tower needs a fireman,
        /// whose model shows after one second. The altar's first drop is food; after it is
        /// collected, food reads 7 and the next drop on the altar is wood.
        /// </summary>
        [Fact]
        public void TheRestoredAltarProducesItsResourcesFromTimeToTimeAndAFiremanLightsTheSignalTower()
        {
            using (var run = Level(15))
            {
                run.Do("click Altar(Clone)", "click Tower(Clone)", "click Statue(Clone)", "wait 1");
                Assert.Contains("Fireman(Clone)/Model", run.Screen);
                string said = run.Do("wait 15");
                string screen = run.Screen;
                Assert.Contains("ObjectsManager/Altar(Clone)/Front: [Altar_lvl2_front]", screen);
                Assert.Contains("ObjectsManager/Tower(Clone): [signal_tower]", screen);
                Assert.Contains("ObjectsManager/Statue(Clone): [statue]", screen);
                Assert.Contains("play sound_altar", said);
                Assert.Contains("Altar(Clone)/Obstacle(Clone): [res_food]", screen);

                run.Do("click Altar(Clone)/Obstacle(Clone)", "wait 12");
                Assert.Contains("GUI/ResourcesPanel/Food: \"7\"", run.Screen);
                Assert.Contains("Altar(Clone)/Obstacle(Clone): [res_wood]", run.Screen);
            }
        }

        // Level 16: two inactive blue portals on the way to the food; the cableway's stations on the way to the wood.
        [Fact]
        public void PortalsOnceActiveCarryAUnitToTheirPairAndTheRestoredCablewayCarriesItsCabinsRiders()
        {
            using (var run = Level(16))
            {
                // Activating one portal turns both into their blue look with particles, and Count
                // finds two of each.
                run.Do("click Portal(Clone)#1", "wait 6");
                Assert.Equal(2, Count(run.Screen, "ObjectsManager/Portal(Clone): [portal_blue]"));
                Assert.Equal(2, Count(run.Screen, "Portal(Clone)/Particles_blue"));
                // A trip through the portals prints "play sound_portal" twice in the output of
                // those commands.
                string said = run.Do("click Obstacle(Clone)#1", "wait 12");
                Assert.Equal(2, Count(said, "play sound_portal"));

                // Restoring the cableway leaves 5 food, and both of its stations show their
                // restored look.
                run.Do("click Cableway(Clone)#1", "wait 8");
                Assert.Contains("GUI/ResourcesPanel/Food: \"5\"", run.Screen);
                Assert.Contains("ObjectsManager/Cableway(Clone): [station_1]", run.Screen);
                Assert.Contains("ObjectsManager/Cableway(Clone): [station_2]", run.Screen);
                // With no "#", the first Obstacle is ordered. The loop samples every 0.25 s for 80
                // steps, 20 seconds in all. rode becomes true if any sample finds a worker whose
                // model is hidden, which is how a rider in a cabin shows here.
                run.Do("click Obstacle(Clone)");
                bool rode = false;
                for (int i = 0; i < 80; i++)
                {
                    run.Do("wait 0.25");
                    rode |= Enumerable.Any(Object.FindObjectsOfType<Worker>(), w => !w.model.activeSelf);
                }
                Assert.True(rode);
                Assert.Contains("GUI/ResourcesPanel/Wood: \"5\"", run.Screen);
            }
        }

        // Level 17: a house of workers and a wizard's house; the troll, the sleepyhead, the fern behind it, the kraken and
        // the waterlily behind it.
        [Fact]
        public void TheWizardCastsTheTrollAndTheSleepyheadAwayAndWorkersDriveTheKrakenOff()
        {
            using (var run = Level(17))
            {
                // A batch of three orders. At 6.5 s the troll's Animator must be in its Death
                // state on layer 0. Five seconds later the troll is gone and the kraken's model is
                // gone, but its Waterlily child stays.
                string said = run.Do("click Troll(Clone)", "click Sleepyhead(Clone)", "click Kraken(Clone)", "wait 6.5");
                Assert.Contains("play sound_druid_cast", said);
                Assert.True(GameHost.Find("Troll(Clone)/Model").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Death"));
                run.Do("wait 5");
                string screen = run.Screen;
                Assert.DoesNotContain("Troll(Clone)", screen);
                Assert.DoesNotContain("Kraken(Clone)/Model", screen);
                Assert.Contains("Kraken(Clone)/Waterlily: [water_leaf_1]", screen);
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Fearless]);

                // The first remaining Obstacle is ordered. Afterwards the sleepyhead is gone and
                // Hunter is counted. The planted waterlily may take any of the three looks, so the
                // regex accepts 1 to 3.
                run.Do("click Obstacle(Clone)", "wait 12");
                Assert.DoesNotContain("Sleepyhead(Clone)", run.Screen);
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Hunter]);
                Assert.Matches(@"ObjectsManager/Obstacle\(Clone\): \[water_leaf_plant_[123]\]", run.Screen);
            }
        }

        // Level 11: the food chest at point 9, beside the house.
        [Fact]
        public void AResourceChestIsDugUpThenOpenedAndPaysItsReward()
        {
            using (var run = Level(11))
            {
                // Digging takes the first click and 13 s, leaving a closed chest. A second click
                // opens it, ticks task 5 only and drops food; collecting the food brings the panel
                // to 7.
                run.Do("click ResourceChest(Clone)", "wait 13");
                Assert.Contains("ObjectsManager/ResourceChest(Clone): [ClosedChest]", run.Screen);
                run.Do("click ResourceChest(Clone)", "wait 7");
                string screen = run.Screen;
                Assert.Contains("ObjectsManager/ResourceChest(Clone): [OpenedChest]", screen);
                Assert.Equal("0,0,0,0,1,0", Tasks());
                Assert.Contains("ResourceChest(Clone)/Obstacle(Clone): [res_food]", screen);

                run.Do("click ResourceChest(Clone)/Obstacle(Clone)", "wait 8");
                Assert.Contains("GUI/ResourcesPanel/Food: \"7\"", run.Screen);
            }
        }

        // Level 8: the artifact chest (its hover: a buried chest), whose loot is a map piece; one worker.
        [Fact]
        public void TheFirstChestOpenedAndTheFirstMapPieceEarnTheirCountedAchievements()
        {
            using (var run = Level(8))
            {
                // Hovering for one second opens InfoPanel1 with the chest's title. The hover is
                // ended before the clicks.
                run.Do("hover ResourceChest(Clone)", "wait 1");
                Assert.Contains("InfoPanel1/Title: \"Buried chest\"", run.Screen);
                // Digging gets 16 s and opening gets 11. The loot is a map piece, and the
                // achievement panel shows the treasure hunter icon. Both TreasureHunter and
                // Cartographer counters end at 1.
                run.Do("unhover ResourceChest(Clone)", "click ResourceChest(Clone)", "wait 16", "click ResourceChest(Clone)", "wait 11");
                Assert.Contains("ResourceChest(Clone)/Obstacle(Clone): [res_map]", run.Screen);
                Assert.Contains("GUI/AchievementPanel/Icon: [treasure_hunter]", run.Screen);
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.TreasureHunter]);
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Cartographer]);
            }
        }

        /// <summary>
        /// The first run, on level 11, checks decor and snow. The second, on level 14, checks
        /// leaves and the absence of any snow.
        /// </summary>
        [Fact]
        public void TheDecorBackgroundAndAmbientEffectFollowTheLevelAndSnowLevelsShowTheirSnow()
        {
            using (var run = Level(11))
            {
                string screen = run.Screen;
                Assert.Contains("Env_tree01(Clone): [tree01]", screen);
                Assert.Contains("Env_rock01(Clone): [rock01]", screen);
                Assert.Contains("Background: [bg_world_1]", screen);
                Assert.Contains("SnowFall(Clone): [effect_snowfall]", screen);
                Assert.Contains("House03(Clone)/Snow: [house03_snow]", screen);
                Assert.Contains("ResourceChest(Clone)/Snow: [snow_excavation]", screen);

                // decor of a type that has no prefab of its own in the scene's list is placed as the plain decor object
                Kit.Set(EnvironmentManager.I, "_environments", new List<EnvironmentPrefab>());
                // The line above has emptied the prefab list, so this single grass entry, id 9,
                // has no prefab to match. The screen shows it under EnvironmentManager as
                // EnvObject(Clone) with the grass01 look.
                EnvironmentManager.I.LoadData(new List<LDEnvObject> { new LDEnvObject { id = 9, type = (int)EnvironmentType.Env_grass01 } });
                Assert.Contains("EnvironmentManager/EnvObject(Clone): [grass01]", run.Screen);
            }
            // The level 11 run is disposed before this new run starts, in its own fresh data
            // folder.
            using (var run = Level(14))
            {
                string screen = run.Screen;
                Assert.Contains("Env_flowers01(Clone): [flowers01]", screen);
                Assert.Contains("Background: [bg_world_2]", screen);
                Assert.Contains("FallingLeaves(Clone): [effect_leaves]", screen);
                Assert.DoesNotContain("SnowFall", screen);
                Assert.DoesNotContain("/Snow", screen);
            }
        }
    }
}
