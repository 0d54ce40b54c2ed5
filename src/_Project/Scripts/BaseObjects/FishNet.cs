/*
 * A fish net starts broken and becomes whole on Restore, which also sets isRestore. On snow levels
 * a matching snow overlay is swapped along with the sprite.
 */
using DG.Tweening;
using UnityEngine;

namespace TimeManagerEngine
{
    public class FishNet : BaseBuilding
    {
        #region Fields
        [SerializeField] private GameObject _snowBroken;
        [SerializeField] private GameObject _snowNormal;

        [HideInInspector] public bool isRestore = false;
        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            if (ObjectsDataManager.I.IsSnowLevel())
            {
                _snowBroken.SetActive(true);
                _snowNormal.SetActive(false);
            }
            

            spriteObject.SetSprite(objectsAtlas, "fish_net_broken");

            // Each sprite change is followed by ForceCreateCollider so the collider follows the
            // new sprite.
            spriteObject.ForceCreateCollider();
        }

        public void Restore()
        {
            spriteObject.SetSprite(objectsAtlas, "fish_net");

            spriteObject.ForceCreateCollider();

            if (ObjectsDataManager.I.IsSnowLevel())
            {
                _snowBroken.SetActive(false);
                _snowNormal.SetActive(true);
            }
            
            isRestore = true;
        }
    }
}
