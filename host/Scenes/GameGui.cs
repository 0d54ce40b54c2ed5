// The level's user interface: GameGUIManager with its sliding panels (the bottom panel with the pause button, the
// tasks and the boosts; the resources; the timer), the scene's shadow, the UI blocker and the tutorial button in
// front of it; the window manager with the level's windows; the info panels, the action panels (and the work panel
// prefab they hand out) and the achievement toast, which the world's AchievementManager is pointed at.
using System;
using System.Text.RegularExpressions;
using TimeManagerEngine;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Builds the level's GUI in one pass; Build is the only public entry, and the static workPanel
    /// outlives each pass.
    /// </summary>
    public static class GameGui
    {
        /// <summary>Sprites the code sets by name: resource and worker icons, the start pictures, the solved task.</summary>
        private static readonly string[] NamedSprites =
        {
            "resurses_food_1", "resurses_wood_1", "resurses_stone_1", "resurses_cristall_1", "resurses_map_1",
            "ico_head_builder", "ico_head_firefighter", "ico_head_mage", "ico_head_humorist", "ico_head_clare",
            "sp_world01", "sp_world02", "sp_world03", "sp_world04", "sp_world05", "task_solved"
        };

        /// <summary>
        /// TaskRows is the number of task lines in both the bottom panel and StartPanel; NeedKinds
        /// is the number of info and no-resources panels, panel k having k need slots;
        /// AchievementsShown is the number of FinishPanel's achievement slots.
        /// </summary>
        private const int TaskRows = 6, NeedKinds = 5, AchievementsShown = 3;

        /// <summary>
        /// The work panel prefab, made on the first Build and handed to every later level's
        /// ActionPanelsManager instead of being made again.
        /// </summary>
        private static GameObject workPanel;

        public static void Build()
        {
            // The order in NamedSprites matters: Resources takes entries 0 to 3 as the food, wood,
            // stone and gem icons, and the info and no-resources panels start their icons on entry
            // 0.
            Atlas.With(NamedSprites);
            foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
            {
                // An underscore goes between a lowercase letter and the uppercase letter after it,
                // then everything is lowercased: a name such as TreasureHunter becomes
                // treasure_hunter, while a digit blocks the match, so Expert01 becomes expert01.
                string picture = Regex.Replace(type.ToString(), "(?<=[a-z])(?=[A-Z])", "_").ToLower();
                Atlas.With(picture, picture + "_dis");
            }
            // Each trophy sprite is registered under its TrophyType name for every value below
            // Max; Max itself gets no sprite.
            for (int i = 0; i < (int)TrophyType.Max; i++) Atlas.With(((TrophyType)i).ToString());

            GameObject gui = Kit.Obj("GUI");
            var manager = gui.AddComponent<GameGUIManager>();
            GameObject windows = Kit.Obj("Windows");
            var wndManager = windows.AddComponent<wqWindowManager>();
            Kit.Add<wqSingleWindowManager>(windows, "wndManager", wndManager);

            // The bottom panel sits 340 below the centre and the resources panel 340 above; these
            // two and the timer are the panels that get the show and hide clips set on
            // GameGUIManager below.
            GameObject bottom = Kit.Obj("BottomPanel", gui, true, 0f, -340f);
            Kit.SpriteOn<tk2dSprite>(Kit.Button(bottom, "ButtonPause", manager, "OpenPausePanel").gameObject, "btn_pause");
            Tasks(bottom);
            Boosts(bottom);
            GameObject resources = Resources(gui);
            GameObject timer = Timer(gui);
            // The blocker covers the screen in front of the level and its GUI; the tutorial button (and the tutorial's
            // steps, GameWorld) lie in front of it.
            GameObject blocker = Kit.Obj("UIBlocker", gui, false);
            blocker.transform.localPosition = new Vector3(0f, 0f, -1f);
            // A 1024 by 768 collider gives the blocker a surface that catches clicks over that
            // whole area.
            blocker.AddComponent<BoxCollider>().size = new Vector3(1024f, 768f, 1f);
            GameObject tutorial = Kit.Button(gui, "ButtonTutorial", manager, "OnChangeTutorialEnabledButton_clicked").gameObject;
            tutorial.transform.localPosition = new Vector3(0f, 0f, -2f);
            tk2dSprite shadow = Kit.Sprite(null, "ShadowScene", "shadow", false);
            // GameGUIManager's references are given as name and value pairs; because the names are
            // strings, renaming one of its fields is not caught at compile time. The caption label
            // is a child of the tutorial button.
            Kit.Set(manager, "windowManager", wndManager, "bottomPanelAnim", Kit.Anim(bottom, "bottom_panel_show", "bottom_panel_hide"),
                "resourcesPanelAnim", Kit.Anim(resources, "resource_panel_show", "resource_panel_hide"),
                "timerPanelAnim", Kit.Anim(timer, "timer_panel_show", "timer_panel_hide"), "shadowScene", shadow,
                "uiBlocker", blocker, "changeTutorialEnabledButton", tutorial,
                "changeTutorialEnabledLabel", Kit.Label(tutorial, "Caption"));

            // Every window is a child of Windows, so wndManager and the single window manager over
            // it can change among them by name, as the guide's Ok does.
            StartWindows(windows);
            Pause(windows);
            Finish(windows);
            MainMenuScene.Dialogs(windows);
            MainMenuWindows.SettingsWindows(windows);
            // The guide has no script of its own in the game's code: its Ok changes the window back to the pause window.
            GameObject guide = Kit.Obj("GuidePanel", windows, false);
            guide.AddComponent<wqWindowCustomClip>();
            Kit.Label(guide, "Title", "guide_txt_header");
            Kit.Label(guide, "Body", "guide_txt_body");
            // The string PausePanel has to stay equal to the object name Pause gives its window,
            // since the change is asked for by that name.
            Kit.Button(guide, "ButtonOk", null, null, "common_btn_ok").OnClick += () => wndManager.ChangeWndTo("PausePanel", true, true, true);

            InfoPanels(gui);
            ActionPanels(gui);
            // Build expects the scene to hold an AchievementManager already: FindObjectOfType
            // returns null when there is none, and setting panel on it then throws.
            Object.FindObjectOfType<AchievementManager>().panel = AchievementToast(gui);
            // The S key's picture of the level: the user interface is hidden while it is taken.
            Kit.Add<ScreenShooter>(Kit.Obj("ScreenShooter"), "_userInterface", new System.Collections.Generic.List<GameObject> { gui, windows });
        }

        /// <summary>
        /// A child object with the given name that carries a uGUI Text, used for the task lines and
        /// the start text.
        /// </summary>
        private static UnityEngine.UI.Text Text(GameObject parent, string name)
        {
            return Kit.Obj(name, parent).AddComponent<UnityEngine.UI.Text>();
        }

        /// <summary>
        /// The icon's sprite sits on the same object as its GameIconView, which also gets the main
        /// atlas.
        /// </summary>
        private static GameIconView Icon(GameObject parent, string name, string sprite)
        {
            GameObject go = Kit.Obj(name, parent);
            return Kit.Add<GameIconView>(go, "iconSprite", Kit.SpriteOn<tk2dSprite>(go, sprite), "iconsAtlas", Atlas.Main);
        }

        /// <summary>The task list: a row a task, with its text, its icon and the sweep that runs along a done task.</summary>
        private static void Tasks(GameObject bottom)
        {
            GameObject go = Kit.Obj("Tasks", bottom);
            var texts = new UnityEngine.UI.Text[TaskRows];
            var icons = new tk2dBaseSprite[TaskRows];
            var effects = new ParticleSystem[TaskRows];
            for (int i = 0; i < TaskRows; i++)
            {
                // The six rows fill two lines of three: column i % 3 and line i / 3, so Task5 (i =
                // 4) sits at x = 0, y = 20 - 40 = -20.
                GameObject row = Kit.Obj("Task" + (i + 1), go, true, -300f + 300f * (i % 3), 20f - 40f * (i / 3));
                icons[i] = Kit.Sprite(row, "Icon", "task_icon");
                texts[i] = Text(row, "Text");
                effects[i] = Kit.Obj("EndEffect", row, false).AddComponent<ParticleSystem>();
            }
            // The texts, icons and end effects are parallel arrays: index i of each belongs to the
            // same row.
            Kit.Add<TasksPanel>(go, "taskIconsAtlas", Atlas.Main, "tasks", texts, "tasksIcons", icons, "tasksEndEffect", effects);
        }

        private static void Boosts(GameObject bottom)
        {
            GameObject go = Kit.Obj("Boosts", bottom, true, 400f, 0f);
            var items = new System.Collections.Generic.List<UIBoostItem>();
            // The order of names fixes each item's BoostType as its index plus one, so
            // MovementSpeed is (BoostType)1 and BoostDigging is (BoostType)4. It also gives the
            // sprite names, for example boost_movementspeed with its _ready and _active forms.
            string[] names = { "MovementSpeed", "DestroyBlocker", "TakeResources", "BoostDigging" };
            for (int i = 0; i < names.Length; i++)
            {
                string icon = "boost_" + names[i].ToLower();
                // Items sit 80 apart from x 0; the object names give the first item the path
                // GUI/BottomPanel/Boosts/BoostMovementSpeed.
                GameObject item = Kit.Obj("Boost" + names[i], go, true, 80f * i, 0f);
                item.AddComponent<BoxCollider>();
                GameObject work = Kit.Obj("WorkTime", item);
                // The collider gives the tk2dUIItem something to be hit, and its click is sent as
                // OnClick to the item itself.
                Kit.Add<tk2dUIItem>(item, "sendMessageTarget", item, "SendMessageOnClickMethodName", "OnClick");
                items.Add(Kit.Add<UIBoostItem>(item, "boostType", (BoostsManager.BoostType)(i + 1),
                    "sprite_background", Kit.Sprite(item, "Background", icon),
                    "sprite_foreground", Kit.SpriteOn<tk2dFilledSprite>(Kit.Obj("Foreground", item), icon + "_ready"),
                    "sprite_active", Kit.Sprite(item, "Active", icon + "_active", false),
                    "workTimeProgressBar", work.AddComponent<tk2dUIProgressBar>(),
                    "sprite_coolDownLine", Kit.Sprite(item, "CoolDownLine", "boost_cooldown_line")));
            }
            // BoostsPanel gets the four items in the same order as names.
            Kit.Add<BoostsPanel>(go, "boostItems", items);
        }

        private static GameObject Resources(GameObject gui)
        {
            GameObject go = Kit.Obj("ResourcesPanel", gui, true, 0f, 340f);
            var values = new tk2dTextMesh[4];
            string[] names = { "Food", "Wood", "Stone", "Gem" };
            // Values sit 120 apart from x -300, so Food, Wood, Stone and Gem lie at -300, -180,
            // -60 and 60, each with NamedSprites[i] as its icon.
            for (int i = 0; i < 4; i++)
            {
                values[i] = Kit.Label(go, names[i]);
                values[i].transform.localPosition = new Vector3(-300f + 120f * i, 0f, 0f);
                Kit.Sprite(values[i].gameObject, "Icon", NamedSprites[i]);
            }
            // The order of values follows names, so Food to Gem map onto valueFood to valueGem.
            Kit.Add<ResourcesHavePanel>(go, "valueFood", values[0], "valueWood", values[1], "valueStone", values[2], "valueGem", values[3]);
            return go;
        }

        /// <summary>The timer: the level's number, the bar that drains, the three stars with their alert clips, and
        /// the sparkle that plays where a star is lost.</summary>
        private static GameObject Timer(GameObject gui)
        {
            GameObject go = Kit.Obj("TimerPanel", gui, true, 400f, 340f);
            GameObject bar = Kit.Obj("Progress", go);
            var stars = new GameObject[3];
            var anims = new Animation[3];
            // Stars sit at x -60, 0 and 60, 30 below the panel's centre, each with its own alert
            // clip; stars[i] and anims[i] belong together.
            for (int i = 0; i < 3; i++)
            {
                stars[i] = Kit.Sprite(go, "Star" + (i + 1), "timer_star").gameObject;
                stars[i].transform.localPosition = new Vector3(-60f + 60f * i, -30f, 0f);
                anims[i] = Kit.Anim(stars[i], "timer_star_alert");
            }
            // The progress bar's value starts at 1, and the filler sprite is a child of the bar
            // object.
            Kit.Add<TimerPanel>(go, "levelNumber", Kit.Label(go, "Level"), "timeProgress", Kit.Add<tk2dUIProgressBar>(bar, "value", 1f),
                "timeProgressFiller", Kit.Sprite(bar, "Filler", "timer_bar").gameObject, "hideEffect",
                Kit.Obj("HideEffect", go, false).AddComponent<ParticleSystem>(), "stars", stars, "starsAnims", anims);
            return go;
        }

        /// <summary>StartPanel (the level's title, picture, text and tasks) and StartMessage, which starts the clock.</summary>
        private static void StartWindows(GameObject windows)
        {
            GameObject go = Kit.Obj("StartPanel", windows, false);
            GameObject tasks = Kit.Obj("Tasks", go);
            var texts = new UnityEngine.UI.Text[TaskRows];
            // StartPanel's task lines stack 40 apart, from y 0 down to -200, one for each of the
            // TaskRows entries.
            for (int i = 0; i < TaskRows; i++) texts[i] = Text(Kit.Obj("Task" + (i + 1), tasks, true, 0f, -40f * i), "Text");
            // The picture starts on sp_world01, one of the start pictures registered through
            // NamedSprites.
            var panel = Kit.Add<StartPanel>(go, "textTitle", Kit.Label(go, "Title"), "startLevelText", Text(go, "Text"),
                "startPicturesAtlas", Atlas.Main, "startPictureSprite", Kit.Sprite(go, "Picture", "sp_world01"), "tasks", texts);
            Kit.Button(go, "ButtonOk", panel, "OnButtonOk_Click", "common_btn_ok");

            GameObject message = Kit.Obj("StartMessage", windows, false);
            // StartMessage is a separate window whose Ok goes to its own StartMessage component
            // rather than to StartPanel.
            var startMessage = message.AddComponent<StartMessage>();
            Kit.Label(message, "Text", "start_txt_message");
            Kit.Button(message, "ButtonOk", startMessage, "OnButtonOk_Click", "common_btn_ok");
        }

        private static void Pause(GameObject windows)
        {
            GameObject go = Kit.Obj("PausePanel", windows, false);
            var panel = go.AddComponent<PausePanel>();
            Kit.Label(go, "Title", "pause_txt_header");
            Kit.Button(go, "ButtonContinue", panel, "OnButtonContinue_Click", "pause_btn_continue");
            Kit.Button(go, "ButtonRestart", panel, "OnButtonRestart_Click", "pause_btn_restart");
            Kit.Button(go, "ButtonGuide", panel, "OnButtonGuide_Click", "pause_btn_guide");
            Kit.Button(go, "ButtonSettings", panel, "OnButtonSettings_Clicked", "pause_btn_settings");
            Kit.Button(go, "ButtonMap", panel, "OnButtonMap_Clicked", "pause_btn_map");
            Kit.Button(go, "ButtonMenu", panel, "OnButtonMenu_Clicked", "pause_btn_menu");
        }

        /// <summary>An achievement's or trophy's picture: pressing it shows its description, letting go hides it.</summary>
        private static GameObject Pressable(GameObject parent, string name, string sprite, float x, out tk2dSprite picture)
        {
            // The collider serves the tk2dUIItem, which sends OnButtonAchievement_Down and
            // OnButtonAchievement_Up to the object itself; the picture is passed out so the caller
            // can hand it to its element.
            GameObject go = Kit.Obj(name, parent, true, x, 0f);
            go.AddComponent<BoxCollider>();
            Kit.Add<tk2dUIItem>(go, "sendMessageTarget", go, "SendMessageOnDownMethodName", "OnButtonAchievement_Down",
                "SendMessageOnUpMethodName", "OnButtonAchievement_Up");
            picture = Kit.SpriteOn<tk2dSprite>(go, sprite);
            return go;
        }

        private static AchievementDescription Description(GameObject parent)
        {
            // The description sits on the outer object, while its background, title and body sit
            // on the inner Panel, which is the panel it is given.
            GameObject go = Kit.Obj("Description", parent);
            GameObject tooltip = Kit.Obj("Panel", go, false);
            Kit.Sprite(tooltip, "Background", "tooltip_bg");
            return Kit.Add<AchievementDescription>(go, "titleLabel", Kit.Label(tooltip, "Title"), "bodyLabel", Kit.Label(tooltip, "Body"),
                "panel", tooltip);
        }

        /// <summary>FinishPanel: the stars earned, this level's achievements and trophy, and Continue and Restart (one
        /// group of them below three stars, the other at three).</summary>
        private static void Finish(GameObject windows)
        {
            GameObject go = Kit.Obj("FinishPanel", windows, false);
            var panel = go.AddComponent<FinishPanel>();
            Kit.Label(go, "Title", "finish_txt_header");
            // One description is shared by the three achievement slots and the trophy.
            AchievementDescription description = Description(go);
            var stars = new GameObject[3];
            for (int i = 0; i < 3; i++) stars[i] = Kit.Sprite(go, "Star" + (i + 1), "finish_star", false).gameObject;

            GameObject trophiesGroup = Kit.Obj("Achievements", go);
            var achievements = new AchievementElement[AchievementsShown];
            for (int i = 0; i < AchievementsShown; i++)
            {
                // The slots sit at x -160, 0 and 160 and start on architect_dis.
                GameObject element = Pressable(trophiesGroup, "Achievement" + (i + 1), "architect_dis", -160f + 160f * i, out tk2dSprite picture);
                achievements[i] = Kit.Add<AchievementElement>(element, "achievementDescription", description, "trophieAtlas", Atlas.Main,
                    "trophieSprite", picture);
            }
            // The trophy sits at the panel's centre and starts on the Armor sprite.
            GameObject trophy = Pressable(go, "Trophy", "Armor", 0f, out tk2dSprite trophyPicture);
            var trophyElement = Kit.Add<TimeManagerEngine.TrophyElement>(trophy, "achievementDescription", description, "trophieAtlas", Atlas.Main,
                "trophieSprite", trophyPicture);

            var groups = new GameObject[2];
            string[] names = { "ButtonsNormal", "ButtonsExpert" };
            // Both groups hold the same two buttons wired to the same handlers; only their names
            // differ, and FinishPanel gets them as buttonGroupNormal and buttonGroupExpert.
            for (int i = 0; i < 2; i++)
            {
                groups[i] = Kit.Obj(names[i], go);
                Kit.Button(groups[i], "ButtonContinue", panel, "OnButtonContinue_Click", "finish_btn_continue");
                Kit.Button(groups[i], "ButtonRestart", panel, "OnButtonRestart_Click", "finish_btn_restart");
            }
            Kit.Set(panel, "buttonGroupNormal", groups[0], "buttonGroupExpert", groups[1], "trophiesGroup", trophiesGroup,
                "stars", stars, "trophies", achievements, "trophyElement", trophyElement);
        }

        /// <summary>The info panels of a hovered object: panel k shows k kinds of need and what the work gives.</summary>
        private static void InfoPanels(GameObject gui)
        {
            GameObject go = Kit.Obj("InfoPanels", gui);
            var panels = new InfoPanel[NeedKinds];
            // k runs from 1, so InfoPanel3 gets three need icons and values and is stored at
            // panels[2]; every need icon starts on the food sprite.
            for (int k = 1; k <= NeedKinds; k++)
            {
                GameObject panel = Kit.Obj("InfoPanel" + k, go, false);
                Kit.Sprite(panel, "Background", "info_panel_bg");
                GameObject need = Kit.Obj("Need", panel);
                GameObject give = Kit.Obj("Give", panel);
                var icons = new GameIconView[k];
                var values = new tk2dTextMesh[k];
                for (int i = 0; i < k; i++)
                {
                    icons[i] = Icon(need, "Icon" + (i + 1), NamedSprites[0]);
                    values[i] = Kit.Label(need, "Value" + (i + 1));
                }
                // Besides its k needs, each panel has a single give icon and value; enoughColor
                // and notEnoughColor are white and red.
                panels[k - 1] = Kit.Add<InfoPanel>(panel, "textTitle", Kit.Label(panel, "Title"), "textNeed", Kit.Label(need, "Label"),
                    "textGive", Kit.Label(give, "Label"), "needGroup", need, "giveGroup", give, "needIcons", icons, "needValues", values,
                    "giveIcons", Icon(give, "Icon", NamedSprites[0]), "giveValues", Kit.Label(give, "Value"),
                    "enoughColor", Color.white, "notEnoughColor", Color.red);
            }
            // InfoPanelManager gets the InfoPanels object as its container and the panels ordered
            // by their need count.
            Kit.Add<InfoPanelManager>(go, "panelsContainer", go.transform, "panels", panels);
        }

        /// <summary>The popups over a clicked object (no way, no well, not enough: panel k lists k missing kinds) and
        /// the work panel prefab that a worked building shows its countdown on.</summary>
        private static void ActionPanels(GameObject gui)
        {
            GameObject go = Kit.Obj("ActionPanels", gui);
            GameObject noWay = Kit.Obj("NoWayPanel", go, false);
            Kit.Label(noWay, "Title", "game_hnt_no_way");
            GameObject noWell = Kit.Obj("NoWellPanel", go, false);
            Kit.Label(noWell, "Title", "game_hnt_no_well");
            var panels = new NoResourcesPanel[NeedKinds];
            // As with the info panels, NoResourcesPanel k lists k missing kinds; each icon starts
            // on the food sprite and each title on game_hnt_no_resources.
            for (int k = 1; k <= NeedKinds; k++)
            {
                GameObject panel = Kit.Obj("NoResourcesPanel" + k, go, false);
                var icons = new GameIconView[k];
                var values = new tk2dTextMesh[k];
                for (int i = 0; i < k; i++)
                {
                    icons[i] = Icon(panel, "Icon" + (i + 1), NamedSprites[0]);
                    values[i] = Kit.Label(panel, "Value" + (i + 1));
                }
                panels[k - 1] = Kit.Add<NoResourcesPanel>(panel, "_background", Kit.Sprite(panel, "Background", "action_panel_bg"),
                    "_textTitle", Kit.Label(panel, "Title", "game_hnt_no_resources"), "icon", icons, "textValue", values);
            }
            // The work panel is made only while the static field is empty, inside
            // EngineLoop.MakeAssets, and the same object is given to every later
            // ActionPanelsManager.
            if (workPanel == null)
                EngineLoop.MakeAssets(() =>
                {
                    workPanel = Kit.Obj("WorkPanel");
                    Kit.Add<WorkPanel>(workPanel, "timerLabel", Kit.Label(workPanel, "Timer"));
                });
            Kit.Add<ActionPanelsManager>(go, "panelsContainer", go, "noWayPanel", noWay, "noWellPanel", noWell,
                "noResourcesPanels", panels, "workPanel", workPanel);
        }

        /// <summary>The toast that slides in when an achievement is earned during the level.</summary>
        private static GameAchievementPanel AchievementToast(GameObject gui)
        {
            // The toast starts at y 500, above the resources panel at 340.
            GameObject go = Kit.Obj("AchievementPanel", gui, true, 0f, 500f);
            AchievementDescription description = Description(go);
            GameObject icon = Pressable(go, "Icon", "architect_dis", 0f, out tk2dSprite picture);
            var element = Kit.Add<AchievementElement>(icon, "achievementDescription", description, "trophieAtlas", Atlas.Main,
                "trophieSprite", picture);
            // The toast and its icon share one description, and its show and hide clips are passed
            // in as anim.
            return Kit.Add<GameAchievementPanel>(go, "achievementDescription", description, "trophieIcon", element,
                "anim", Kit.Anim(go, "game_achievement_show", "game_achievement_hide"));
        }
    }
}
