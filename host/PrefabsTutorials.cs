// The tutorials' prefabs, TutorialsManager's descriptions (a level and its tutorial): each a root with the level's
// TutorialImplementation and its steps, shown one at a time. A step holds its tip and its buttons; a button lies
// over what the step is about (a map object at its level's place, or a button of the GUI) with the arrow above it,
// and sends its handler's name to the root, which passes the click on to what lies under it. An Ok button lies
// under the tip, over nothing. Also the upgrade icon that a house or a production building carries.
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        private const float TipY = 250f, OkY = 205f;

        private static TutorialsManager.ImplementationPrefabDescription[] tutorials;

        /// <summary>TutorialsManager's descriptions: each level that has a tutorial, with its prefab.</summary>
        public static TutorialsManager.ImplementationPrefabDescription[] Tutorials
        {
            get
            {
                return Once(ref tutorials, () => new[]
                {
                    Description(2, Tutorial02()), Description(3, Tutorial03()), Description(3, Tutorial03New()),
                    Description(7, Tutorial07()), Description(8, Tutorial08()), Description(9, Tutorial09()),
                    Description(10, Tutorial10()), Description(12, Tutorial12()), Description(13, Tutorial13())
                });
            }
        }

        /// <summary>The icon over a building that tells whether the player has what its upgrade costs (UpgradeableBuilding).</summary>
        private static void UpgradeIcon(BaseBuilding building)
        {
            Atlas.With("building_enough_resources_to_upgrade");
            tk2dSprite icon = Kit.Sprite(building.gameObject, "UpgradeIcon", "building_not_enough_resources_to_upgrade");
            icon.transform.localPosition = new Vector3(40f, 60f, -1f);
            Kit.Add<UpgradeableBuilding>(building.gameObject, "upgradeableIcon", icon);
        }

        private static TutorialsManager.ImplementationPrefabDescription Description(int level, GameObject prefab)
        {
            return new TutorialsManager.ImplementationPrefabDescription { targetLevel = level, targetPrefab = prefab };
        }

        private static GameObject Tutorial(TutorialImplementation root, params GameObject[] steps)
        {
            Kit.Set(root, "steps", steps);
            return root.gameObject;
        }

        private static T Root<T>(string name) where T : TutorialImplementation
        {
            return Kit.Obj(name).AddComponent<T>();
        }

        /// <summary>A step: its tip (a string id, or none) and its buttons, each a name, a handler and the x/y it lies over
        /// (with no handler, only the arrow over that x/y).</summary>
        private static GameObject Step(Component root, string tipId, params (string name, string method, float x, float y)[] buttons)
        {
            GameObject step = Kit.Obj("Step" + (root.transform.childCount + 1), root.gameObject);
            if (tipId != null) Kit.Label(step, "Tip", tipId).transform.localPosition = new Vector3(0f, TipY, 0f);
            foreach (var b in buttons)
            {
                bool ok = b.name == "ButtonOk";
                GameObject button = b.method != null ? Kit.Button(step, b.name, root, b.method, ok ? "common_btn_ok" : null).gameObject : Kit.Obj(b.name, step);
                button.transform.localPosition = new Vector3(b.x, b.y, 0f);
                if (!ok) Kit.Sprite(button, "Arrow", "tutorial_arrow").transform.localPosition = new Vector3(0f, 70f, 0f);
            }
            return step;
        }

        private static (string, string, float, float) Ok(string method)
        {
            return ("ButtonOk", method, 0f, OkY);
        }

        // Level 2: the swamp on the road, the wood behind it, the house to upgrade, the place for a mill, the mill's food
        // (the mill stands 40 left of its place; its food at its spawn point from the place) and the berries.
        private static GameObject Tutorial02()
        {
            var root = Root<TutorialImplementation02>("Tutorial02");
            return Tutorial(root,
                Step(root, "tutorial02_txt_step1", ("ButtonSwamp", "OnRemoveObstacle_Clicked", 100f, -120f)),
                Step(root, "tutorial02_txt_step2", ("ButtonWood", "OnResourceChain_Clicked", 300f, -120f)),
                Step(root, "tutorial02_txt_step3", ("ButtonHouse", "OnWorkerHouse_Clicked", -300f, -110f)),
                Step(root, "tutorial02_txt_step4", Ok("WorkerHouseUpgradeFinished")),
                Step(root, "tutorial02_txt_step5", ("ButtonPlace", "OnBuildingArea_Clicked", -100f, 80f)),
                Step(root, "tutorial02_txt_step6", Ok("WaitForEndProduction")),
                Step(root, "tutorial02_txt_step7", ("ButtonMillFood", "HandleRes2Clicked", -70f, 30f), ("ButtonBerries", "HandleRes2Clicked", 300f, 80f)),
                Step(root, "tutorial02_txt_step8", Ok("OnTutorialButton_Clicked")));
        }

        // Level 3: two food; the second order waits in the queue while the world stands still, then is taken back.
        private static GameObject Tutorial03()
        {
            var root = Root<TutorialImplementation03>("Tutorial03");
            return Tutorial(root,
                Step(root, "tutorial03_txt_step1", ("ButtonFood", "OnActionQueueButton_Clicked", -100f, 80f)),
                Step(root, "tutorial03_txt_step2", ("ButtonFood", "OnActionQueueButton_Clicked", 100f, -120f)),
                Step(root, "tutorial03_txt_step3", ("ButtonFood", "OnActionDequeuButton_Clicked", 100f, -120f)));
        }

        // Level 3 too (TutorialsManager takes the first description of a level: this one waits behind Tutorial03): the
        // steps alone, each moved on by the click it asks for.
        private static GameObject Tutorial03New()
        {
            var root = Root<TutorialImplementation03New>("Tutorial03New");
            return Tutorial(root,
                Step(root, "tutorial03new_txt_step1", ("ButtonFood", "OnTutorialButton_Clicked", -100f, 80f)),
                Step(root, "tutorial03new_txt_step2", ("ButtonWood", "OnTutorialButton_Clicked", 100f, 80f)),
                Step(root, "tutorial03new_txt_step3", Ok("OnTutorialButton_Clicked")));
        }

        // Level 7: the arrow at the speed boost's button (GUI/BottomPanel/Boosts/BoostMovementSpeed). The boost cools down
        // only while the timer runs, so the tip's Ok hides it; the tutorial moves on once the boost works. Then the far food.
        private static GameObject Tutorial07()
        {
            var root = Root<TutorialImplementation07>("Tutorial07");
            return Tutorial(root,
                Step(root, "tutorial07_txt_step1", ("Boost", null, 400f, -340f), Ok("HideCurrent")),
                Step(root, "tutorial07_txt_step2", ("ButtonFood", "OnTutorialButton_Clicked", 300f, 80f)));
        }

        // Level 8: the tip waits until a map piece comes out of the artefact chest (at the chest plus its spawn point).
        private static GameObject Tutorial08()
        {
            var root = Root<TutorialImplementation08>("Tutorial08");
            return Tutorial(root,
                Step(root, "tutorial08_txt_step1", Ok("PauseTutorial")),
                Step(root, "tutorial08_txt_step2", ("ButtonMap", "OnTutorialButton_Clicked", 160f, -150f)));
        }

        // Level 9: three food ordered at once, then the last order taken back.
        private static GameObject Tutorial09()
        {
            var root = Root<TutorialImplementation09>("Tutorial09");
            return Tutorial(root,
                Step(root, "tutorial09_txt_step1", ("ButtonFood1", "OnActionQueueButton_Clicked", -100f, 80f),
                    ("ButtonFood2", "OnActionQueueButton_Clicked", 100f, 80f), ("ButtonFood3", "OnActionQueueButton_Clicked", 300f, 80f)),
                Step(root, "tutorial09_txt_step2", ("ButtonFood3", "OnActionDequeuButton_Clicked", 300f, 80f)));
        }

        // Level 10: the hall; the next step once its trade is done.
        private static GameObject Tutorial10()
        {
            var root = Root<TutorialImplementation10>("Tutorial10");
            return Tutorial(root,
                Step(root, "tutorial10_txt_step1", ("ButtonHall", "OnHallBtn_clicked", 300f, -110f)),
                Step(root, "tutorial10_txt_step2", Ok("OnTutorialButton_Clicked")));
        }

        // Level 12: the first step holds the arrow that the gremlin carries when it comes; two seconds later the tip
        // (in the second step) says what it is; the third step lets the player drive it away, which ends the tutorial.
        private static GameObject Tutorial12()
        {
            var root = Root<TutorialImplementation12>("Tutorial12");
            GameObject wait = Step(root, null);
            GameObject arrow = Kit.Sprite(wait, "Arrow", "tutorial_arrow").gameObject;
            GameObject tip = Step(root, "tutorial12_txt_step2", Ok("OnTip_clicked"));
            GameObject last = Step(root, "tutorial12_txt_step3", Ok("PauseTutorial"));
            Kit.Set(root, "arrow", arrow.transform, "tip", tip.transform.Find("Tip"));
            return Tutorial(root, wait, tip, last);
        }

        // Level 13: the first step's Ok waits for the enemy chest; the arrow goes to it, two seconds later the tip (in the
        // second step, its button over the chest at the first point of its path) says what it is; taking its loot ends.
        private static GameObject Tutorial13()
        {
            var root = Root<TutorialImplementation13>("Tutorial13");
            GameObject first = Step(root, "tutorial13_txt_step1", Ok("WaitChest"));
            GameObject tip = Step(root, "tutorial13_txt_step2", ("ButtonChest", "OnTip_clicked", 300f, -150f));
            GameObject last = Step(root, "tutorial13_txt_step3", Ok("HideCurrent"));
            GameObject arrow = Kit.Sprite(root.gameObject, "Arrow", "tutorial_arrow", false).gameObject;
            Kit.Set(root, "arrow", arrow.transform, "tip", tip.transform.Find("Tip"));
            return Tutorial(root, first, tip, last);
        }
    }
}
