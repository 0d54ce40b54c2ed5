/*
 * A building that starts with the broken wharf sprite and switches to the whole one on Restore,
 * which also sets isRestore.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Пирс, наполовину съеденный морем, пока его не восстановят.
    /// </summary>
    public class Wharf : BaseBuilding
    {
        #region Fields
        [HideInInspector] public bool isRestore = false;
        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            spriteObject.SetSprite(objectsAtlas, "wharf_broken");

            // The collider is rebuilt after each sprite change, here and in Restore.
            spriteObject.ForceCreateCollider();
        }

        public void Restore()
        {
            spriteObject.SetSprite(objectsAtlas, "wharf");

            spriteObject.ForceCreateCollider();

            isRestore = true;
        }
    }
}
