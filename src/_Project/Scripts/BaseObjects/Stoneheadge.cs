/*
 * A building that starts with the broken stoneheadge sprite and switches to the whole one on
 * Restore, which also sets isRestore.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Камни Стоунхенджа (мегалиты): разрушены, пока их не восстановят.
    /// </summary>
    public class Stoneheadge : BaseBuilding
    {
        #region Fields
        [HideInInspector] public bool isRestore = false;
        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            spriteObject.SetSprite(objectsAtlas, "stoneheadge_broken");

            // The collider is rebuilt after each sprite change, here and in Restore.
            spriteObject.ForceCreateCollider();
        }

        public void Restore()
        {
            spriteObject.SetSprite(objectsAtlas, "stoneheadge");

            spriteObject.ForceCreateCollider();

            isRestore = true;
        }
    }
}
