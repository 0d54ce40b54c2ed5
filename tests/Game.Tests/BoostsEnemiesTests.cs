/*
 * Plays whole levels through the Run helper and checks boosts, enemies, the ruin with Claire and
 * enemy chests. Each test opens a level with Level, then sends text commands such as wait, click
 * and hover through Do. The text Do returns is searched for sounds and log messages. The Screen
 * text is searched for lines that give an object's path with its sprite in brackets or its text in
 * quotes. Player.I and ObjectsManager.I hold the state that some assertions read directly.
 */
using System.Linq;
using TimeManagerEngine;
using Xunit;
using static Game.Tests.Run;

namespace Game.Tests
{
    public class BoostsEnemiesTests
    {
        // Level 18: all four boosts; a mill, two stones, food behind one of them; one worker.
        [Fact]
        public void ABoostIsUsedWhenReadyWorksItsTimeCoolsDownAndIsReadyAgain()
        {
            using (var run = Level(18))
            {
                run.Do("wait 61");
                Assert.Contains("ObjectsManager/Mill01(Clone)/Obstacle(Clone): [res_food]", run.Screen);
                // The two boosts are clicked before the obstacle, so the worker's trip already
                // runs boosted; the one-second wait lets the results settle before the checks.
                string said = run.Do("click BoostMovementSpeed", "click BoostTakeResources", "click Obstacle(Clone)#1", "wait 1");
                Assert.Contains("play sound_bonus_speed", said);
                string screen = run.Screen;
                Assert.Contains("Boosts/BoostMovementSpeed/Active: [boost_movementspeed_active]", screen);
                // The pattern only needs "0.9" somewhere after the path, so a work time such as
                // 0.95 also passes.
                Assert.Matches(@"BoostTakeResources/WorkTime: 0\.9", screen);
                Assert.DoesNotContain("Mill01(Clone)/Obstacle(Clone)", screen);
                Assert.Contains("GUI/ResourcesPanel/Food: \"3\"", screen);
                // The level has one worker, so the first house's first worker is the one carrying
                // the boost effect.
                Unit worker = ObjectsManager.I.housesList[0].workers[0];
                Assert.True(worker.effect_speedBoost.activeSelf);
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Pupil]);
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Collector]);

                // Sixty more seconds covers both the boost's work time and its cooldown, so the
                // effect is off and the ready sound has played.
                said = run.Do("wait 60");
                Assert.Contains("play sound_bonus_ready", said);
                Assert.False(worker.effect_speedBoost.activeSelf);
                Assert.Contains("BoostMovementSpeed/Foreground: [boost_movementspeed_ready]", run.Screen);
                // Count tallies the screen lines that match, so exactly one stone is left, and it
                // must be gone once the two boosts below have worked for a second.
                Assert.Equal(1, Count(run.Screen, "ObjectsManager/Obstacle(Clone): [obst_stone01]"));
                run.Do("click BoostDestroyBlocker", "click BoostBoostDigging", "wait 1");
                Assert.Equal(0, Count(run.Screen, "ObjectsManager/Obstacle(Clone): [obst_stone01]"));
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Bulldozer]);
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Digger]);
                run.Do("click ResourceChest(Clone)", "wait 8");
                Assert.Contains("ResourceChest(Clone): [ClosedChest]", run.Screen); // dug in half the 10 s
            }
        }

        // Level 12: a gremlin comes 5 s into the level and walks between points 4 and 3 of the road; food at 5, 6 and 7
        // (behind point 4); one worker.
        [Fact]
        public void AGremlinComesStunsTheUnitsItMeetsIsRemovedByAWorkerAndComesBackAfterItsDelay()
        {
            using (var run = Level(12))
            {
                // Waiting 6 s goes one second past the gremlin's arrival, so Do's output already
                // holds its appear sound.
                Assert.Contains("play sound_enemy_appear", run.Do("wait 6"));
                Assert.Contains("Gremlin(Clone): [gremlin]", run.Screen);
                run.Do("click Gremlin(Clone)", "wait 1");
                // The checkmark circle on the gremlin shows that a worker has been sent to remove
                // it.
                Assert.Contains("Gremlin(Clone)/Checkmark(Clone)/Circle(Clone): [circle]", run.Screen);
                run.Do("wait 13");
                Assert.DoesNotContain("Gremlin(Clone)", run.Screen);
                Assert.Contains("GUI/AchievementPanel/Icon: [scorpions]", run.Screen);
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Scorpions]);
                // Three more seconds is enough for the removed gremlin to come back.
                run.Do("wait 3");
                Assert.Contains("Gremlin(Clone): [gremlin]", run.Screen);
                Assert.DoesNotContain("StunStars", run.Screen);
                // Sending the worker toward the third object named Obstacle(Clone) makes it cross
                // the gremlin, which stuns it.
                run.Do("click Obstacle(Clone)#3", "wait 3");
                Assert.Contains("Worker(Clone)/StunStars: [effect_stun]", run.Screen);
                Assert.True(ObjectsManager.I.housesList[0].workers[0].isStunned);
            }
        }

        // Level 20: a map piece, the old aircraft (three stages, an artefact in the last) to clear; one worker.
        [Fact]
        public void TheMapBringsClaireOutTheRuinGoesThroughItsStagesAndHerExplorationEarnsTheTrophyTheFinishShows()
        {
            using (var run = Level(20))
            {
                Assert.Contains("play soung_claire_exit", run.Do("click Obstacle(Clone)#1", "wait 12"));
                Assert.Contains("Claire(Clone)/Model: [claire]", run.Screen);
                // Each click plus a 14 s wait takes the ruin one stage further; the last stage
                // gets 15 s.
                run.Do("click Obstacle(Clone)", "wait 14");
                Assert.Contains("ObjectsManager/Obstacle(Clone): [obst_aircraft_2]", run.Screen);
                run.Do("click Obstacle(Clone)", "wait 14");
                Assert.Contains("ObjectsManager/Obstacle(Clone): [obst_aircraft_3]", run.Screen);
                Assert.Equal(0, Player.I.trophies[(int)TrophyType.Sphere]);
                string said = run.Do("click Obstacle(Clone)", "wait 15");
                Assert.Contains("play sound_claire_explore", said);
                Assert.Contains("Earn Trophy Sphere", said);
                // The earned trophy is already written to players.json in the run's data folder,
                // before the finish panel appears.
                Assert.Contains("\"trophies\":[1,", System.IO.File.ReadAllText(System.IO.Path.Combine(run.DataFolder, "players.json")));
                run.Do("wait 6");
                Assert.Contains("Windows/FinishPanel/Trophy: [Sphere]", run.Screen);
            }
        }

        // Level 19: five enemy chests, one after another; each gives its loot once (2 gems, act_production_chest); a
        // house with three workers. Task: 4 gems (two loots).
        [Fact]
        public void EnemyChestsGoOnceTheirLootIsTakenAndAchievementsAreToastedSavedListedAndShownInTheMenu()
        {
            string folder;
            using (var run = Level(19))
            {
                // Seventeen seconds lets all five chests come out; hovering the first one fills
                // InfoPanel1 with its loot, and no achievement has been earned by then.
                Assert.DoesNotContain("play sound_achievement_earn", run.Do("wait 17", "hover EnemyChest(Clone)/Obstacle(Clone)#1", "wait 1"));
                string screen = run.Screen;
                Assert.Equal(5, Count(screen, "EnemyChest(Clone)/Obstacle(Clone): [res_gem]"));
                Assert.Contains("InfoPanel1/Title: \"Gems\"", screen);
                Assert.Contains("InfoPanel1/Give/Value: \"2\"", screen);
                // The hover is ended before the clicks; two loots of 2 gems meet the 4-gem task,
                // and the level finishes within the 14 s.
                run.Do("unhover EnemyChest(Clone)/Obstacle(Clone)#1", "click EnemyChest(Clone)/Obstacle(Clone)#1", "click EnemyChest(Clone)/Obstacle(Clone)#2", "wait 14");
                screen = run.Screen;
                // Five chests less the two whose loot was taken leaves three.
                Assert.Equal(3, Count(screen, "EnemyChest(Clone): [enemy_chest]"));
                Assert.Contains("GUI/ResourcesPanel/Food: \"0\"", screen);
                Assert.Contains("Windows/FinishPanel/Achievements/Achievement1: [tempered]", screen);
                Assert.DoesNotContain("Achievement2", screen);
                Assert.DoesNotContain("FinishPanel/Trophy", screen);
                // The folder is kept after the run is disposed, so the next Run starts from what
                // the first one saved.
                folder = run.DataFolder;
            }
            // The new run opens on the menu, where the achievements list shows Tempered earned and
            // Cartographer with its disabled sprite.
            using (var run = new Run(folder))
            {
                run.Do("click ButtonAchievements");
                Assert.Contains("Achievements/Cartographer: [cartographer_dis]\n", run.Screen);
                Assert.Contains("Achievements/Tempered: [tempered]\n", run.Screen);
            }
        }
    }
}
