/*
 * Bee swarm map object that takes the animator colour and the sprite from additionalInfo_2, the
 * same way as the beehive. HideBees plays the fly-away animation.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Bees : BaseMapObject
    {
        [SerializeField] private Animator _animator;

        [SerializeField] private RuntimeAnimatorController _blueAnimator;

        [SerializeField] private RuntimeAnimatorController _greenAnimator;

        [SerializeField] private RuntimeAnimatorController _redAnimator;

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            // Moves the animator 10 down on z relative to its current position, so every Init call
            // moves it again.
            _animator.gameObject.transform.position += new Vector3(0, 0, -10);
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

            _animator.Play("Idle");
            spriteObject.SetSprite(objectsAtlas, "bees_" + additionalInfo_2);
        }

        public void HideBees()
        {
            Debug.Log("HIde bird");
            // Does nothing if the animator reference is gone.
            if (_animator == null) return;
            _animator.Play("FlyAway");
        }
    }
}
