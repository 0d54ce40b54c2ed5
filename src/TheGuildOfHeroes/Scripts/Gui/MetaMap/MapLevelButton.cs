/*
 * A level spot on the meta map that redraws itself from Player progress and MetaMapManager's
 * current level. Start hooks the tk2dUIItem click, down and up events and the manager's
 * OnMapButtonUpdate, then draws once. Pressing and releasing simply redraw. A click sets
 * CurrentLevel only for an unlocked level and then asks the manager to update all buttons. Drawing
 * picks one of three states: locked, unlocked but not current, or current.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class MapLevelButton : MonoBehaviour
    {
        public int levelNum;
        public Collider btnCollider;
        public Renderer btnRenderer;
        public tk2dSpriteCollectionData mapButtonAtlas;
        public tk2dBaseSprite buttonSprite;
        public GameObject flag;
        public GameObject starsGroup;
        public GameObject road;
        public GameObject[] stars;

        tk2dUIItem uiItem;

        void Start()
        {
            uiItem = gameObject.GetComponent<tk2dUIItem>();
            uiItem.OnClick += HandleOnClick;
            uiItem.OnDown += HandleOnDown;
            uiItem.OnUp += HandleOnRelease;
            MetaMapManager.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;
            HandleOnMapButtonUpdate();
        }

        void HandleOnRelease()
        {
            HandleOnMapButtonUpdate();
        }

        void HandleOnDown()
        {
            HandleOnMapButtonUpdate();
        }

        void HandleOnClick()
        {
            if (Player.Instance.MaxAvailableLevel >= levelNum)
            {
                Player.Instance.CurrentLevel = levelNum;
            }
            MetaMapManager.Instance.UpdateButtons();
        }

        public void HandleOnMapButtonUpdate()
        {
            Player player = Player.Instance;
            // Locked: spot_1 with no flag or stars.
            if (player.MaxAvailableLevel < this.levelNum)
            {
                this.buttonSprite.SetSprite(this.mapButtonAtlas, "spot_1");
                this.flag.SetActive(false);
                this.starsGroup.SetActive(false);
            }
            else
            {
                if (MetaMapManager.I.GetCurrentLevel() != this.levelNum)
                {
                    // levelStars is indexed by levelNum - 1, so levelNum must be 1 or more and
                    // within the array. Three or more stars give spot_5, two give spot_4, one
                    // gives spot_3, and zero or a negative count gives spot_2.
                    if (player.levelStars[this.levelNum - 1] >= 3)
                    {
                        this.buttonSprite.SetSprite(this.mapButtonAtlas, "spot_5");
                    } 
                    else if (player.levelStars[this.levelNum - 1] == 2)
                    {
                        this.buttonSprite.SetSprite(this.mapButtonAtlas, "spot_4");
                    }
                    else if (player.levelStars[this.levelNum - 1] == 1)
                    {
                        this.buttonSprite.SetSprite(this.mapButtonAtlas, "spot_3");
                    }
                    else
                    {
                        this.buttonSprite.SetSprite(this.mapButtonAtlas, "spot_2");
                    }

                    this.flag.SetActive(false);
                    this.starsGroup.SetActive(false);
                }
                else
                {
                    // The shared select effect is moved onto whichever button is drawn as current.
                    MetaMapManager.Instance.selectEffect.transform.position = transform.position;
                    this.buttonSprite.SetSprite(this.mapButtonAtlas, "spot_2");
                    // Stars with index below the star count are lit. For example, 2 stars on a
                    // button with 3 star objects lights stars[0] and stars[1].
                    for (int j = 0; j < this.stars.Length; j++)
                    {
                        if (j < player.levelStars[this.levelNum - 1])
                        {
                            this.stars[j].SetActive(true);
                        }
                        else
                        {
                            this.stars[j].SetActive(false);
                        }
                    }
                    this.flag.SetActive(true);
                    // A negative star count hides the whole group. Zero shows the group with every
                    // star off.
                    if (player.levelStars[this.levelNum - 1] < 0)
                    {
                        this.starsGroup.SetActive(false);
                    }
                    else
                    {
                        this.starsGroup.SetActive(true);
                    }
                }
            }
        }
    }
}
