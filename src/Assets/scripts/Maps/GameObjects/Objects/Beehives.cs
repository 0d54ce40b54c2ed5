/*
 * Beehive building that picks its animator colour and sprite from additionalInfo_2 (1 to 3) and
 * starts out showing its destroyed sprite. Restore waits one second, switches to the intact
 * sprite, plays GetBird and sets isRestore.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Beehives : BaseBuilding
    {
        [SerializeField] private Animator _animator;

        [SerializeField] private RuntimeAnimatorController _blueAnimator;

        [SerializeField] private RuntimeAnimatorController _greenAnimator;

        [SerializeField] private RuntimeAnimatorController _redAnimator;

        [HideInInspector] public bool isRestore = false;

        //1 - Синий
        //2 - Зелёный
        //3 - Красный
        
        public override void Init(ObjectType objType)
        {
            // Other values of additionalInfo_2 leave the animator controller assigned in the scene
            // unchanged.
            base.Init(objType);
            Debug.Log("Beehives " + additionalInfo_2, this);
            switch (additionalInfo_2)
            {
                case 1:
                    _animator.runtimeAnimatorController = _blueAnimator;
                    break;
                case 2:
                    _animator.runtimeAnimatorController = _greenAnimator;
                    break;
                case 3:
                    _animator.runtimeAnimatorController = _redAnimator;
                    break;
            }
            
            
            // The sprite name is built from the colour number, so the atlas needs a destroyed and
            // an intact sprite for each value used.
            spriteObject.SetSprite(objectsAtlas, "beehive_" + additionalInfo_2 + "_destroy");
            _animator.Play("Idle");
        }

        public void Restore()
        {
            StartCoroutine(GetBird());
        }

        private IEnumerator GetBird()
        {
            // Waits one second before the sprite swap and animation.
            yield return new WaitForSeconds(1f);
            spriteObject.SetSprite(objectsAtlas, "beehive_" + additionalInfo_2);
            _animator.Play("GetBird");
            isRestore = true;
        }
    }
}
