/// <summary>
/// Ids of the sounds and music AudioManager plays; each AudioClipEntity binds one to a clip.
/// </summary>
public enum AudioClipId
{
	music_main_menu,
	music_comics,
	music_01,
	music_02,
	music_03,
	sound_achievement_earn,
	sound_altar,
	sound_bonus_freeze,
	sound_bonus_ready,
	sound_bonus_speed,
	sound_btn_click,
	sound_claire_explore,
	soung_claire_exit,
	sound_clocking,
	sound_druid_cast,
	sound_druid_start_walk,
	sound_enemy_appear,
	sound_explosion,
	sound_farming_resources,
	sound_fireman_start_walk,
	sound_firework,
	sound_humorist_start_walk,
	sound_mission_completed,
	sound_no_enough_resources,
	sound_portal,
	sound_produce_food,
	sound_resources_picked,
	sound_task_completed,
	sound_worker_build,
	sound_worker_cut,
	sound_worker_mine,
	sound_worker_start_walk
}
