/*
 * A window whose show and hide hooks play the Show and Hide clips on the Animation component
 * cached in Awake.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class LoadingPanel : wqWindowCustomClip
    {
        private bool m_Show;
        private bool m_Hide;

        private Animation m_Animation;

        protected override void Awake()
        {
            m_Animation = GetComponent<Animation>();
        }

        protected override void OnStartShow()
        {
            m_Animation.Play("Show");
        }

        protected override void OnStartHide()
        {
            m_Animation.Play("Hide");
        }
    }
} 
