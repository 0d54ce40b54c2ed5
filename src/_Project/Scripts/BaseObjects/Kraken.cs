/*
 * A kraken map object whose removal is animated. DeInit plays the Death animation, disables the
 * collider and leaves its path point; 1.5 seconds later ActivateBridge hides the animated object
 * and shows the mesh renderer. PlayDeathAnim also disables the collider and UI item, spawns
 * butterflies after 0.1 seconds and starts the same bridge step.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Kraken : BaseMapObject
    {
        #region Fields
        [SerializeField] private MeshRenderer render;        
        [SerializeField] private Animator _animator;
        private Coroutine _bridgeCoroutine;
        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
        }

        void PlayNextClip(tk2dSpriteAnimator _animator, tk2dSpriteAnimationClip _clip)
        {
        }

        public void PlayDeathAnim()
        {
            GetComponent<Collider>().enabled = false;
            uiItem.enabled = false;
            StartCoroutine(DeathEffect(0.1f));
            _bridgeCoroutine = StartCoroutine(ActivateBridge());
        }

        /// <summary>
        /// Skips base.DeInit and returns true in every case. The achievement is recorded before the
        /// animation starts, and _bridgeCoroutine holds whichever bridge coroutine was started
        /// last.
        /// </summary>
        public override bool DeInit(bool destroy, float destroyDelay)
        {
            AchievementManager.I.GetAchievement(this);
            
            _animator.Play("Death");
            
            _bridgeCoroutine = StartCoroutine(ActivateBridge());
            
            gameObject.GetComponent<Collider>().enabled = false;
            
            if(objectPathPoint != null)
            {
                objectPathPoint.PointObjects.Remove(this);
            }

            return true;
            
        }

        IEnumerator ActivateBridge()
        {
            yield return new WaitForSeconds(1.5f);
            _animator.gameObject.SetActive(false);
            render.enabled = true;
            StopCoroutine(_bridgeCoroutine);
        }

        IEnumerator DeathEffect(float delay)
        {
            yield return new WaitForSeconds(delay);
            EffectManager.I.CreateEffect(EffectType.kEffect_Butterflies, transform.position, null);
        }
    }
}
