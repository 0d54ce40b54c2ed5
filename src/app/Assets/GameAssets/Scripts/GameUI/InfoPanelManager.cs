/*
 * Shows a hint panel above a map object the player picked, listing what acting on it costs and
 * what it yields. ShowInfoPanel sorts the object by ObjectType, and for some kinds by a restored,
 * destroyed or state flag, into InfoBuild, InfoChest, InfoUpgrade, InfoGiveResources or
 * InfoNotGiveResources. Those choose a title key, a need label key and a give label key, and every
 * shown panel then goes through InfoPanel. InfoPanel hides the previous panel, moves the shared
 * container with SetPosition, and refills the reused resNeed and resGive amounts. It then shows
 * the entry of panels picked by how many resource kinds are needed. currShowedPanel links
 * InfoPanel to HideInfoPanel, and Awake must have found the camera before SetPosition runs.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// One scene-level instance, with one panel on screen at a time; currShowedPanel tracks which
    /// one.
    /// </summary>
    public class InfoPanelManager : wqLocalSingletonBehaviour<InfoPanelManager>
    {
        /// <summary>
        /// Scratch vector that SetPosition rebuilds from scratch on every call, so no value carries
        /// over between objects.
        /// </summary>
        private Vector3 pos = Vector3.zero;
        /// <summary>
        /// Lifts the panel 100 world units above the object's position before clamping.
        /// </summary>
        private Vector3 panelOffset = new Vector3(0f, 100f, 0f);

        /// <summary>
        /// Parent of all panels; SetPosition moves it as a whole and keeps its own z so the panels
        /// stay at their depth.
        /// </summary>
        public Transform panelsContainer;
        /// <summary>
        /// Indexed by the number of resource kinds needed minus one: panels[0] serves zero or one
        /// kinds, panels[1] two kinds, and so on. It therefore needs an entry for the largest
        /// number of kinds an action can require.
        /// </summary>
        public InfoPanel[] panels;

        /// <summary>
        /// Null whenever no panel is up; set by InfoPanel and cleared by HideInfoPanel.
        /// </summary>
        InfoPanel currShowedPanel;

        /// <summary>
        /// Action whose cost and reward are previewed; InfoPanel sets it on every call and may
        /// overwrite it for obstacles made by a garden tree or a generic creator.
        /// </summary>
        ActionType objAction;
        /// <summary>
        /// resNeed and resGive are reused across calls and emptied at the start of each InfoPanel,
        /// so amounts never pile up from earlier objects.
        /// </summary>
        ResourcesAmount resNeed = new ResourcesAmount();
        ResourcesAmount resGive = new ResourcesAmount();
        /// <summary>
        /// i and counter are loop scratch for counting needed resource kinds in InfoPanel.
        /// </summary>
        private int i;
        private int counter;
        private tk2dCamera _camera;

        void Awake()
        {
            // SetPosition reads NativeResolution from this camera, so a tk2dCamera must exist in
            // the scene before any panel is shown.
            _camera = FindObjectOfType<tk2dCamera>();
        }

        /// <summary>
        /// Types with no case here, and cases whose condition fails, show nothing and leave any
        /// panel already up in place, because only InfoPanel calls HideInfoPanel.
        /// </summary>
        public void ShowInfoPanel(BaseMapObject obj)
        {
            switch (obj.ObjectType)
            {
                // For a building place, InfoBuild reads the type waiting to be built and not the
                // place itself.
                case ObjectType.Obj_BuildingPlace:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obj_Chest_Artifact:
                case ObjectType.Obj_Chest_Wood:
                case ObjectType.Obj_Chest_Gem:
                case ObjectType.Obj_Chest_Stone:
                case ObjectType.Obj_Chest_Food:
                    InfoChest(obj);
                    break;

                // Levels 01 and 02 take this case and level 03 takes the next one; both give the
                // same labels, and InfoPanel later drops the cost for buildings with no next
                // level.
                case ObjectType.Obj_House01:
                case ObjectType.Obj_House02:
                case ObjectType.Obj_WizardHouse01:
                case ObjectType.Obj_WizardHouse02:
                case ObjectType.Obj_FiremanHouse01:
                case ObjectType.Obj_FiremanHouse02:
                case ObjectType.Obj_Mill01:
                case ObjectType.Obj_Mill02:
                case ObjectType.Obj_Sawmill01:
                case ObjectType.Obj_Sawmill02:
                case ObjectType.Obj_Quarry01:
                case ObjectType.Obj_Quarry02:
                case ObjectType.Obj_Mine01:
                case ObjectType.Obj_Mine02:
                case ObjectType.Obj_HumoristHouse01:
                case ObjectType.Obj_HumoristHouse02:
                    InfoUpgrade(obj);
                    break;

                case ObjectType.Obj_House03:
                case ObjectType.Obj_WizardHouse03:
                case ObjectType.Obj_FiremanHouse03:
                case ObjectType.Obj_Mill03:
                case ObjectType.Obj_Sawmill03:
                case ObjectType.Obj_Quarry03:
                case ObjectType.Obj_Mine03:
                case ObjectType.Obj_HumoristHouse03:
                    InfoUpgrade(obj);
                    break;

                // A destroyed farm gets the build hint, and a working farm gets the need-and-give
                // hint.
                case ObjectType.Obj_Farm01:
                case ObjectType.Obj_Farm02:
                case ObjectType.Obj_Farm03:
                case ObjectType.Obj_Farm04:
                    if ((obj as Farm).isDestroyed)
                        InfoBuild(obj);
                    else
                        InfoGiveResources(obj);
            break;

                // Stone and wood obstacles yield resources when cleared, so the give label is
                // shown.
                case ObjectType.Obst_Stone01:
                case ObjectType.Obst_Stone02:
                case ObjectType.Obst_Stone03:
                case ObjectType.Obst_Wood01:
                case ObjectType.Obst_Wood02:
                case ObjectType.Obst_Wood03:
                    InfoGiveResources(obj);
                    break;

                // These obstacles cost something but show no give label; InfoNotGiveResources
                // picks special titles for the kraken and the fern.
                case ObjectType.Obst_Swamp01:
                case ObjectType.Obst_Swamp02:
                case ObjectType.Obst_Swamp03:
                case ObjectType.Obst_Pit01 :
                case ObjectType.Obst_Pit02 :
                case ObjectType.Obst_Pit03 :
                case ObjectType.Obst_Bridge01:
                case ObjectType.Obst_Bridge02:
                case ObjectType.Obst_Bridge03:
                case ObjectType.Obst_Bridge04:
                case ObjectType.Obst_Slepyhead:
                case ObjectType.Obst_Waterlily:
                case ObjectType.Obst_Troll:
                case ObjectType.Obst_Fern01:
                case ObjectType.Obst_Kraken:
                    InfoNotGiveResources(obj);
                    break;

                // Resource pickups on the map share the need-and-give hint.
                case ObjectType.Res_Food:
                case ObjectType.Res_Wood:
                case ObjectType.Res_Stone:
                case ObjectType.Res_Gem:
                case ObjectType.Res_Map:
                    InfoGiveResources(obj);
                    break;

                // The restorable objects below show a hint only while not yet restored or
                // activated. The water column works the other way and shows one only while
                // destroyed. The garden tree shows one until it reaches the tree state.
                case ObjectType.Obj_DeadTree:
                    if (!(obj as DeadTree).isRestored)
                        InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obj_Castle:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obj_GardenTree:
                    if ((obj as GardenTree).state != GardenTree.State.tree)
                        InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obj_Stoneheadge:
                    if (!(obj as Stoneheadge).isRestore)
                        InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obj_WaterColumn:
                    if ((obj as WaterColumn).isDestroyed)
                        InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obj_MagicTree:
                    if (!(obj as MagicTree).isRestore)
                        InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obj_Behives:
                    if (!(obj as Beehives).isRestore)
                        InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obj_FishNet:
                    if (!(obj as FishNet).isRestore)
                        InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obj_Tower:
                    if (!(obj as Tower).isRestore)
                        InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obj_Portal:
                    if (!(obj as Portal).isActivated)
                        InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obj_Cableway:
                    if (!(obj as Cableway).isRestore)
                        InfoNotGiveResources(obj);
                    break;

                 case ObjectType.Obj_Wharf:
                    if (!(obj as Wharf).isRestore)
                        InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obj_Altar:
                    if (!(obj as Altar).isRestored)
                        InfoNotGiveResources(obj);
                    break;

                case ObjectType.Obj_Statue:
                    if (!(obj as Statue).isRestore)
                        InfoNotGiveResources(obj);
                    break;

                // These types deliberately fall through with no panel.
                case ObjectType.Obj_Hall:
                case ObjectType.Obst_Bees:
                case ObjectType.kObject_Enemy_Gremlin:
                case ObjectType.kObject_Enemy_Chest:
                    break;

                // These obstacles, together with the concert hall, crown and key below, are routed
                // to InfoBuild, which gives each a title and a build label and leaves the give
                // label empty.
                case ObjectType.Obst_Aircraft:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Beacon:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Bigwood:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Glider:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Gong:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Greatwall:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Helicopter:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Hermitage:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Hospital:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Hourglass:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Iceboulder:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Martialarts:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Offroad:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Pandastatue:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Redchest:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Support:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Fiord:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Treehouse:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obst_Shelter:
                    InfoBuild(obj);
                    break;

                case ObjectType.Obj_ConcertHall:
                    InfoBuild(obj);
                    break;

                case ObjectType.Res_Crown:
                    InfoBuild(obj);
                    break;

                case ObjectType.Res_Key:
                    InfoBuild(obj);
                    break;
            }
        }

        /// <summary>
        /// Does nothing when no panel is up; clearing the reference makes a second call a no-op
        /// too.
        /// </summary>
        public void HideInfoPanel()
        {
            if (currShowedPanel != null)
            {
                currShowedPanel.Hide();
                currShowedPanel = null;
            }
        }

        /// <summary>
        /// Only the ClosedChest and Excavation states show the chest hint, with no give label. Any
        /// other state shows nothing.
        /// </summary>
        private void InfoChest(BaseMapObject obj)
        {
            switch ((obj as ChestProduction).CurrentState)
            {
                case ChestProduction.ChestState.ClosedChest:
                    InfoPanel(obj, "game_hnt_chest", "game_hnt_need", "");
                    break;
                case ChestProduction.ChestState.Excavation:
                    InfoPanel(obj, "game_hnt_chest", "game_hnt_need", "");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles building places, destroyed farms and buildable obstacles, each in turn; the
        /// first two return early so they never reach the type switch.
        /// </summary>
        private void InfoBuild(BaseMapObject obj)
        {
            if (obj.ObjectType == ObjectType.Obj_BuildingPlace)
            {
                // Each buildable type maps to its own fixed title key. An objToBuild value with no
                // case here shows no panel.
                switch ((obj as BuildingArea).objToBuild)
                {
                    case ObjectType.Obj_House01:
                        InfoPanel(obj, "game_hnt_build_area01", "game_hnt_build", "game_hnt_give");
                        break;

                    case ObjectType.Obj_WizardHouse01:
                        InfoPanel(obj, "game_hnt_build_area02", "game_hnt_build", "game_hnt_give");
                        break;

                    case ObjectType.Obj_FiremanHouse01:
                        InfoPanel(obj, "game_hnt_build_area03", "game_hnt_build", "game_hnt_give");
                        break;

                    case ObjectType.Obj_Mill01:
                        InfoPanel(obj, "game_hnt_build_area04", "game_hnt_build", "game_hnt_give");
                        break;

                    case ObjectType.Obj_Sawmill01:
                        InfoPanel(obj, "game_hnt_build_area05", "game_hnt_build", "game_hnt_give");
                        break;

                    case ObjectType.Obj_Quarry01:
                        InfoPanel(obj, "game_hnt_build_area06", "game_hnt_build", "game_hnt_give");
                        break;

                    case ObjectType.Obj_Mine01:
                        InfoPanel(obj, "game_hnt_build_area07", "game_hnt_build", "game_hnt_give");
                        break;

                    case ObjectType.Obj_HumoristHouse01:
                        InfoPanel(obj, "game_hnt_build_area09", "game_hnt_build", "game_hnt_give");
                        break;
                }
                return;
            }

            // Destroyed farms are the only case here to take their title from GameConsts and still
            // show a give label.
            if (obj.ObjectType == ObjectType.Obj_Farm01 || obj.ObjectType == ObjectType.Obj_Farm02 || obj.ObjectType == ObjectType.Obj_Farm03 || obj.ObjectType == ObjectType.Obj_Farm04)
            {
                InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "game_hnt_give");
                return;
            }

            // Some obstacles use fixed title keys, the rest use ObjectTypeToInfoName; all show a
            // build label and no give label.
            switch (obj.ObjectType)
            {
                case ObjectType.Obst_Aircraft:
                    InfoPanel(obj, "game_hnt_build_aircraft", "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Beacon:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Bigwood:
                    InfoPanel(obj, "game_hnt_build_bigwood", "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Glider:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Gong:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Greatwall:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Helicopter:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Hermitage:
                    InfoPanel(obj, "game_hnt_build_hermitage", "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Hospital:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Hourglass:
                    InfoPanel(obj, "game_hnt_build_hourglass", "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Iceboulder:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Martialarts:
                    InfoPanel(obj, "game_hnt_build_martialarts", "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Offroad:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Pandastatue:
                    InfoPanel(obj, "game_hnt_build_pandastatue", "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Redchest:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Support:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Shelter:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Treehouse:
                    InfoPanel(obj, "game_hnt_build_treehouse", "game_hnt_build", "");
                    break;

                case ObjectType.Obst_Fiord:
                    InfoPanel(obj, "game_hnt_build_fiord", "game_hnt_build", "");
                    break;

                case ObjectType.Obj_ConcertHall:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Obj_Castle:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Res_Crown:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;

                case ObjectType.Res_Key:
                    InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "");
                    break;
            }
        }

        /// <summary>
        /// Upgradable buildings show the upgrade label; InfoPanel decides whether any cost is
        /// really listed.
        /// </summary>
        private void InfoUpgrade(BaseMapObject obj)
        {
            InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_upgrade", "game_hnt_give");
        }

        private void InfoGiveResources(BaseMapObject obj)
        {
            InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", "game_hnt_give");
        }

        /// <summary>
        /// All branches leave the give label empty. The kraken and the fern get fixed titles, and a
        /// garden tree's title depends on its state. A garden tree in the tree state shows nothing,
        /// though ShowInfoPanel already filters that state out.
        /// </summary>
        private void InfoNotGiveResources(BaseMapObject obj)
        {
            if (obj.IsKraken)
            {
                InfoPanel(obj, "game_hnt_obstacle06", "game_hnt_need", "");
            }
            else if (obj.IsFern)
            {
                InfoPanel(obj, "game_hnt_obstacle10", "game_hnt_need", "");
            }
            else if (obj.IsGardenTree)
            {
                switch ((obj as GardenTree).state)
                {
                    case GardenTree.State.bed:
                        InfoPanel(obj, "game_hnt_goal_object02_1", "game_hnt_need", "");
                        break;
                    case GardenTree.State.sprout:
                        InfoPanel(obj, "game_hnt_goal_object02_2", "game_hnt_need", "");
                        break;
                    case GardenTree.State.tree:
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Every other object takes its title from GameConsts.
                InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", "");
            }
        }

        /// <summary>
        /// Order matters here: the old panel is hidden first, then the shared container is moved,
        /// and only then is the new panel chosen and shown.
        /// </summary>
        private void InfoPanel(BaseMapObject obj, string titleLabel, string needLabel, string giveLabel)
        {
            HideInfoPanel();
            SetPosition(obj);

            // The need side always comes from the action GameLogicManager reports as available for
            // this object.
            objAction = GameLogicManager.I.GetAvailableAction(obj, true);
            // Both amounts must be emptied before filling because the same instances are reused
            // for every object.
            resNeed.Clear();
            resGive.Clear();
            resNeed.AddResources(GameLogicManager.I.GetResourcesAmountForAction(objAction, obj));

            // A building place previews the reward of the building it will become. Houses, fireman
            // houses and wizard houses use their Build reward, and every other target uses its
            // Work reward.
            if (obj.ObjectType == ObjectType.Obj_BuildingPlace)
            {
                if ((obj as BuildingArea).objToBuild == ObjectType.Obj_House01 || (obj as BuildingArea).objToBuild == ObjectType.Obj_FiremanHouse01 || (obj as BuildingArea).objToBuild == ObjectType.Obj_WizardHouse01)
                {
                    resGive.AddResources(ObjectsDataManager.I.GetReward((obj as BuildingArea).objToBuild, ActionType.Act_Obj_Build));
                }
                else
                {
                    resGive.AddResources(ObjectsDataManager.I.GetReward((obj as BuildingArea).objToBuild, ActionType.Act_Obj_Work));
                }
            }
            else if (obj.ObjectType == ObjectType.Obj_House01 ||
                            obj.ObjectType == ObjectType.Obj_House02 ||
                            obj.ObjectType == ObjectType.Obj_FiremanHouse01 ||
                            obj.ObjectType == ObjectType.Obj_FiremanHouse02 ||
                            obj.ObjectType == ObjectType.Obj_WizardHouse01 ||
                            obj.ObjectType == ObjectType.Obj_WizardHouse02)
            {
                // The next level is taken as the enum value one above the current type, so for
                // Obj_House01 it checks ObjectType + 1. If that building exists in the level, the
                // upgrade cost stays and its reward is shown. Otherwise the cost is cleared and
                // the current building's own reward is shown.
                if (LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
                {
                    resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType + 1, ActionType.Act_Obj_Build));
                }
                else
                {
                    resNeed.Clear();
                    resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
                }
            }
            else if (obj.ObjectType == ObjectType.Obj_House03 ||
                        obj.ObjectType == ObjectType.Obj_FiremanHouse03 ||
                        obj.ObjectType == ObjectType.Obj_WizardHouse03)
            {
                // Top-level houses cannot be upgraded, so no cost is shown, only their own Build
                // reward.
                resNeed.Clear();
                resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
            }
            else if (obj.ObjectType == ObjectType.Obj_Mill01 ||
                        obj.ObjectType == ObjectType.Obj_Mill02 ||
                        obj.ObjectType == ObjectType.Obj_Sawmill01 ||
                        obj.ObjectType == ObjectType.Obj_Sawmill02 ||
                        obj.ObjectType == ObjectType.Obj_Quarry01 ||
                        obj.ObjectType == ObjectType.Obj_Quarry02 ||
                        obj.ObjectType == ObjectType.Obj_Mine01 ||
                        obj.ObjectType == ObjectType.Obj_Mine02)
            {
                // Production buildings follow the same next-level rule as houses, but preview Work
                // rewards instead of Build rewards.
                if (LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
                {
                    resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType + 1, ActionType.Act_Obj_Work));
                }
                else
                {
                    resNeed.Clear();
                    resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
                }
            }
            else if (obj.ObjectType == ObjectType.Obj_Mill03 ||
                        obj.ObjectType == ObjectType.Obj_Sawmill03 ||
                        obj.ObjectType == ObjectType.Obj_Quarry03 ||
                        obj.ObjectType == ObjectType.Obj_Mine03)
            {
                // Top-level production buildings show only their own Work reward, with the cost
                // cleared.
                resNeed.Clear();
                resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
            }
            else if (obj.ObjectType == ObjectType.Obj_Farm01 ||
                     obj.ObjectType == ObjectType.Obj_Farm02 ||
                     obj.ObjectType == ObjectType.Obj_Farm03 ||
                     obj.ObjectType == ObjectType.Obj_Farm04)
            {
                // Farms keep the action cost and preview their Work reward.
                resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
            }
            else if (obj as Obstacle != null && (obj as Obstacle).creator != ObjectType.Obj_None)
            {
                // Obstacles spawned by another object take their reward from that creator.
                // Reassigning objAction below changes only the reward lookup, because resNeed was
                // already filled with the original action.
                if ((obj as Obstacle).creator == ObjectType.Obj_Altar)
                {
                    // Altar-made obstacles look up their reward by their own type.
                    resGive.AddResources(ObjectsDataManager.I.GetAltarReward(obj.ObjectType));
                }
                else if ((obj as Obstacle).creator == ObjectType.Obj_Chest_Artifact ||
                        (obj as Obstacle).creator == ObjectType.Obj_Chest_Food      ||
                        (obj as Obstacle).creator == ObjectType.Obj_Chest_Gem       ||
                        (obj as Obstacle).creator == ObjectType.Obj_Chest_Stone     ||
                        (obj as Obstacle).creator == ObjectType.Obj_Chest_Wood)
                {
                    resGive.AddResources(GameLogicManager.I.GetReward(objAction, obj));
                }
                else if ((obj as Obstacle).creator == ObjectType.Obj_GardenTree)
                {
                    // Garden-tree obstacles preview the reward for taking the resource.
                    objAction = ActionType.Act_Res_Take;
                    resGive.AddResources(GameLogicManager.I.GetReward(objAction, obj));
                }
                else
                {
                    // Any other creator previews its production reward from the creator's data.
                    objAction = ActionType.Act_Res_Product;
                    resGive.AddResources(ObjectsDataManager.I.GetReward((obj as Obstacle).creator, ActionType.Act_Res_Product));
                }
            }
            else
            {
                // All remaining objects show the reward of the available action.
                resGive.AddResources(GameLogicManager.I.GetReward(objAction, obj));
            }

            // Counts the resource kinds with a positive need. For example, 5 food and 3 wood give
            // counter 2, which selects panels[1].
            counter = 0;

            for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
            {
                if (resNeed[i] > 0)
                    counter++;
            }

            // With no cost, as for a top-level house after resNeed.Clear(), counter is 0 and is
            // raised to 1 so panels[0] is used instead of index -1.
            counter = Mathf.Max(counter, 1);

            // Stored before Show so that the next InfoPanel or HideInfoPanel call closes this
            // exact panel.
            currShowedPanel = panels[counter - 1];
            panels[counter - 1].Show(titleLabel, needLabel, giveLabel, resNeed, resGive);
        }

        /// <summary>
        /// The box the panel is clamped to is centred on the world origin and spans the camera's
        /// native width and height.
        /// </summary>
        private void SetPosition(BaseMapObject obj)
        {
            pos = obj.transform.position;
            pos += panelOffset;
            // The container's own z is kept so moving the panel never changes its depth.
            pos.z = panelsContainer.transform.position.z;

            float aspectRatio = _camera.NativeResolution.x/_camera.NativeResolution.y;

            // Only ratios between 1.76 and 1.78 count as 16:9. For 1920x1080 the ratio is about
            // 1.778, so x is clamped to [-960, 960] and y to [-140, 140].
            if (aspectRatio > 1.76 && aspectRatio < 1.78) // 16:9
            {
                pos.x = Mathf.Clamp(pos.x, -_camera.NativeResolution.x/2, _camera.NativeResolution.x/2);
                pos.y = Mathf.Clamp(pos.y, -_camera.NativeResolution.y/2 + 400, _camera.NativeResolution.y/2 - 400);
            }
            else
            {
                // For every other ratio, x also keeps a 400-unit margin from each side.
                pos.x = Mathf.Clamp(pos.x, -_camera.NativeResolution.x/2 + 400, _camera.NativeResolution.x/2 - 400);
                pos.y = Mathf.Clamp(pos.y, -_camera.NativeResolution.y/2 + 400, _camera.NativeResolution.y/2 - 400);
            }

            panelsContainer.transform.position = pos;
        }
    }
}
