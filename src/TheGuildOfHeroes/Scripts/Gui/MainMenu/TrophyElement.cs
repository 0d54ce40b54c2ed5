/*
 * A trophy icon that draws its sprite from its TrophyType and shows a description popup while
 * pressed. Init stores the type and redraws it. The down handler passes this element and
 * offsetDirection to achievementDescription.Show. The up handler hides the popup again, so the
 * popup is visible only while the press lasts.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class TrophyElement : MonoBehaviour
    {
        public AchievementDescription achievementDescription;
        /// <summary>
        /// Passed to the description popup unchanged along with this element. It defaults to 1.
        /// </summary>
        public float offsetDirection = 1f;

        public TrophyType type;
        public tk2dSpriteCollectionData trophieAtlas;
        public tk2dBaseSprite trophieSprite;

        /// <summary>
        /// Appended to the type name when choosing the sprite. UpdateGraphics resets it on every
        /// redraw.
        /// </summary>
        private string suffix = "";

        public void Init(TrophyType val)
        {
            this.type = val;
            UpdateGraphics();
        }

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
            this.suffix = "";

            // Each of the eleven cases makes the same call. this.type + this.suffix uses the
            // enum's ToString, so the sprite name begins with the member name, such as Ring. A
            // TrophyType value outside these cases leaves the current sprite unchanged.
            switch (this.type)
            {
                case TrophyType.Armor:
                    this.trophieSprite.SetSprite(this.trophieAtlas, this.type + this.suffix);
                    break;
                case TrophyType.Crown:
                    this.trophieSprite.SetSprite(this.trophieAtlas, this.type + this.suffix);
                    break;
                case TrophyType.Cup:
                    this.trophieSprite.SetSprite(this.trophieAtlas, this.type + this.suffix);
                    break;
                case TrophyType.Mantle:
                    this.trophieSprite.SetSprite(this.trophieAtlas, this.type + this.suffix);
                    break;
                case TrophyType.Map:
                    this.trophieSprite.SetSprite(this.trophieAtlas, this.type + this.suffix);
                    break;
                case TrophyType.Mirror:
                    this.trophieSprite.SetSprite(this.trophieAtlas, this.type + this.suffix);
                    break;
                case TrophyType.Necklace:
                    this.trophieSprite.SetSprite(this.trophieAtlas, this.type + this.suffix);
                    break;
                case TrophyType.Ring:
                    this.trophieSprite.SetSprite(this.trophieAtlas, this.type + this.suffix);
                    break;
                case TrophyType.Sphere:
                    this.trophieSprite.SetSprite(this.trophieAtlas, this.type + this.suffix);
                    break;
                case TrophyType.Sword:
                    this.trophieSprite.SetSprite(this.trophieAtlas, this.type + this.suffix);
                    break;
                case TrophyType.Wand:
                    this.trophieSprite.SetSprite(this.trophieAtlas, this.type + this.suffix);
                    break;
            }
        }
    }
} 
