/*
 * A building that starts with the broken statue sprite and switches to the whole one on Restore,
 * which also sets isRestore.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Статуя: разрушена, пока её не восстановят.
    /// </summary>
    public class Statue : BaseBuilding
    {
        #region Fields
        [HideInInspector] public bool isRestore = false;
        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            spriteObject.SetSprite(objectsAtlas, "statue_broken");

            // The collider is rebuilt after each sprite change, here and in Restore.
            spriteObject.ForceCreateCollider();
        }

        public void Restore()
        {
            spriteObject.SetSprite(objectsAtlas, "statue");

            spriteObject.ForceCreateCollider();

            isRestore = true;
        }
    }
}
