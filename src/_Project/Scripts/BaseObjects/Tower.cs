/*
 * A building that starts with the broken signal tower sprite and switches to the whole one on
 * Restore, which also sets isRestore.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Сигнальная вышка: заброшена, пока в ней не зажгут сигнальный огонь.
    /// </summary>
    public class Tower : BaseBuilding
    {
        #region Fields
        [HideInInspector] public bool isRestore = false;
        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            spriteObject.SetSprite(objectsAtlas, "signal_tower_broken");

            // The collider is rebuilt after each sprite change, here and in Restore.
            spriteObject.ForceCreateCollider();
        }

        public void Restore()
        {
            spriteObject.SetSprite(objectsAtlas, "signal_tower");

            spriteObject.ForceCreateCollider();

            isRestore = true;
        }
    }
}
