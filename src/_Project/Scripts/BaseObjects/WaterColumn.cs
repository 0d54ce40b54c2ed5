/*
 * A building whose broken state comes from its level data and is undone by Restore, which also
 * clears isDestroyed.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Колодец: пожарные берут в нём воду. Разрушенный (additionalInfo_1 == 1) нужно сначала починить.
    /// </summary>
    public class WaterColumn : BaseBuilding
    {
        #region Fields
        [HideInInspector] public bool isDestroyed;
        #endregion

        public override void Init(ObjectType objType)
        {
            // This is set before base.Init, so the flag already holds during the base
            // initialization.
            isDestroyed = additionalInfo_1 == 1;

            base.Init(objType);

            if (isDestroyed)
            {
                spriteObject.SetSprite(objectsAtlas, "water_column_destroyed");
            }

            // The collider is rebuilt whether or not the destroyed sprite was set.
            spriteObject.ForceCreateCollider();
        }

        public void Restore()
        {
            // The sprite goes back to the one GetSpriteName gives for the type and both
            // additionalInfo values, not a fixed name.
            spriteObject.SetSprite(objectsAtlas, GetSpriteName(ObjectType, additionalInfo_1, additionalInfo_2));

            spriteObject.ForceCreateCollider();

            isDestroyed = false;
        }
    }
}
