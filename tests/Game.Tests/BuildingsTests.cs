/*
 * Drives levels 4 to 6 through the Run harness's text commands and checks both the screen text and
 * the Player and ObjectsManager singletons, to test building, upgrading, production, trading and
 * the special units. Each test opens a level with Level(n) inside a using block, so the run is
 * disposed when the test ends. Commands run in order and each wait advances game time, so every
 * assertion reads the state that the waits before it have reached. The last test builds a
 * BuildingAnimation by hand to check that stopping it cancels a part that is still waiting for its
 * delay.
 */
using System.Collections.Generic;
using Host;
using TimeManagerEngine;
using UnityEngine;
using Xunit;
using static Game.Tests.Run;

namespace Game.Tests
{
    public class BuildingsTests
    {
        // Level 4: House01 (1 worker; houses up to 02), Sawmill01 (no upgrade: speed-up; wood every 20 s), places for
        // a house (#1), a quarry (#2, quarries up to 02) and a mill (#3). Start: 10 food, 35 wood, 12 stone. Tasks: build
        // a house, a quarry, a mill; upgrade a house.
        // Level 5: House02, HumoristHouse01, a destroyed farm (#1) beside Mill01 (food every 20 s), a growing wheat farm
        // (#2, 15 s), the hall (5 food for 1 gem). Start: 12 food, 6 wood. Tasks: restore a farm, 1 gem, 15 food.
        // Level 6: House02, places for a wizard's house (#1), a fire station (#2, up to 02), a humorist's house (#3) and
        // a mine (#4, built by a wizard) and a sawmill (#5). Start: 5 food, 40 wood, 20 stone, 2 gems.

        [Fact]
        public void WorkersBuildWhatThePlacesNameAndANewHouseBringsItsWorker()
        {
            using (var run = Level(4))
            {
                // All three places are clicked before any wait, so the three build orders are
                // queued together. Wood then falls from 35 to 20, which means the three builds
                // cost 15 wood between them.
                run.Do("click BuildingPlace(Clone)#1", "click BuildingPlace(Clone)#2", "click BuildingPlace(Clone)#3");
                Assert.Contains("GUI/ResourcesPanel/Wood: \"20\"", run.Screen);
                // After 14 s the house on place #1 is up and has added its worker to the one the
                // level started with, so the houses list holds two.
                run.Do("wait 14");
                Assert.Equal(2, Player.I.ResourcesHave.worker);
                Assert.Equal(2, ObjectsManager.I.housesList.Count);
                // A further 14 s lets the queued quarry and mill finish. After that no build place
                // and no "Build a" task is left, and the upgrade task has become Task4.
                run.Do("wait 14");
                string screen = run.Screen;
                Assert.Equal(2, Count(screen, "ObjectsManager/House01(Clone): [house01]"));
                Assert.Contains("ObjectsManager/Quarry01(Clone): [quarry01]", screen);
                Assert.Contains("ObjectsManager/Mill01(Clone): [mill01]", screen);
                Assert.DoesNotContain("BuildingPlace", screen);
                Assert.DoesNotContain("Build a", screen);
                Assert.Contains("Tasks/Task4/Text: \"Upgrade a house (1)\"", screen);
            }
        }

        [Fact]
        public void AnUpgradeKeepsTheWorkersAndTheProductAndStopsWhereTheLevelSays()
        {
            using (var run = Level(4))
            {
                // The first worker is kept here so that the test can check by reference that the
                // upgrade moves this same Unit into the new house.
                Unit worker = ObjectsManager.I.housesList[0].workers[0];
                run.Do("click House01(Clone)", "wait 12");
                Assert.Single(ObjectsManager.I.housesList);
                House house = ObjectsManager.I.housesList[0];
                Assert.Equal(ObjectType.Obj_House02, house.ObjectType);
                Assert.Same(worker, house.workers[0]);
                // House02 holds two workers, the kept one plus a new one, which matches the
                // player's worker count of 2.
                Assert.Equal(2, house.workers.Count);
                Assert.Equal(2, Player.I.ResourcesHave.worker);
                Assert.Contains("House02(Clone)/WorkerIcon2: [ico_worker_home]", run.Screen);
                Assert.DoesNotContain("Upgrade a house", run.Screen);

                // Clicking House02 after the upgrade leaves no checkmark on it, because level 4
                // allows houses only up to 02. The quarry built on place #2 then makes stone
                // within 35 s.
                run.Do("click House02(Clone)", "click BuildingPlace(Clone)#2", "wait 35");
                Assert.DoesNotContain("House02(Clone)/Checkmark", run.Screen);
                Assert.Contains("Quarry01(Clone)/Obstacle(Clone): [res_stone]", run.Screen);
                // Quarry01 becomes Quarry02 and keeps its waiting stone. Stone reads 3 of the
                // starting 12 after the builds and upgrades have spent it.
                run.Do("click Quarry01(Clone)", "wait 15");
                string screen = run.Screen;
                Assert.Contains("ObjectsManager/Quarry02(Clone)/Obstacle(Clone): [res_stone]", screen);
                Assert.DoesNotContain("Quarry01", screen);
                Assert.Contains("GUI/ResourcesPanel/Stone: \"3\"", screen);
            }
        }

        [Fact]
        public void AProductionBuildingMakesItsResourceAWorkerFetchesItAndASpeedUpCutsTheWait()
        {
            using (var run = Level(4))
            {
                // The sawmill has no upgrade, so clicking it buys a speed-up. Food drops from 10
                // to 9 at once, and a checkmark marks the sawmill.
                run.Do("click Sawmill01(Clone)", "wait 1");
                Assert.Contains("GUI/ResourcesPanel/Food: \"9\"", run.Screen);
                Assert.Contains("Sawmill01(Clone)/Checkmark(Clone)", run.Screen);
                // With the speed-up, wood is ready within 11 s of the click, short of the normal
                // 20.
                run.Do("wait 10");
                Assert.Contains("Sawmill01(Clone)/Obstacle(Clone): [res_wood]", run.Screen);

                // A worker fetches the wood within 12 s, which raises wood from 35 to 37, and the
                // obstacle goes.
                run.Do("click Sawmill01(Clone)/Obstacle(Clone)", "wait 12");
                Assert.Contains("GUI/ResourcesPanel/Wood: \"37\"", run.Screen);
                Assert.DoesNotContain("Sawmill01(Clone)/Obstacle", run.Screen);
                // The next wood is still absent 11 s later but present 5 s after that, which pins
                // the end of the next cycle between those two checks.
                run.Do("wait 11");
                Assert.DoesNotContain("Sawmill01(Clone)/Obstacle", run.Screen);
                run.Do("wait 5");
                Assert.Contains("Sawmill01(Clone)/Obstacle(Clone): [res_wood]", run.Screen);
            }
        }

        [Fact]
        public void AHumoristRestoresTheFarmSpeedingTheMillBesideAndAGrownFarmIsReapedAndGrowsAgain()
        {
            using (var run = Level(5))
            {
                // The click on the destroyed farm sends the humorist out, and its walk sound shows
                // up in the command output. Wood falls from 6 to 3 to pay for the restoration.
                Assert.Contains("play sound_humorist_start_walk", run.Do("click Farm(Clone)#1", "wait 1"));
                Assert.Contains("Humorist(Clone)/Model: [humorist]", run.Screen);
                Assert.Contains("GUI/ResourcesPanel/Wood: \"3\"", run.Screen);
                // the mill makes food every 20 s, twice as fast while the humorist works beside it (8 s)
                run.Do("wait 12");
                // At 13 s in, the restored farm shows as farm_norn, the restore task is gone, and
                // the mill beside it already holds food.
                string screen = run.Screen;
                Assert.Contains("ObjectsManager/Farm(Clone): [farm_norn]", screen);
                Assert.DoesNotContain("farm_destroyed", screen);
                Assert.DoesNotContain("Restore the farms", screen);
                Assert.Contains("Mill01(Clone)/Obstacle(Clone): [res_food]", screen);

                // By 16 s the growing farm #2 has ripened to wheat.
                run.Do("wait 3");
                Assert.Contains("ObjectsManager/Farm(Clone): [farm_wheat]", run.Screen);
                // Reaping takes up to 20 s. Food reaches 15, which meets the food task, and the
                // farm goes back to farm_norn to grow again.
                run.Do("click Farm(Clone)#2", "wait 20");
                screen = run.Screen;
                Assert.Contains("GUI/ResourcesPanel/Food: \"15\"", screen);
                Assert.Contains("ObjectsManager/Farm(Clone): [farm_norn]", screen);
                Assert.DoesNotContain("farm_wheat", screen);
            }
        }

        [Fact]
        public void TheHallShowsItsTradeAndAWorkerMakesIt()
        {
            using (var run = Level(5))
            {
                // Hovering over the hall shows its trade panel, 5 food for 1 gem, without starting
                // a trade.
                run.Do("hover Hall(Clone)", "wait 1");
                string screen = run.Screen;
                Assert.Contains("Hall(Clone)/TradePanel/Title: \"Market\"", screen);
                Assert.Contains("Hall(Clone)/TradePanel/IconFrom: [resurses_food_1]", screen);
                Assert.Contains("Hall(Clone)/TradePanel/From: \"5\"", screen);
                Assert.Contains("Hall(Clone)/TradePanel/IconTo: [resurses_cristall_1]", screen);
                Assert.Contains("Hall(Clone)/TradePanel/To: \"1\"", screen);

                // Food drops from 12 to 7 as soon as the trade is ordered. It is still 7 after 14
                // s more, by which time the gem has arrived and the gem task is gone.
                run.Do("unhover Hall(Clone)", "click Hall(Clone)", "wait 1");
                Assert.DoesNotContain("TradePanel", run.Screen);
                Assert.Contains("GUI/ResourcesPanel/Food: \"7\"", run.Screen);
                run.Do("wait 14");
                Assert.Contains("GUI/ResourcesPanel/Food: \"7\"", run.Screen);
                Assert.Contains("GUI/ResourcesPanel/Gem: \"1\"", run.Screen);
                Assert.DoesNotContain("Gather gems", run.Screen);

                // a second trade, with just the food it takes
                run.Do("click Hall(Clone)", "wait 15");
                // 7 food minus the trade's 5 leaves 2, and gems reach 2.
                Assert.Contains("GUI/ResourcesPanel/Food: \"2\"", run.Screen);
                Assert.Contains("GUI/ResourcesPanel/Gem: \"2\"", run.Screen);
            }
        }

        [Fact]
        public void TheNewSpecialHousesBringTheirUnitsAndTheWizardAndTheFiremanDoTheWorkTheirCostNames()
        {
            using (var run = Level(6))
            {
                // Within 21 s the three places have become the wizard's house, the fire station
                // and the humorist's house, and each has added one unit of its kind.
                run.Do("click BuildingPlace(Clone)#1", "click BuildingPlace(Clone)#2", "click BuildingPlace(Clone)#3", "wait 21");
                Assert.Equal(1, Player.I.ResourcesHave.wizard);
                Assert.Equal(1, Player.I.ResourcesHave.fireman);
                Assert.Equal(1, Player.I.ResourcesHave.humorist);
                Assert.Contains("WizardHouse01(Clone)/WizardIcon1: [ico_wizard_home]", run.Screen);

                // With the first three places gone, BuildingPlace(Clone)#1 now names the mine's
                // place, which sends the wizard out (the druid sound). The fire station click
                // sends a fireman to upgrade it.
                string output = run.Do("click BuildingPlace(Clone)#1", "click FiremanHouse01(Clone)", "wait 4");
                Assert.Contains("play sound_druid_start_walk", output);
                Assert.Contains("play sound_fireman_start_walk", output);
                // the wizard casts (his 1 s clip spread over the mine's 5 s build); the fireman upgrades his own station
                var cast = GameHost.Find("Wizard(Clone)/Model").GetComponent<Animator>();
                Assert.True(cast.GetCurrentAnimatorStateInfo(0).IsName("druidCast"));
                Assert.Equal(1f / 5f, cast.speed, 3);
                // 8 s more finish the mine and the station upgrade, and the upgraded station adds
                // a second fireman.
                run.Do("wait 8");
                string screen = run.Screen;
                Assert.Contains("ObjectsManager/Mine01(Clone): [mine01]", screen);
                Assert.Contains("FiremanHouse02(Clone)/FiremanIcon2: [ico_fireman_home]", screen);
                Assert.Equal(2, Player.I.ResourcesHave.fireman);
            }
        }

        // A building's work animation stopped before its first part's delay has run: the part does not start after.
        [Fact]
        public void AnAnimationStoppedBeforeItsPartsDelayStaysStopped()
        {
            using (var run = Level(4))
            {
                // The wheel is the object that the part enables. The test passes only if the wheel
                // is still inactive after the delay.
                GameObject wheel = Kit.Obj("Wheel", null, false);
                var anim = Kit.Obj("Mill").AddComponent<BuildingAnimation>();
                anim.cycleParts.Add(new BuildingAnimationCyclePart { delay = 1f, anims = new List<tk2dSpriteAnimator>(),
                    legacyAnims = new List<Animation>(), legacyAnims_clips = new List<AnimationClip>(), objectsToEnable = new List<Object> { wheel } });
                // Play and StopImmediately are called back to back, before the part's 1 s delay
                // has run. The 2 s wait gives that delay time to fire if the stop had not
                // cancelled it.
                anim.Play();
                anim.StopImmediately();
                run.Do("wait 2");
                Assert.False(wheel.activeSelf);
            }
        }
    }
}
