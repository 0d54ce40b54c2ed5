/*
 * A holiday scene keeps its initial sprite until Restore switches it to the lit sprite, rebuilds
 * the collider, sets isRestore and turns on every object in lights.
 */
using DG.Tweening;
using UnityEngine;

namespace TimeManagerEngine
{
    public class HolidayScene : BaseBuilding
    {
        #region Fields
        [HideInInspector] public bool isRestore = false;

        [SerializeField] private GameObject[] lights;
        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            spriteObject.ForceCreateCollider();
        }

        public void Restore()
        {
            spriteObject.SetSprite(objectsAtlas, "holiday_scene_on");

            spriteObject.ForceCreateCollider();

            isRestore = true;
            foreach(GameObject go in lights)
            {
                go.SetActive(true);
            }
        }
    }
}
