/*
 * Sorts ObjectType values into families such as houses, production buildings, obstacles, resources
 * and epic builds. It also gives a duration for each ActionType, steps a building to its next
 * upgrade level, and maps object, task, achievement and trophy enums to key strings. Everything is
 * static and the class keeps no state of its own. The only outside state it reads is
 * BoostsManager.I, for the excavation time, and EpicBuildingsController.Instance, for epic
 * building text. Predicates build on each other, so renaming or reordering ObjectType members can
 * change several results at once.
 */
using System;

namespace TimeManagerEngine
{
    /// <summary>
    /// The class has no fields, so each answer is worked out again on every call from the argument.
    /// In two places it also reads singleton state. Calls can therefore come in any order, and the
    /// same arguments give the same results as long as that singleton state has not changed.
    /// </summary>
    public static class GameConsts
    {
        /// <summary>
        /// Returns a fixed duration for each listed action by switching on the enum. The values are
        /// float literals, so 0.1f for taking a resource keeps its fraction and whole numbers are
        /// widened to float. The unit is whatever the caller's timer uses, because nothing here
        /// converts it.
        /// </summary>
        public static float GetActionTime(ActionType act)
        {
            switch (act)
            {
                case ActionType.Act_Obj_Build:
                    return 5;
                case ActionType.Act_Obj_Upgrade:
                    return 5;
                case ActionType.Act_Obj_Work:
                    return 3;
                case ActionType.Act_Obj_Demolish:
                    return 5;
                case ActionType.Act_Res_Take:
                    // Taking a resource is by far the shortest listed action. Every other listed
                    // action takes at least 3.
                    return 0.1f;
                case ActionType.Act_Obst_Remove:
                    return 3;
                case ActionType.Act_Obj_SpeedUpProduction:
                    return 20;
                case ActionType.Act_Chest_Excavation:
                    // This is the only case that depends on runtime state. The base of 10 is
                    // divided by the digging speed coefficient read from the BoostsManager
                    // singleton on every call, so a coefficient of 2 gives 5 and a coefficient of
                    // 1 keeps 10. BoostsManager.I must be set before an excavation time is asked
                    // for.
                    return 10 / BoostsManager.I.DiggingSpeedCoeff;
                case ActionType.Act_Chest_Open:
                    return 10;
                case ActionType.Act_Explore_Ruin:
                    return 5;
            }
            // Any action not listed above, including any member later added to ActionType, gets a
            // duration of zero rather than an error, so callers cannot tell an unlisted action
            // from an instant one.
            return 0;
        }

        /// <summary>
        /// True only for the single building place type. GetUpgradeType returns Obj_None for it,
        /// and ObjectTypeToInfoName returns an empty key for it.
        /// </summary>
        public static bool IsBuildingPlace(ObjectType objType)
        {
            return objType == ObjectType.Obj_BuildingPlace;
        }
        public static bool IsHouse(ObjectType objType)
        {            
            // Compares the enum's underlying values, so this relies on Obj_House01 to Obj_House03
            // being declared next to each other and in that order. Any member placed between them
            // in ObjectType would also count as a house, and reordering the enum would change the
            // result.
            return objType >= ObjectType.Obj_House01 && objType <= ObjectType.Obj_House03;
        }
        /// <summary>
        /// Unlike IsHouse, the fireman, wizard and humorist checks list each level explicitly, so
        /// they do not depend on the declaration order of ObjectType.
        /// </summary>
        public static bool IsFiremanHouse(ObjectType objType)
        {
            return objType == ObjectType.Obj_FiremanHouse01 ||
                   objType == ObjectType.Obj_FiremanHouse02 ||
                   objType == ObjectType.Obj_FiremanHouse03;
        }
        public static bool IsWizardHouse(ObjectType objType)
        {
            return objType == ObjectType.Obj_WizardHouse01 ||
                   objType == ObjectType.Obj_WizardHouse02 ||
                   objType == ObjectType.Obj_WizardHouse03;
        }
        public static bool IsHumoristHouse(ObjectType objType)
        {
            return objType == ObjectType.Obj_HumoristHouse01 ||
                   objType == ObjectType.Obj_HumoristHouse02 ||
                   objType == ObjectType.Obj_HumoristHouse03;
        }

        public static bool IsMill(ObjectType objType)
        {
            // Uses the same range test as IsHouse. The mill, sawmill, quarry and mine checks each
            // need their three levels declared next to each other in ObjectType.
            return objType >= ObjectType.Obj_Mill01 && objType <= ObjectType.Obj_Mill03;
        }
        public static bool IsSawmill(ObjectType objType)
        {
            return objType >= ObjectType.Obj_Sawmill01 && objType <= ObjectType.Obj_Sawmill03;
        }
        public static bool IsQuarry(ObjectType objType)
        {
            return objType >= ObjectType.Obj_Quarry01 && objType <= ObjectType.Obj_Quarry03;
        }
        public static bool IsMine(ObjectType objType)
        {
            return objType >= ObjectType.Obj_Mine01 && objType <= ObjectType.Obj_Mine03;
        }
        /// <summary>
        /// The four farm types are listed one by one. GetUpgradeType sends every one of them to
        /// Obj_Farm01 instead of stepping the number.
        /// </summary>
        public static bool IsFarm(ObjectType objType)
        {
            return objType == ObjectType.Obj_Farm01
                || objType == ObjectType.Obj_Farm02
                || objType == ObjectType.Obj_Farm03
                || objType == ObjectType.Obj_Farm04;
        }
        /// <summary>
        /// Combines the obstacle family checks with IsEpicBuild, so anything counted as an epic
        /// build is also an obstacle here. That includes Res_Crown, Res_Key, Obj_ConcertHall and
        /// Obj_Castle, even though their names carry other prefixes.
        /// </summary>
        public static bool IsObstacle(ObjectType objType)
        {
            return IsObst_Bridge(objType) ||
                IsObst_Pit(objType) ||
                IsObst_Stone(objType) ||
                IsObst_Swamp(objType) ||
                IsObst_Wood(objType) ||
                IsObst_Sleepyhead(objType) ||
                IsObst_Troll(objType) ||
                IsObst_Waterlily(objType) ||
                IsObst_Fern(objType) ||
                IsObst_Kraken(objType) ||
                IsEpicBuild(objType);
        }
        /// <summary>
        /// Decides by the enum member's name rather than by its value. Any member whose name starts
        /// with "Res_" counts as a resource, except Res_Crown and Res_Key, which IsEpicBuild counts
        /// instead.
        /// </summary>
        public static bool IsResource(ObjectType objType)
        {
            // The two excluded names are compared as exact, case-sensitive strings. Renaming
            // either member in ObjectType would make it count as a resource again without any
            // compile error.
            if (objType.ToString() == "Res_Crown" || objType.ToString() == "Res_Key")
                return false;
            
            // Enum ToString gives the member name for a defined value. For a value with no named
            // member it gives the number as text, which never starts with "Res_", so such values
            // return false.
            return objType.ToString().StartsWith("Res_");
        }

        /// <summary>
        /// The key is a Res_ member, yet IsResource excludes it and IsEpicBuild, which calls this
        /// check, includes it.
        /// </summary>
        internal static bool IsKey(ObjectType objType)
        {
            return objType == ObjectType.Res_Key;
        }
        /// <summary>
        /// True for the listed epic types, which come from three prefixes: mostly Obst_ members,
        /// plus Res_Crown, Res_Key, Obj_ConcertHall and Obj_Castle. IsObstacle includes this whole
        /// set, so adding a case here also makes that type an obstacle.
        /// </summary>
        internal static bool IsEpicBuild(ObjectType objType)
        {
            return IsAircraft(objType) ||
                IsBeacon(objType) ||
                IsBigwood(objType) ||
                IsGlider(objType) ||
                IsGong(objType) ||
                IsGreatwall(objType) ||
                IsHelicopter(objType) ||
                IsHermitage(objType) ||
                IsHospital(objType) ||
                IsConcertHall(objType) ||
                IsHourglass(objType) ||
                IsIceboulder(objType) ||
                IsMartialarts(objType) ||
                IsOffroad(objType) ||
                IsPandastatue(objType) ||
                IsRedchest(objType) ||
                IsSupport(objType) ||
                IsShelter(objType) ||
                IsCrown(objType) ||
                IsKey(objType) ||
                IsCastle(objType) ||
                IsFiord(objType) ||
                IsTreeHouse(objType);
        }
        /// <summary>
        /// Each of these internal predicates tests one exact member, and IsEpicBuild combines them.
        /// Being internal, they can be called directly only from within the same assembly.
        /// </summary>
        internal static bool IsAircraft(ObjectType objType)
        {
            return objType == ObjectType.Obst_Aircraft;
        }
        internal static bool IsBeacon(ObjectType objType)
        {
            return objType == ObjectType.Obst_Beacon;
        }
        internal static bool IsBigwood(ObjectType objType)
        {
            return objType == ObjectType.Obst_Bigwood;
        }
        internal static bool IsGlider(ObjectType objType)
        {
            return objType == ObjectType.Obst_Glider;
        }
        internal static bool IsGong(ObjectType objType)
        {
            return objType == ObjectType.Obst_Gong;
        }
        internal static bool IsGreatwall(ObjectType objType)
        {
            return objType == ObjectType.Obst_Greatwall;
        }
        internal static bool IsHelicopter(ObjectType objType)
        {
            return objType == ObjectType.Obst_Helicopter;
        }
        /// <summary>
        /// Makes the same comparison as the public IsObst_Kraken. IsObstacle reaches the kraken
        /// through IsObst_Kraken, and IsEpicBuild calls neither of them.
        /// </summary>
        internal static bool IsKraken(ObjectType objType)
        {
            return objType == ObjectType.Obst_Kraken;
        }
        internal static bool IsHermitage(ObjectType objType)
        {
            return objType == ObjectType.Obst_Hermitage;
        }
        internal static bool IsHospital(ObjectType objType)
        {
            return objType == ObjectType.Obst_Hospital;
        }
        /// <summary>
        /// Unlike its neighbours, this tests an Obj_ member. Through IsEpicBuild, a concert hall
        /// therefore counts as an epic build and as an obstacle.
        /// </summary>
        internal static bool IsConcertHall(ObjectType objType)
        {
            return objType == ObjectType.Obj_ConcertHall;
        }
        internal static bool IsHourglass(ObjectType objType)
        {
            return objType == ObjectType.Obst_Hourglass;
        }
        internal static bool IsIceboulder(ObjectType objType)
        {
            return objType == ObjectType.Obst_Iceboulder;
        }
        internal static bool IsMartialarts(ObjectType objType)
        {
            return objType == ObjectType.Obst_Martialarts;
        }
        internal static bool IsOffroad(ObjectType objType)
        {
            return objType == ObjectType.Obst_Offroad;
        }
        internal static bool IsFiord(ObjectType objType)
        {
            return objType == ObjectType.Obst_Fiord;
        }
        internal static bool IsTreeHouse(ObjectType objType)
        {
            return objType == ObjectType.Obst_Treehouse;
        }
        internal static bool IsPandastatue(ObjectType objType)
        {
            return objType == ObjectType.Obst_Pandastatue;
        }
        internal static bool IsRedchest(ObjectType objType)
        {
            return objType == ObjectType.Obst_Redchest;
        }
        internal static bool IsSupport(ObjectType objType)
        {
            return objType == ObjectType.Obst_Support;
        }
        internal static bool IsShelter(ObjectType objType)
        {
            return objType == ObjectType.Obst_Shelter;
        }
        /// <summary>
        /// Each resource predicate below tests one exact Res_ member, while IsResource covers the
        /// whole Res_ family by name.
        /// </summary>
        public static bool IsFood(ObjectType objType)
        {
            return objType == ObjectType.Res_Food;
        }
        /// <summary>
        /// In this class it is called from IsEpicBuild. The crown is kept out of IsResource by that
        /// method's name check.
        /// </summary>
        internal static bool IsCrown(ObjectType objType)
        {
            return objType == ObjectType.Res_Crown;
        }
        public static bool IsWood(ObjectType objType)
        {
            return objType == ObjectType.Res_Wood;
        }
        public static bool IsStone(ObjectType objType)
        {
            return objType == ObjectType.Res_Stone;
        }
        public static bool IsGem(ObjectType objType)
        {
            return objType == ObjectType.Res_Gem;
        }
        public static bool IsMap(ObjectType objType)
        {
            return objType == ObjectType.Res_Map;
        }
        /// <summary>
        /// These public family checks are used by IsObstacle. Bridges have four levels, stone,
        /// wood, swamp and pit have three each, and fern has one. All are matched by explicit
        /// equality, so enum order does not matter to them.
        /// </summary>
        public static bool IsObst_Bridge(ObjectType objType)
        {
            return objType == ObjectType.Obst_Bridge01 ||
                   objType == ObjectType.Obst_Bridge02 ||
                   objType == ObjectType.Obst_Bridge03 ||
                   objType == ObjectType.Obst_Bridge04;
        }
        public static bool IsObst_Fern(ObjectType objType)
        {
            return objType == ObjectType.Obst_Fern01;
        }
        public static bool IsObst_Kraken(ObjectType objType)
        {
            return objType == ObjectType.Obst_Kraken;
        }
        public static bool IsObst_Waterlily(ObjectType objType)
        {
            return objType == ObjectType.Obst_Waterlily;
        }
        public static bool IsObst_Stone(ObjectType objType)
        {
            return objType == ObjectType.Obst_Stone01 ||
                   objType == ObjectType.Obst_Stone02 ||
                   objType == ObjectType.Obst_Stone03;
        }
        public static bool IsObst_Wood(ObjectType objType)
        {
            return objType == ObjectType.Obst_Wood01 ||
                   objType == ObjectType.Obst_Wood02 ||
                   objType == ObjectType.Obst_Wood03;
        }
        public static bool IsObst_Swamp(ObjectType objType)
        {
            return objType == ObjectType.Obst_Swamp01 ||
                   objType == ObjectType.Obst_Swamp02 ||
                   objType == ObjectType.Obst_Swamp03;
        }
        public static bool IsObst_Pit(ObjectType objType)
        {
            return objType == ObjectType.Obst_Pit01 ||
                   objType == ObjectType.Obst_Pit02 ||
                   objType == ObjectType.Obst_Pit03;
        }

        /// <summary>
        /// Each goal-object predicate tests one Obj_ member. None of them is upgradable, so
        /// GetUpgradeType returns Obj_None for all of them.
        /// </summary>
        public static bool IsDeadTree(ObjectType objType)
        {
            return objType == ObjectType.Obj_DeadTree;
        }
        public static bool IsGardenTree(ObjectType objType)
        {
            return objType == ObjectType.Obj_GardenTree;
        }
        public static bool IsStoneheadge(ObjectType objType)
        {
            return objType == ObjectType.Obj_Stoneheadge;
        }
        public static bool IsMagicTree(ObjectType objType)
        {
            return objType == ObjectType.Obj_MagicTree;
        }
        public static bool IsObst_Bees(ObjectType objType)
        {
            return objType == ObjectType.Obst_Bees;
        }
        public static bool IsBeeHives(ObjectType objType)
        {
            return objType == ObjectType.Obj_Behives;
        }
        public static bool IsFishNet(ObjectType objType)
        {
            return objType == ObjectType.Obj_FishNet;
        }
        public static bool IsTower(ObjectType objType)
        {
            return objType == ObjectType.Obj_Tower;
        }
        /// <summary>
        /// The castle also appears in IsEpicBuild, so it counts as an obstacle. Even so,
        /// ObjectTypeToInfoName gives it a fixed key instead of looking it up among the epic
        /// buildings.
        /// </summary>
        public static bool IsCastle(ObjectType objType)
        {
            return objType == ObjectType.Obj_Castle;
        }
        public static bool IsStatue(ObjectType objType)
        {
            return objType == ObjectType.Obj_Statue;
        }
        public static bool IsWharf(ObjectType objType)
        {
            return objType == ObjectType.Obj_Wharf;
        }
        /// <summary>
        /// Makes the same comparison as IsObst_Waterlily.
        /// </summary>
        public static bool IsWaterlily(ObjectType objType)
        {
            return objType == ObjectType.Obst_Waterlily;
        }
        public static bool IsPortal(ObjectType objType)
        {
            return objType == ObjectType.Obj_Portal;
        }
        public static bool IsCableway(ObjectType objType)
        {
            return objType == ObjectType.Obj_Cableway;
        }
        public static bool IsAltar(ObjectType objType)
        {
            return objType == ObjectType.Obj_Altar;
        }
        public static bool IsWaterColumn(ObjectType objType)
        {
            return objType == ObjectType.Obj_WaterColumn;
        }

        /// <summary>
        /// Groups the four range-based families, so it shares their need for contiguous enum
        /// members. GetUpgradeType uses it to let mills, mines, quarries and sawmills go on to the
        /// level stepping.
        /// </summary>
        public static bool IsProductionBuilding(ObjectType objType)
        {
            return IsMill(objType)
                || IsMine(objType)
                || IsQuarry(objType)
                || IsSawmill(objType);
        }
        /// <summary>
        /// The hall has its own key in ObjectTypeToInfoName but belongs to no upgradable family, so
        /// GetUpgradeType returns Obj_None for it.
        /// </summary>
        public static bool IsHall(ObjectType objType)
        {
            return objType == ObjectType.Obj_Hall;
        }

        /// <summary>
        /// Tests the kObject_Enemy_ members, which are separate from the Obj_Chest_ types matched
        /// by IsResourceChest.
        /// </summary>
        public static bool IsGremlin(ObjectType objType)
        {
            return objType == ObjectType.kObject_Enemy_Gremlin;
        }
        public static bool IsChest(ObjectType objType)
        {
            return objType == ObjectType.kObject_Enemy_Chest;
        }
        /// <summary>
        /// Matches five Obj_Chest_ types by explicit equality. kObject_Enemy_Chest is not among
        /// them and is matched only by IsChest.
        /// </summary>
        public static bool IsResourceChest(ObjectType objType)
        {
            return objType == ObjectType.Obj_Chest_Artifact ||
                objType == ObjectType.Obj_Chest_Food ||
                objType == ObjectType.Obj_Chest_Gem ||
                objType == ObjectType.Obj_Chest_Stone ||
                objType == ObjectType.Obj_Chest_Wood;

        }
        public static bool IsObst_Sleepyhead(ObjectType objType)
        {
            return objType == ObjectType.Obst_Slepyhead;
        }
        public static bool IsObst_Troll(ObjectType objType)
        {
            return objType == ObjectType.Obst_Troll;
        }
        
        /// <summary>
        /// Returns the next level of an upgradable building, or Obj_None when the type cannot be
        /// upgraded or has no next level. It works on the member's name: the last two characters
        /// are read as the current level, increased by one, padded back to two digits and looked up
        /// as a member name. For example, Obj_Mine01 gives "01", then 2, then Obj_Mine02.
        /// </summary>
        public static ObjectType GetUpgradeType(ObjectType type)
        {
            // Farms are handled before any name parsing. Every farm type, including Obj_Farm04,
            // returns Obj_Farm01, so farms are never stepped by number.
            if (IsFarm(type))
                return ObjectType.Obj_Farm01;
            // Only houses, fireman, wizard and humorist houses and production buildings go on to
            // the name parsing. Every other type, including building places, obstacles and the
            // hall, returns Obj_None here.
            if (!IsHouse(type) && 
                !IsFiremanHouse(type) && 
                !IsWizardHouse(type) && 
                !IsProductionBuilding(type) &&
                !IsHumoristHouse(type) )
                return ObjectType.Obj_None;

            // Works on the text of the name, so the numeric values of the members play no part in
            // finding the next level. Only the naming pattern matters.
            var objTypeStr = type.ToString();
            // Takes the last two characters as the level, so the name must end in a two-digit
            // number such as "03". The remaining prefix is kept in newTypeStr to build the new
            // name.
            var numStr = objTypeStr.Substring(objTypeStr.Length - 2, 2);
            var newTypeStr = objTypeStr.Substring(0, objTypeStr.Length - 2);

            int num = 0;
            // If the last two characters do not parse as an integer, there is no level to step,
            // and Obj_None is returned instead of throwing.
            if (!Int32.TryParse(numStr, out num))
                return ObjectType.Obj_None;

            // Starts as Obj_None, so a missing next level falls through to this value.
            var ret = ObjectType.Obj_None;
            num++;
            
            // Formatting with "D2" keeps the two-digit width, so level 3 becomes "04" and level 9
            // becomes "10", which matches names such as Obj_House02.
            var newTypeStrWithNumber = newTypeStr + num.ToString("D2");
            // Enum.IsDefined with a string looks for a member with that exact name. Stepping past
            // the top level, for example from Obj_House03 to "Obj_House04", therefore returns
            // Obj_None unless such a member exists. Checking first also keeps Enum.Parse from
            // throwing on an unknown name.
            if (Enum.IsDefined(typeof(ObjectType), newTypeStrWithNumber))
            {
                ret = (ObjectType)Enum.Parse(typeof(ObjectType), newTypeStrWithNumber);
            }

            return ret;
        }
        /// <summary>
        /// Returns the value it is given unchanged, so no conversion of stored object type numbers
        /// happens here.
        /// </summary>
        public static int UpdateObjType(int oldObjType)
        {
            return oldObjType;
        }
        /// <summary>
        /// Maps an object type to a key string through one switch. Most cases return a literal. The
        /// epic building cases call GetEpicInfoName instead, which reads the current level's text
        /// from EpicBuildingsController and can return null. Types that are not listed, among them
        /// epic builds such as Obst_Aircraft and Obst_Hourglass, get the empty string.
        /// </summary>
        public static string ObjectTypeToInfoName(ObjectType objType)
        {
            switch (objType)
            {
                    
                // The building place is listed explicitly with an empty key, the same value that
                // the default path returns.
                case ObjectType.Obj_BuildingPlace:
                {
                    return "";
                }
                case ObjectType.Obj_Hall:
                {
                    return "game_hnt_market";
                }
                // Each house, wizard, fireman, humorist and production building level has its own
                // key, and the level number appears as the final two digits of the key.
                case ObjectType.Obj_House01:
                {
                    return "game_hnt_build01_upgrade01";
                }
                case ObjectType.Obj_House02:
                {
                    return "game_hnt_build01_upgrade02";
                }
                case ObjectType.Obj_House03:
                {
                    return "game_hnt_build01_upgrade03";
                }
                case ObjectType.Obj_WizardHouse01:
                {
                    return "game_hnt_build02_upgrade01";
                }
                case ObjectType.Obj_WizardHouse02:
                {
                    return "game_hnt_build02_upgrade02";
                }
                case ObjectType.Obj_WizardHouse03:
                {
                    return "game_hnt_build02_upgrade03";
                }
                case ObjectType.Obj_FiremanHouse01:
                {
                    return "game_hnt_build03_upgrade01";
                }
                case ObjectType.Obj_FiremanHouse02:
                {
                    return "game_hnt_build03_upgrade02";
                }
                case ObjectType.Obj_FiremanHouse03:
                {
                    return "game_hnt_build03_upgrade03";
                }
                case ObjectType.Obj_HumoristHouse01:
                {
                    return "game_gnt_build09_upgrade01";
                }
                case ObjectType.Obj_HumoristHouse02:
                {
                    return "game_gnt_build09_upgrade02";
                }
                case ObjectType.Obj_HumoristHouse03:
                {
                    return "game_gnt_build09_upgrade03";
                }
                case ObjectType.Obj_Mill01:
                {
                    return "game_hnt_build04_upgrade01";
                }
                case ObjectType.Obj_Mill02:
                {
                    return "game_hnt_build04_upgrade02";
                }
                case ObjectType.Obj_Mill03:
                {
                    return "game_hnt_build04_upgrade03";
                }
                case ObjectType.Obj_Sawmill01:
                {
                    return "game_hnt_build05_upgrade01";
                }
                case ObjectType.Obj_Sawmill02:
                {
                    return "game_hnt_build05_upgrade02";
                }
                case ObjectType.Obj_Sawmill03:
                {
                    return "game_hnt_build05_upgrade03";
                }
                case ObjectType.Obj_Quarry01:
                {
                    return "game_hnt_build06_upgrade01";
                }
                case ObjectType.Obj_Quarry02:
                {
                    return "game_hnt_build06_upgrade02";
                }
                case ObjectType.Obj_Quarry03:
                {
                    return "game_hnt_build06_upgrade03";
                }
                case ObjectType.Obj_Mine01:
                {
                    return "game_hnt_build07_upgrade01";
                }
                case ObjectType.Obj_Mine02:
                {
                    return "game_hnt_build07_upgrade02";
                }
                case ObjectType.Obj_Mine03:
                {
                    return "game_hnt_build07_upgrade03";
                }
                // Each of the four farm types has its own key, even though GetUpgradeType treats
                // them all as one upgrade target.
                case ObjectType.Obj_Farm01:
                {
                    return "game_hnt_build_area08";
                }
                case ObjectType.Obj_Farm02:
                {
                    return "game_hnt_build08_version01";
                }
                case ObjectType.Obj_Farm03:
                {
                    return "game_hnt_build08_version02";
                }
                case ObjectType.Obj_Farm04:
                {
                    return "game_hnt_build08_version03";
                }
                case ObjectType.Obj_DeadTree:
                {
                    return "game_hnt_goal_object01";
                }
                case ObjectType.Obj_GardenTree:
                {
                    return "game_hnt_goal_object02";
                }
                case ObjectType.Obj_Stoneheadge:
                {
                    return "game_hnt_goal_object03";
                }
                case ObjectType.Obj_WaterColumn:
                {
                    return "game_hnt_goal_object04";
                }
                case ObjectType.Obj_MagicTree:
                {
                    return "game_hnt_goal_object05";
                }
                case ObjectType.Obj_Behives:
                {
                    return "game_hnt_goal_object06";
                }
                case ObjectType.Obj_FishNet:
                {
                    return "game_hnt_goal_object07";
                }
                case ObjectType.Obj_Tower:
                {
                    return "game_hnt_goal_object08";
                }
                    
                    
                case ObjectType.Obj_Wharf:
                {
                    return "game_hnt_goal_object11";
                }
                case ObjectType.Obj_Portal:
                {
                    return "game_hnt_portal";
                }
                case ObjectType.Obj_Altar:
                {
                    return "game_hnt_altar";
                }

                // ------------------ Obstacles
                case ObjectType.Obst_Waterlily:
                {
                    return "game_hnt_obstacle07";
                }
                case ObjectType.Obst_Kraken:
                {
                    return "game_hnt_obstacle06";
                }
                case ObjectType.Obst_Bees:
                {
                    return "game_hnt_obstacle05";
                }
                    
                // Each level of a stone, wood, swamp or pit obstacle maps to its own key, while
                // each bridge level uses a key without an upgrade suffix.
                case ObjectType.Obst_Stone01:
                {
                    return "game_hnt_resourceobstacle01_upgrade01";
                }
                case ObjectType.Obst_Stone02:
                {
                    return "game_hnt_resourceobstacle01_upgrade02";
                }
                case ObjectType.Obst_Stone03:
                {
                    return "game_hnt_resourceobstacle01_upgrade03";
                }
                case ObjectType.Obst_Wood01:
                {
                    return "game_hnt_resourceobstacle02_upgrade01";
                }
                case ObjectType.Obst_Wood02:
                {
                    return "game_hnt_resourceobstacle02_upgrade02";
                }
                case ObjectType.Obst_Wood03:
                {
                    return "game_hnt_resourceobstacle02_upgrade03";
                }
                case ObjectType.Obst_Swamp01:
                {
                    return "game_hnt_obstacle01_upgrade01";
                }
                case ObjectType.Obst_Swamp02:
                {
                    return "game_hnt_obstacle01_upgrade02";
                }
                case ObjectType.Obst_Swamp03:
                {
                    return "game_hnt_obstacle01_upgrade03";
                }
                case ObjectType.Obst_Pit01:
                {
                    return "game_hnt_obstacle02_upgrade01";
                }
                case ObjectType.Obst_Pit02:
                {
                    return "game_hnt_obstacle02_upgrade02";
                }
                case ObjectType.Obst_Pit03:
                {
                    return "game_hnt_obstacle02_upgrade03";
                }
                case ObjectType.Obst_Bridge01:
                {
                    return "game_hnt_obstacle01";
                }
                case ObjectType.Obst_Bridge02:
                {
                    return "game_hnt_obstacle02";
                }
                case ObjectType.Obst_Bridge03:
                {
                    return "game_hnt_obstacle03";
                }
                case ObjectType.Obst_Bridge04:
                {
                    return "game_hnt_obstacle04";
                }
                    // ------------------------ Resources
                case ObjectType.Res_Food:
                {
                    return "game_hnt_resources01";
                }
                case ObjectType.Res_Wood:
                {
                    return "game_hnt_resources02";
                }
                case ObjectType.Res_Stone:
                {
                    return "game_hnt_resources03";
                }
                case ObjectType.Res_Gem:
                {
                    return "game_hnt_resources04";
                }
                case ObjectType.Res_Map:
                {
                    return "game_hnt_resources05";
                }
                case ObjectType.Obj_Statue:
                {
                    return "game_hnt_goal_object12";
                }
                case ObjectType.Obj_Cableway:
                {
                    return "game_hnt_monorail";
                }
                    
                case ObjectType.Obst_Troll:
                {
                    return "game_hnt_obstacle08";
                }
                case ObjectType.Obst_Slepyhead:
                {
                    return "game_hnt_obstacle09";
                }
                // The castle returns a literal key here even though IsEpicBuild includes it, so
                // its text does not depend on the current level.
                case ObjectType.Obj_Castle:
                {
                    return "game_hnt_goal_object10";
                }
                // From here on, each case passes the type to GetEpicInfoName. The returned text
                // then comes from the epic building list for the current level, and it is null
                // when the list has no entry for the type. This is the only path in the switch
                // that can return null.
                case ObjectType.Res_Crown:
                    {
                        return GetEpicInfoName(objType);
                    }
                    
                case ObjectType.Res_Key:
                    {
                        return GetEpicInfoName(objType);
                    }
                case ObjectType.Obst_Hospital:
                    {
                        return GetEpicInfoName(objType);
                    }
                case ObjectType.Obj_ConcertHall:
                    {
                        return GetEpicInfoName(objType);
                    }
                case ObjectType.Obst_Beacon:
                    {
                        return GetEpicInfoName(objType);

                    }
                case ObjectType.Obst_Glider:
                    {
                        return GetEpicInfoName(objType);

                    }
                case ObjectType.Obst_Greatwall:
                    {
                        return GetEpicInfoName(objType);

                    }
                case ObjectType.Obst_Helicopter:
                    {
                        return GetEpicInfoName(objType);

                    }
                
                case ObjectType.Obst_Iceboulder:
                    {
                        return GetEpicInfoName(objType);

                    }
                case ObjectType.Obst_Redchest:
                    {
                        return GetEpicInfoName(objType);

                    }
                case ObjectType.Obst_Shelter:
                    {
                        return GetEpicInfoName(objType);

                    }
                case ObjectType.Obst_Treehouse:
                    {
                        return GetEpicInfoName(objType);

                    }
                case ObjectType.Obst_Fiord:
                    {
                        return GetEpicInfoName(objType);

                    }
                case ObjectType.Obst_Gong:
                    {
                        return GetEpicInfoName(objType);
                    }
                
                case ObjectType.Obst_Offroad:
                    {
                        return GetEpicInfoName(objType);

                    }
                case ObjectType.Obst_Support:
                    {
                        return GetEpicInfoName(objType);

                    }
            }
            // This is the default for every type not matched above. Unknown or unlisted types get
            // an empty string rather than null.
            return "";
        }

        /// <summary>
        /// Scans the epic building list in order and returns the text of the first entry whose
        /// ObjectType matches, indexing LocalizedText with the controller's CurrentLevel. Returns
        /// null when no entry matches.
        /// </summary>
        private static string GetEpicInfoName(ObjectType objectType)
        {
            // Reads the singleton on each call, so EpicBuildingsController.Instance and its
            // EpicBuildingList must already be set up. The result follows whichever level is
            // current when the method is called.
            EpicBuildingsController controller = EpicBuildingsController.Instance;
            foreach (EpicBuildingCopy copy in controller.EpicBuildingList.EpicBuildings)
            {
                // Only the first match counts, so if the list holds two entries for one type, the
                // later one is never used.
                if(copy.ObjectType == objectType)
                    return copy.LocalizedText[controller.CurrentLevel];
            }
            // Null, not an empty string, marks a type with no entry. ObjectTypeToInfoName passes
            // it through unchanged.
            return null;
        }

        /// <summary>
        /// Casts the stored integer straight to TaskType without a range check. A number with no
        /// matching member reaches no case and yields an empty string.
        /// </summary>
        public static string TaskToString(int task)
        {
            return TaskToString((TaskType)task);
        }
        /// <summary>
        /// Maps each task type to a goal key through one switch. The key numbers do not always
        /// follow the order of the cases: drive_away_kraken, remove_troll and restore_castle, for
        /// example, are out of sequence. Read each key from its own case rather than from its
        /// neighbours.
        /// </summary>
        public static string TaskToString(TaskType task)
        {
            switch (task)
            {
                case TaskType.gather_food:
                {
                    return "goal_txt_goal01";
                }
                case TaskType.gather_wood:
                {
                    return "goal_txt_goal02";
                }
                case TaskType.gather_stone:
                {
                    return "goal_txt_goal03";
                }
                case TaskType.gather_gem:
                {
                    return "goal_txt_goal04";
                }
                    
                // For each building family the three level tasks appear in order, and their keys
                // are consecutive numbers.
                case TaskType.build_worker_house01:
                {
                    return "goal_txt_goal05";
                }
                case TaskType.build_worker_house02:
                {
                    return "goal_txt_goal06";
                }
                case TaskType.build_worker_house03:
                {
                    return "goal_txt_goal07";
                }

                case TaskType.build_wizard_house01:
                {
                    return "goal_txt_goal08";
                }
                case TaskType.build_wizard_house02:
                {
                    return "goal_txt_goal09";
                }
                case TaskType.build_wizard_house03:
                {
                    return "goal_txt_goal10";
                }
                    
                case TaskType.build_fireman_house01:
                {
                    return "goal_txt_goal11";
                }
                case TaskType.build_fireman_house02:
                {
                    return "goal_txt_goal12";
                }
                case TaskType.build_fireman_house03:
                {
                    return "goal_txt_goal13";
                }

                case TaskType.build_mill01:
                {
                    return "goal_txt_goal14";
                }
                case TaskType.build_mill02:
                {
                    return "goal_txt_goal15";
                }
                case TaskType.build_mill03:
                {
                    return "goal_txt_goal16";
                }
                    
                case TaskType.build_sawmill01:
                {
                    return "goal_txt_goal17";
                }
                case TaskType.build_sawmill02:
                {
                    return "goal_txt_goal18";
                }
                case TaskType.build_sawmill03:
                {
                    return "goal_txt_goal19";
                }
                    
                case TaskType.build_quarry01:
                {
                    return "goal_txt_goal20";
                }
                case TaskType.build_quarry02:
                {
                    return "goal_txt_goal21";
                }
                case TaskType.build_quarry03:
                {
                    return "goal_txt_goal22";
                }
                    
                case TaskType.build_mine01:
                {
                    return "goal_txt_goal23";
                }
                case TaskType.build_mine02:
                {
                    return "goal_txt_goal24";
                }
                case TaskType.build_mine03:
                {
                    return "goal_txt_goal25";
                }
                    
                case TaskType.remove_stone:
                {
                    return "goal_txt_goal26";
                }
                case TaskType.remove_wood:
                {
                    return "goal_txt_goal27";
                }
                case TaskType.remove_swamp:
                {
                    return "goal_txt_goal28";
                }
                case TaskType.remove_pit:
                {
                    return "goal_txt_goal29";
                }
                case TaskType.build_bridge:
                {
                    return "goal_txt_goal30";
                }
                case TaskType.move_big_stone:
                {
                    return "goal_txt_goal31";
                }
                    
                case TaskType.take_seed:
                {
                    return "goal_txt_goal32";
                }
                case TaskType.restore_beehive:
                {
                    return "goal_txt_goal33";
                }
                case TaskType.enable_portal:
                {
                    return "goal_txt_goal34";
                }
                case TaskType.restore_wharf:
                {
                    return "goal_txt_goal35";
                }
                case TaskType.feed_fire:
                {
                    return "goal_txt_goal36";
                }
                    
                // The eight tree-planting tasks take consecutive keys, with the unnumbered
                // plant_tree first.
                case TaskType.plant_tree:
                {
                    return "goal_txt_goal37";
                }
                case TaskType.plant_tree01:
                {
                    return "goal_txt_goal38";
                }
                case TaskType.plant_tree02:
                {
                    return "goal_txt_goal39";
                }
                case TaskType.plant_tree03:
                {
                    return "goal_txt_goal40";
                }
                case TaskType.plant_tree04:
                {
                    return "goal_txt_goal41";
                }
                case TaskType.plant_tree05:
                {
                    return "goal_txt_goal42";
                }
                case TaskType.plant_tree06:
                {
                    return "goal_txt_goal43";
                }
                case TaskType.plant_tree07:
                {
                    return "goal_txt_goal44";
                }
                    
                case TaskType.restore_tree:
                {
                    return "goal_txt_goal45";
                }
                case TaskType.plant_waterlily:
                {
                    return "goal_txt_goal46";
                }
                case TaskType.drive_away_kraken:
                {
                    return "goal_txt_goal58";
                }
                case TaskType.build_megalith:
                {
                    return "goal_txt_goal47";
                }
                case TaskType.restore_farm:
                {
                    return "goal_txt_goal48";
                }
                case TaskType.burn_signal_fire:
                {
                    return "goal_txt_goal49";
                }
                case TaskType.restore_net:
                {
                    return "goal_txt_goal51";
                }
                case TaskType.restore_lotus:
                {
                    return "goal_txt_goal52";
                }
                case TaskType.restore_altar:
                {
                    return "goal_txt_goal53";
                }
                case TaskType.plant_big_tree:
                {
                    return "goal_txt_goal54";
                }
                case TaskType.restore_well:
                {
                    return "goal_txt_goal55";
                }
                case TaskType.set_table:
                {
                    return "goal_txt_goal56";
                }
                case TaskType.turn_on_scene:
                {
                    return "goal_txt_goal57";
                }
                case TaskType.build_statue:
                {
                    return "goal_txt_goal60";
                }
                case TaskType.build_cableway:
                {
                    return "goal_txt_goal61";
                }
                case TaskType.remove_troll:
                {
                    return "goal_txt_goal59";
                }
                case TaskType.restore_castle:
                {
                    return "goal_txt_goal50";
                }
                case TaskType.build_humorist_house01:
                {
                    return "goal_txt_goal62";
                }
                case TaskType.build_humorist_house02:
                {
                    return "goal_txt_goal63";
                }
                case TaskType.build_humorist_house03:
                {
                    return "goal_txt_goal64";
                }                    
                case TaskType.gather_key:
                    {
                        return "goal_txt_goal65";
                    }
                case TaskType.gather_crown:
                    {
                        return "goal_txt_goal66";
                    }
                // The gather tasks for epic builds take mostly consecutive keys, but concert hall,
                // fiord and treehouse come after the two drive_away tasks in key order.
                case TaskType.gather_aircraft:
                    {
                        return "goal_txt_goal67";
                    }
                case TaskType.gather_beacon:
                    {
                        return "goal_txt_goal68";

                    }
                case TaskType.gather_bigwood:
                    {
                        return "goal_txt_goal69";

                    }
                case TaskType.gather_glider:
                    {
                        return "goal_txt_goal70";

                    }
                case TaskType.gather_gong:
                    {
                        return "goal_txt_goal71";

                    }
                case TaskType.gather_greatwall:
                    {
                        return "goal_txt_goal72";

                    }
                case TaskType.gather_helicopter:
                    {
                        return "goal_txt_goal73";

                    }
                case TaskType.gather_hermitage:
                    {
                        return "goal_txt_goal74";

                    }
                case TaskType.gather_hospital:
                    {
                        return "goal_txt_goal75";

                    }
                case TaskType.gather_hourglass:
                    {
                        return "goal_txt_goal76";

                    }
                case TaskType.gather_iceboulder:
                    {
                        return "goal_txt_goal77";

                    }
                case TaskType.gather_martialarts:
                    {
                        return "goal_txt_goal78";

                    }
                case TaskType.gather_offroad:
                    {
                        return "goal_txt_goal79";

                    }
                case TaskType.gather_pandastatue:
                    {
                        return "goal_txt_goal80";

                    }
                case TaskType.gather_redchest:
                    {
                        return "goal_txt_goal81";

                    }
                case TaskType.gather_shelter:
                    {
                        return "goal_txt_goal82"; 

                    }
                case TaskType.gather_support:
                    {
                        return "goal_txt_goal83";

                    }
                case TaskType.gather_fiord:
                    {
                        return "goal_txt_goal87";

                    }
                case TaskType.gather_treehouse:
                    {
                        return "goal_txt_goal88";

                    }
               case TaskType.gather_concerthall:
                    {
                        return "goal_txt_goal86";

                    }  
                case TaskType.drive_away_mammoth:
                    {
                        return "goal_txt_goal84";

                    }  
                case TaskType.drive_away_dinosaur:
                    {
                        return "goal_txt_goal85";

                    }
                case TaskType.gather_chest:
                    {
                        return "goal_txt_goal89";
                    }
            }

            // Unlisted tasks return an empty string, never null.
            return "";
        }
        /// <summary>
        /// The integer overload casts to AchievementType, not TrophyType. Trophy strings can be
        /// reached only through the TrophyType overload.
        /// </summary>
        public static void GetTrophieStrings(int type, out string title, out string body)
        {
            GetTrophieStrings((AchievementType)type, out title, out body);
        }
        /// <summary>
        /// Fills a title key and a body key for each achievement. Each pair shares a stem and
        /// differs only in its name or description suffix.
        /// </summary>
        public static void GetTrophieStrings(AchievementType type, out string title, out string body)
        {
            // Both outputs are set before the switch so that C# sees them as definitely assigned.
            // An achievement with no case therefore returns two empty strings.
            title = "";
            body = "";
            
            switch (type)
            {
                case AchievementType.Architect:
                {
                    title = "achievements_txt_goal06_name";
                    body = "achievements_txt_goal06_description";
                    break;
                }
                case AchievementType.Argonaut:
                {
                    title = "achievements_txt_area02_name";
                    body = "achievements_txt_area02_description";
                    break;
                }
                case AchievementType.Artifact01:
                {
                    title = "achievements_txt_artifacts_name";
                    body = "achievements_txt_artifacts_description";
                    break;
                }
                case AchievementType.Artifact02:
                {
                    title = "achievements_txt_allartifacts_name";
                    body = "achievements_txt_allartifacts_description";
                    break;
                }
                case AchievementType.Bulldozer:
                {
                    title = "achievements_txt_bonus02_name";
                    body = "achievements_txt_bonus02_description";
                    break;
                }
                case AchievementType.Cartographer:
                {
                    title = "achievements_txt_map_name";
                    body = "achievements_txt_map_description";
                    break;
                }
                case AchievementType.Collector:
                {
                    title = "achievements_txt_bonus03_name";
                    body = "achievements_txt_bonus03_description";
                    break;
                }
                case AchievementType.Digger:
                {
                    title = "achievements_txt_bonus04_name";
                    body = "achievements_txt_bonus04_description";
                    break;
                }
                case AchievementType.Expert01:
                {
                    title = "achievements_txt_stars01_name";
                    body = "achievements_txt_stars01_description";
                    break;
                }
                case AchievementType.Expert02:
                {
                    title = "achievements_txt_stars02_name";
                    body = "achievements_txt_stars02_description";
                    break;
                }
                case AchievementType.Expert03:
                {
                    title = "achievements_txt_stars03_name";
                    body = "achievements_txt_stars03_description";
                    break;
                }
                case AchievementType.FathersDaughter:
                {
                    title = "achievements_txt_finishgame_name";
                    body = "achievements_txt_finishgame_description";
                    break;
                }
                case AchievementType.Fearless:
                {
                    title = "achievements_txt_skeleton_name";
                    body = "achievements_txt_skeleton_description";
                    break;
                }
                case AchievementType.FifthSeed:
                {
                    title = "achievements_txt_mission07_name";
                    body = "achievements_txt_mission07_description";
                    break;
                }
                case AchievementType.Gardener:
                {
                    title = "achievements_txt_goal02_name";
                    body = "achievements_txt_goal02_description";
                    break;
                }
                case AchievementType.Hunter:
                {
                    title = "achievements_txt_hunter_name";
                    body = "achievements_txt_hunter_description";
                    break;
                }
                case AchievementType.Knight:
                {
                    title = "achievements_txt_area03_name";
                    body = "achievements_txt_area03_description";
                    break;
                }
                case AchievementType.Mage:
                {
                    title = "achievements_txt_allbonuses_name";
                    body = "achievements_txt_allbonuses_description";
                    break;
                }
                case AchievementType.Patrol:
                {
                    title = "achievements_txt_goal07_name";
                    body = "achievements_txt_goal07_description";
                    break;
                }
                case AchievementType.Pilot:
                {
                    title = "achievements_txt_airbus_name";
                    body = "achievements_txt_airbus_description";
                    break;
                }
                case AchievementType.Pupil:
                {
                    title = "achievements_txt_bonus01_name";
                    body = "achievements_txt_bonus01_description";
                    break;
                }
                case AchievementType.Scorpions:
                {
                    title = "achievements_txt_scorpion_name";
                    body = "achievements_txt_scorpion_description";
                    break;
                }
                case AchievementType.Tempered:
                {
                    title = "achievements_txt_area01_name";
                    body = "achievements_txt_area01_description";
                    break;
                }
                case AchievementType.TreasureHunter:
                {
                    title = "achievements_txt_chest_name";
                    body = "achievements_txt_chest_description";
                    break;
                }
                case AchievementType.Wizard:
                {
                    title = "achievements_txt_goal08_name";
                    body = "achievements_txt_goal08_description";
                    break;
                }
            }
        }

        /// <summary>
        /// For each listed trophy only the title receives a key, and the body is always left empty.
        /// </summary>
        public static void GetTrophieStrings(TrophyType type, out string title, out string body)
        {
            // Uses the same defaults as the achievement overload, so an unlisted trophy yields two
            // empty strings.
            title = "";
            body = "";
            
            switch (type)
            {
                case TrophyType.Armor:
                {
                    title = "artifacts_txt_art03_header";
                    body = "";
                    break;
                }
                case TrophyType.Crown:
                {
                    title = "artifacts_txt_art09_header";
                    body = "";
                    break;
                }
                case TrophyType.Cup:
                {
                    title = "artifacts_txt_art10_header";
                    body = "";
                    break;
                }
                case TrophyType.Mantle:
                {
                    title = "artifacts_txt_art11_header";
                    body = "";
                    break;
                }
                case TrophyType.Map:
                {
                    title = "artifacts_txt_art07_header";
                    body = "";
                    break;
                }
                case TrophyType.Mirror:
                {
                    title = "artifacts_txt_art04_header";
                    body = "";
                    break;
                }
                case TrophyType.Necklace:
                {
                    title = "artifacts_txt_art05_header";
                    body = "";
                    break;
                }
                case TrophyType.Ring:
                {
                    title = "artifacts_txt_art02_header";
                    body = "";
                    break;
                }
                case TrophyType.Sphere:
                {
                    title = "artifacts_txt_art01_header";
                    body = "";
                    break;
                }
                case TrophyType.Sword:
                {
                    title = "artifacts_txt_art06_header";
                    body = "";
                    break;
                }
                case TrophyType.Wand:
                {
                    title = "artifacts_txt_art08_header";
                    body = "";
                    break;
                }
            }
        }
    }
}
