/*
 * Defines the integer-backed enums for the game's data model. ObjectType names map objects such as
 * buildings, obstacles, resources and chests. ResourceType names stock and worker kinds. TaskType
 * names jobs. TrophyType names spell-book pages, and the last enum names text truncation styles.
 * ObjectType and TaskType set explicit, out-of-order numbers with gaps, so a member's value cannot
 * be inferred from its position. ResourceType and TrophyType count up from zero and end with a
 * sentinel member.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
//醫院裡目前的種類 
public enum ObjectType
{
    /// <summary>
    /// Zero is the default value of any ObjectType field or array slot, so an unassigned object
    /// reads as Obj_None.
    /// </summary>
    Obj_None = 0,

    Obj_BuildingPlace = 1,
    Obj_Hall = 2,
	Obj_House01 = 3,
	Obj_House02 = 4,
	Obj_House03 = 5,
	
	Obj_WizardHouse01 = 6,
	Obj_WizardHouse02 = 7,
	Obj_WizardHouse03 = 8,

	Obj_FiremanHouse01 = 9,
	Obj_FiremanHouse02 = 10,
	Obj_FiremanHouse03 = 11,

	Obj_Mill01 = 12,
	Obj_Mill02 = 13,
	Obj_Mill03 = 14,
	
	Obj_Sawmill01 = 15,
	Obj_Sawmill02 = 16,
	Obj_Sawmill03 = 17,

	Obj_Quarry01 = 18,
	Obj_Quarry02 = 19,
	Obj_Quarry03 = 20,
	
	Obj_Mine01 = 21,
	Obj_Mine02 = 22,
	Obj_Mine03 = 23,

	/// <summary>
	/// Numbering jumps from 23 to 43 because 24–42 go to the stone, wood, swamp, pit and bridge
	/// obstacles and the resources declared further down. A new member needs a number checked
	/// against the whole enum, since C# accepts two members with the same value without error.
	/// </summary>
	Obj_Farm01 = 43,
	Obj_Farm02 = 44,
	Obj_Farm03 = 45,
    Obj_Farm04 = 46,
	
	Obj_DeadTree = 47,
	Obj_GardenTree = 48,
	Obj_Stoneheadge = 49,
	
	Obj_WaterColumn = 50,
	Obj_MagicTree = 51, 
	Obj_Behives = 52,
	
	Obj_FishNet = 56,
	Obj_Tower = 58,
	Obj_Wharf = 59,
	Obj_Portal = 61,
	
	Obj_Altar = 62,
	Obst_Convert = 63,
    //障礙物
	//道路障礙物
	Obst_Bees = 53,

	/// <summary>
	/// The obstacle groups fill 24–38, between the mine levels (21–23) and the resources (39–42),
	/// even though they are declared after higher values.
	/// </summary>
	Obst_Stone01 = 24,
	Obst_Stone02 = 25,
	Obst_Stone03 = 26, 

	Obst_Wood01 = 27,
	Obst_Wood02 = 28,
	Obst_Wood03 = 29, 
	
	Obst_Swamp01 = 30,
	Obst_Swamp02 = 31,
	Obst_Swamp03 = 32,
	
	Obst_Pit01 = 33,
	Obst_Pit02 = 34,
	Obst_Pit03 = 35,

	Obst_Bridge01 = 36,
	Obst_Bridge02 = 37,
	Obst_Bridge03 = 38, 
	Obst_Bridge04 = 55,
	
	Obst_Waterlily = 60,
	
	Obst_Kraken = 97,
	
	//敵人障礙物
	kObject_Enemy_Gremlin = 54, 

	Obst_Slepyhead = 57,

	//資源
	Res_Food = 39,
	/// <summary>
	/// These resource values (39–42) differ from ResourceType's members of the same name. For
	/// example, ObjectType.Res_Wood is 40 while ResourceType.Res_Wood is 1, so casting one enum to
	/// the other does not preserve names.
	/// </summary>
	Res_Wood = 40,
	Res_Stone = 41,
	Res_Gem = 42,

	Obj_Statue = 67,
	Obst_Troll = 68, 
	Obj_Cableway = 69,
	
	Obj_HumoristHouse01 = 70,
	Obj_HumoristHouse02 = 71,
	Obj_HumoristHouse03 = 72,
	kObject_Enemy_Chest = 73,
	Obj_Castle = 74,
	Obst_Fern01 = 75,
	//寶箱建築
	Obj_Chest_Artifact = 99,
	Obj_Chest_Wood = 100,
	Obj_Chest_Gem = 101,
	Obj_Chest_Stone = 102,
	Obj_Chest_Food = 103,
	
	Res_Map = 104,
	Obj_Claire = 105,
	
	//Bingo系列
	Res_Key = 76,
	Res_Crown = 77,
	Obst_Aircraft = 78, 
	Obst_Beacon = 79,
	Obst_Bigwood = 80,
	Obst_Glider = 81,
	Obst_Gong = 82,
	Obst_Greatwall = 83,
	Obst_Helicopter = 84,
	Obst_Hermitage = 85,
	Obst_Hospital = 86,
	Obst_Hourglass = 87,
	Obst_Iceboulder = 88, 
	Obst_Martialarts = 89,
	Obst_Offroad = 90,
	Obst_Pandastatue = 91,
	Obst_Redchest = 92,
	Obst_Support = 94,
	Obst_Shelter = 93,
	Obj_ConcertHall = 96, 
	Obst_Treehouse = 95,
	Obst_Fiord = 98,
	/// <summary>
	/// Obj_MaxIndex is one above the highest value in use (Obj_Claire at 105). Some numbers below
	/// it are unused, for example 64–66 between Obst_Convert and Obj_Statue.
	/// </summary>
	Obj_MaxIndex = 106
}
public enum ResourceType
{
	/// <summary>
	/// Members after this one get implicit values counting up by one, so inserting a member shifts
	/// every later value.
	/// </summary>
	Res_Food = 0,
	Res_Wood,
	Res_Stone,
	Res_Gem,
	Res_Map,
	//治療者
	Res_Worker, 
	//消防隊員
	Res_Fireman, 
	//魔法師 
	Res_Wizard,
	//詼諧者
	Res_Humorist,
	//國王的鑰匙
	Res_Key,
	//國王的皇冠
	Res_Crown, 
	//克蕾兒
	Res_Claire,
	
	/// <summary>
	/// Equals 12, the number of members before it, so it can serve as a count or array length while
	/// members stay implicitly numbered.
	/// </summary>
	Res_MaxIndex
}

// 任務類型
public enum TaskType
{
	NONE = 0,
	gather_food = 1,
	gather_wood = 2,
	gather_stone = 3,
	gather_gem = 4,
	//======================== 新村落 Village01 ==================================//
	//======================== 建造建築 ==================================//
	build_worker_house01 = 5, // 治療者小屋
	build_worker_house02 = 6, // 治療者屋
	build_worker_house03 = 7, // 治療者塔
	build_wizard_house01 = 8, // 魔法師小屋
	build_wizard_house02 = 9, // 魔法師屋
	build_wizard_house03 = 10, // 魔法師塔
	build_fireman_house01 = 11, // 消防隊小屋
	build_fireman_house02 = 12, // 消防隊屋
	build_fireman_house03 = 13, // 消防隊塔
	build_mill01 = 14, // 水車小屋
	build_mill02 = 15, // 水車
	build_mill03 = 16, // 水車場
	build_sawmill01 = 17, // 木材場
	build_sawmill02 = 18, // 木材工坊
	build_sawmill03 = 19, // 木材工廠
	build_quarry01 = 20, // 石材場
	build_quarry02 = 21, // 石材工坊
	build_quarry03 = 22, // 石材工廠
	build_mine01 = 23, // 寶石場
	build_mine02 = 24, // 寶石工坊
	build_mine03 = 25, // 寶石工廠
	//======================== 移除障礙物 ==================================//
	remove_stone = 26,
	remove_wood = 27,
	remove_swamp = 28,
	remove_pit = 29,
	build_bridge = 30,
	
	//======================== 三新村落 Village03 ==================================//
	//======================== 移動障礙物 ==================================//
	move_big_stone = 31,
	//======================== 取得種子 ==================================//
	take_seed = 32,
	restore_beehive = 33,
	enable_portal = 34,
	restore_wharf = 35,
	//======================== 詼諧者 ==================================//
	feed_fire = 36,
	plant_tree = 37,//種植靈木
	/// <summary>
	/// The seven plant_tree variants have negative values below NONE. A loop that counts from NONE
	/// up to MAX never reaches them.
	/// </summary>
	plant_tree01 = -1,
	plant_tree02 = -2,
	plant_tree03 = -3,
	plant_tree04 = -4,
	plant_tree05 = -5,
	plant_tree06 = -6,
	plant_tree07 = -7,
	/// <summary>
	/// Values 38–44 are left unused here, so TaskType values are not contiguous either.
	/// </summary>
	restore_tree = 45,
	plant_waterlily = 46,
	build_megalith = 47,
	restore_farm = 48,
	//======================== 消防隊員 ==================================//
	burn_signal_fire = 49,
	//======================== 漁網 ==================================//
	restore_net = 50,
	//======================== 蓮花 ==================================//
	restore_lotus = 51,
	restore_altar = 52,
	plant_big_tree = 53,//種植高大靈木
	//======================== 魔法師 ==================================//
	restore_well = 54,
	set_table = 55,
	turn_on_scene = 56,
	build_statue = 57,
	build_cableway = 58,
	remove_troll = 59,
	restore_castle = 60,
	//======================== 詼諧者(二) ==================================//
	build_humorist_house01 = 61, 
	build_humorist_house02 = 62, 
	build_humorist_house03 = 63, 
	//======================== Bingo系列 ==================================//
	gather_key = 64,
	gather_crown = 65,
	gather_aircraft = 66,
	gather_beacon = 67,
	gather_bigwood = 68,
	gather_glider = 69,
	gather_gong = 70,
	gather_greatwall = 71,
	gather_helicopter = 72,
	gather_hermitage = 73,
	gather_hospital = 74,
	gather_hourglass = 75,
	gather_iceboulder = 76,
	gather_martialarts = 77,
	gather_offroad = 78,
	gather_pandastatue = 79,
	gather_redchest = 80,
	gather_support = 81,
	gather_shelter = 82,
	drive_away_mammoth = 83,
	drive_away_dinosaur = 84,
	drive_away_kraken = 85,
	gather_treehouse = 86,
	gather_concerthall = 87,
	gather_fiord = 88,
	gather_chest = 89,
	
	/// <summary>
	/// MAX is one past gather_chest (89), the highest task value.
	/// </summary>
	MAX = 90
}

//魔法書頁面
public enum TrophyType
{
	//圓球
	Sphere,
	//邪靈劍帽
	Ring,
	//鎧甲
	Armor,
	//魔鏡
	Mirror,
	//魔力項鍊
	Necklace,
	//邪靈劍
	Sword, 
	//魔力地圖
	Map,
	//魔法杖
	Wand, 
	//皇冠
	Crown,
	//提人杯
	Cup, 
	//霸主的外衣
	Mantle,
	//數量
	Max
}


/// <summary>
/// Values run implicitly from 0, so kNone is also the default when no style is set.
/// </summary>
public enum tk2dTrancateStyle
{
	kNone,
	kTrancateLeft,
	kTrancateCenter,
	kTrancateRight,
}
}
