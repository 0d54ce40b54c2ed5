/*
 * A map object that can play its Death state and, when deinitialized, is passed to the achievement
 * manager.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Sleepyhead : BaseMapObject
    {
        #region Fields
        public Animator animator;
        #endregion

        public void PlayDeathAnim()
        {
            GetComponent<Collider>().enabled = false;
            uiItem.enabled = false;
            animator.Play("Death");
        }

        /// <summary>
        /// The achievement check runs before the base deinitialization.
        /// </summary>
        public override bool DeInit(bool destroy, float destroyDelay)
        {
            AchievementManager.I.GetAchievement(this);

            return base.DeInit(destroy, destroyDelay);
        }
    }
}
