/*
 * Shows one achievement's trophy sprite, redrawn on enable and on Init. It uses the "_dis" variant
 * while the player's count for this type is below 1. Pressing the button shows the shared
 * description tooltip on the side given by offsetDirection, and releasing it hides the tooltip.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
	public class AchievementElement : MonoBehaviour
	{
		public AchievementDescription achievementDescription;
		public AchievementType type;

		public tk2dSpriteCollectionData trophieAtlas;
		public tk2dBaseSprite trophieSprite;

		public float offsetDirection = 1; // up

		private string suffix = "";

		private void OnEnable()
		{
			UpdateGraphics();
		}

		/// <summary>
		/// Lets a list assign the type after creation and redraw immediately, without waiting for
		/// OnEnable.
		/// </summary>
		public void Init(AchievementType val)
		{
			type = val;
			UpdateGraphics();
		}

		/// <summary>
		/// Press and release form a pair: the tooltip stays only while the button is held.
		/// </summary>
		public void OnButtonAchievement_Down()
		{
			achievementDescription.Show(this, offsetDirection);
		}

		public void OnButtonAchievement_Up()
		{
			achievementDescription.Hide();
		}

		private void UpdateGraphics()
		{
			suffix = "";
			// Player.achievements is indexed by the enum's integer value. A Hunter entry with
			// count 0 gets "hunter_dis", and one with count 1 or more gets "hunter".
			if (Player.Instance.achievements[(int)type] < 1)
			{
				suffix = "_dis";
			}

			// Sprite names are the lowercase, underscore-separated form of the type. A type with
			// no case keeps the previous sprite.
			switch (type)
			{
				case AchievementType.Architect:
					trophieSprite.SetSprite(trophieAtlas, "architect" + suffix);
					break;
				case AchievementType.Argonaut:
					trophieSprite.SetSprite(trophieAtlas, "argonaut" + suffix);
					break;
				case AchievementType.Artifact01:
					trophieSprite.SetSprite(trophieAtlas, "artifact01" + suffix);
					break;
				case AchievementType.Artifact02:
					trophieSprite.SetSprite(trophieAtlas, "artifact02" + suffix);
					break;
				case AchievementType.Bulldozer:
					trophieSprite.SetSprite(trophieAtlas, "bulldozer" + suffix);
					break;
				case AchievementType.Cartographer:
					trophieSprite.SetSprite(trophieAtlas, "cartographer" + suffix);
					break;
				case AchievementType.Collector:
					trophieSprite.SetSprite(trophieAtlas, "collector" + suffix);
					break;
				case AchievementType.Digger:
					trophieSprite.SetSprite(trophieAtlas, "digger" + suffix);
					break;
				case AchievementType.Expert01:
					trophieSprite.SetSprite(trophieAtlas, "expert01" + suffix);
					break;
				case AchievementType.Expert02:
					trophieSprite.SetSprite(trophieAtlas, "expert02" + suffix);
					break;
				case AchievementType.Expert03:
					trophieSprite.SetSprite(trophieAtlas, "expert03" + suffix);
					break;
				case AchievementType.FathersDaughter:
					trophieSprite.SetSprite(trophieAtlas, "fathers_daughter" + suffix);
					break;
				case AchievementType.Fearless:
					trophieSprite.SetSprite(trophieAtlas, "fearless" + suffix);
					break;
				case AchievementType.FifthSeed:
					trophieSprite.SetSprite(trophieAtlas, "fifth_seed" + suffix);
					break;
				case AchievementType.Gardener:
					trophieSprite.SetSprite(trophieAtlas, "gardener" + suffix);
					break;
				case AchievementType.Hunter:
					trophieSprite.SetSprite(trophieAtlas, "hunter" + suffix);
					break;
				case AchievementType.Knight:
					trophieSprite.SetSprite(trophieAtlas, "knight" + suffix);
					break;
				case AchievementType.Mage:
					trophieSprite.SetSprite(trophieAtlas, "mage" + suffix);
					break;
				case AchievementType.Patrol:
					trophieSprite.SetSprite(trophieAtlas, "patrol" + suffix);
					break;
				case AchievementType.Pilot:
					trophieSprite.SetSprite(trophieAtlas, "pilot" + suffix);
					break;
				case AchievementType.Pupil:
					trophieSprite.SetSprite(trophieAtlas, "pupil" + suffix);
					break;
				case AchievementType.Scorpions:
					trophieSprite.SetSprite(trophieAtlas, "scorpions" + suffix);
					break;
				case AchievementType.Tempered:
					trophieSprite.SetSprite(trophieAtlas, "tempered" + suffix);
					break;
				case AchievementType.TreasureHunter:
					trophieSprite.SetSprite(trophieAtlas, "treasure_hunter" + suffix);
					break;
				case AchievementType.Wizard:
					trophieSprite.SetSprite(trophieAtlas, "wizard" + suffix);
					break;
				default:
					break;
			}
		}
	}
}
