using DG.Tweening;
using UnityEngine;

namespace TimeManagerEngine
{
    public class MagicTree : BaseBuilding
    {
        #region Fields
        [HideInInspector] public bool isRestore = false;
        #endregion

        /// <summary>
        /// Starts as a bed sprite. Restore swaps to the first tree sprite and sets isRestore.
        /// </summary>
        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            spriteObject.SetSprite(objectsAtlas, "magic_tree_bed");
        }

        public void Restore()
        {
            spriteObject.SetSprite(objectsAtlas, "magic_tree_1");

            isRestore = true;
        }
    }
}
