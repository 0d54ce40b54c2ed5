/*
 * Checks what level 1 loads from its file and how a worker carries out orders there, then reloads
 * level 5's file with extra tasks. LevelOne makes a profile, clicks through the comics and starts
 * the level with the clock running, so every test begins at time zero. Assertions read the screen
 * text and count repeated lines with Count. The last test also reads the TaskManager and
 * ObjectsManager singletons directly.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using TimeManagerEngine;
using UnityEngine;
using Xunit;
using static Game.Tests.Run;

namespace Game.Tests
{
    public class LevelWorldTests
    {
        // Level 1 (Levels/level_01.txt): the house at point 1; food at points 3 and 4; the stone at point 5, the
        // only way to the wood at point 6; a building place for a house at point 7. Start: 2 wood. Tasks: gather
        // 5 food, clear 1 stone. Star times 60, 90, 120 s.
        private static Run LevelOne()
        {
            var run = new Run();
            run.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk");
            // Here the comics are clicked through rather than marked as seen, so Play leads
            // straight into the level.
            run.Do(Run.ThroughComics);
            run.Do("click ButtonPlay", "wait 9", "click StartPanel/ButtonOk", "wait 2", "click StartMessage/ButtonOk");
            return run;
        }

        [Fact]
        public void TheLevelFilesObjectsTasksStarTimesAndStartResourcesAreInPlace()
        {
            using (var run = LevelOne())
            {
                string screen = run.Screen;
                Assert.Contains("ObjectsManager/House01(Clone): [house01]", screen);
                Assert.Contains("ObjectsManager/House01(Clone)/WorkerIcon1: [ico_worker_home]", screen);
                Assert.Equal(2, Count(screen, "ObjectsManager/Obstacle(Clone): [res_food]"));
                Assert.Equal(1, Count(screen, "ObjectsManager/Obstacle(Clone): [obst_stone01]"));
                Assert.Equal(1, Count(screen, "ObjectsManager/Obstacle(Clone): [res_wood]"));
                Assert.Contains("ObjectsManager/BuildingPlace(Clone)/Icon: [symbol_builder_1]", screen);
                Assert.Contains("GUI/ResourcesPanel/Food: \"0\"", screen);
                Assert.Contains("GUI/ResourcesPanel/Wood: \"2\"", screen);
                Assert.Contains("Task1/Text: \"Gather food (5)\"", screen);
                Assert.Contains("Task2/Text: \"Clear the stones (1)\"", screen);

                // 30 s of the 120 s limit gives 0.75. The range up to 0.79 allows for timing.
                run.Do("wait 30");
                Assert.Matches(@"TimerPanel/Progress: 0\.7[5-9]", run.Screen);
            }
        }

        [Fact]
        public void AWorkerFetchesAClickedResourceAndPanelsSayWhyNotAndAQueuedOrderIsTakenBack()
        {
            using (var run = LevelOne())
            {
                // Obstacle #3 is the stone. Removing it needs 1 food and the player has none, so
                // the panel shows the missing amount.
                run.Do("click Obstacle(Clone)#3");
                Assert.Contains("NoResourcesPanel1/Value1: \"1\"", run.Screen);
                // Obstacle #4 is the wood, which is shut in behind the stone, so no way reaches
                // it.
                run.Do("click Obstacle(Clone)#4");
                Assert.Contains("NoWayPanel/Title", run.Screen);

                // The worker's home icon leaves the house as the worker walks out, and a checkmark
                // with a circle marks the order.
                run.Do("click Obstacle(Clone)#1", "wait 1");
                string screen = run.Screen;
                Assert.Contains("Worker(Clone)/Model: [worker]", screen);
                Assert.DoesNotContain("WorkerIcon1", screen);
                Assert.Contains("Obstacle(Clone)/Checkmark(Clone)/Circle(Clone): [circle]", screen);
                // At 8 s the worker carries the food and the pile is gone, but the panel still
                // reads 0 until the food is delivered.
                run.Do("wait 7");
                screen = run.Screen;
                Assert.Contains("Worker(Clone)/IcoRes: [res_food]", screen);
                Assert.Equal(1, Count(screen, "ObjectsManager/Obstacle(Clone): [res_food]"));
                Assert.Contains("GUI/ResourcesPanel/Food: \"0\"", screen);
                // At 12 s the worker is back home and food is 3.
                run.Do("wait 4");
                screen = run.Screen;
                Assert.DoesNotContain("Worker(Clone)", screen);
                Assert.Contains("GUI/ResourcesPanel/Food: \"3\"", screen);

                // Obstacle #1 is now the remaining food and #2 is the stone. Ordering the stone
                // takes its 1 food at once, 3 to 2, and shows a -1 effect, so two checkmarks are
                // on screen.
                run.Do("click Obstacle(Clone)#1", "click Obstacle(Clone)#2");
                Assert.Contains("GUI/ResourcesPanel/Food: \"2\"", run.Screen);
                Assert.Contains("EffectFallDownResource(Clone)/Value: \"-1\"", run.Screen);
                Assert.Equal(2, Regex.Matches(run.Screen, @"Checkmark\(Clone\): ").Count);
                // Clicking the queued stone again takes back the order and refunds the food, which
                // leaves one checkmark.
                run.Do("click Obstacle(Clone)#2");
                Assert.Contains("GUI/ResourcesPanel/Food: \"3\"", run.Screen);
                Assert.Single(Regex.Matches(run.Screen, @"Checkmark\(Clone\): "));
            }
        }

        // Level 5's file loaded again in its scene, given seven tasks: the hall list holds the new hall alone, and the
        // first six tasks follow the resources (task 3: gather 15 food; the level starts with 12).
        [Fact]
        public void ALevelLoadedAgainHoldsOnlyItsOwnHallAndFollowsItsTasksPastTheSixth()
        {
            using (var run = Level(5))
            {
                // The file is read again and given four gather-stone tasks of 9 each, on top of
                // its own three, which makes seven.
                var level = JsonConvert.DeserializeObject<LDLevel>(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Levels/level_05.txt")));
                for (int i = 0; i < 4; i++)
                    level.level_tasks.Add(new LDTask { task_type = (int)TaskType.gather_stone, task_amount = 9 });
                // LoadLevel takes the JSON text. Afterwards the hall list must hold only the new
                // hall, not the old one and the new one.
                LevelDataManager.I.LoadLevel(JsonConvert.SerializeObject(level));
                Assert.Single(ObjectsManager.I.hallsList);

                // 1 food added to the starting 12 makes 13, which index 2, the third task, must
                // follow.
                Player.I.AddResources(new ResourcesAmount { food = 1 });
                Assert.Equal(13, TaskManager.I.taskHaveAmount[2]);
            }
        }
    }
}
