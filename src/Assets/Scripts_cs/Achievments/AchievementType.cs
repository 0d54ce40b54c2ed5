/*
 * Holds 25 achievements; Player sizes a new profile's achievements array by this enum's value
 * count, so each member's position is its slot.
 */
namespace TimeManagerEngine
{
	/// <summary>
	/// The achievements; each indexes Player.achievements.
	/// </summary>
	public enum AchievementType
	{
		Architect,
		Argonaut,
		Artifact01,
		Artifact02,
		Bulldozer,
		Cartographer,
		Collector,
		Digger,
		Expert01,
		Expert02,
		Expert03,
		FathersDaughter,
		Fearless,
		FifthSeed,
		Gardener,
		Hunter,
		Knight,
		Mage,
		Patrol,
		Pilot,
		Pupil,
		Scorpions,
		Tempered,
		TreasureHunter,
		Wizard
	}
}
