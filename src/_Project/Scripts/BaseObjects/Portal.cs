/*
 * Pairs portals through a static waiting list. The first portal with a given additionalInfo_1 and
 * additionalInfo_2 waits there, and the second portal with the same pair links the two both ways.
 * Activating one portal activates its partner. A moving object handed to an active portal is moved
 * onto that portal's work point, with effects at both ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Portal : BaseBuilding
    {
        #region Fields

        [HideInInspector] public bool isActivated = false;

        private int _particleNumber;

        private Portal otherPortal;

        [SerializeField] private List<GameObject> _particles;

        /// <summary>
        /// Shared by all portals, and set back to null once the last waiting portal is paired.
        /// </summary>
        private static List<Portal> portalsHaventOtherPortal;

        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            // additionalInfo_1 of 1 starts the portal inactive. additionalInfo_2 is a 0-based
            // index into _particles and, together with additionalInfo_1, the pairing key.
            isActivated = additionalInfo_1 != 1;

            _particleNumber = additionalInfo_2;

            spriteObject.ForceCreateCollider();

            _particles[_particleNumber].SetActive(isActivated);

            if(otherPortal == null)
            {
                FindOtherPortal();
            }
        }

        private void FindOtherPortal()
        {
            if(portalsHaventOtherPortal != null)
            {
                // A matched portal is removed from the list, so a third portal with the same keys
                // would wait for a fourth.
                if((otherPortal =
                        portalsHaventOtherPortal.FirstOrDefault(
                            x => x.additionalInfo_1.Equals(additionalInfo_1)
                                 && x.additionalInfo_2.Equals(additionalInfo_2))) != null)
                {
                    otherPortal.otherPortal = this;

                    portalsHaventOtherPortal.Remove(otherPortal);

                    if(portalsHaventOtherPortal.Count == 0)
                    {
                        portalsHaventOtherPortal = null;
                    }

                    return;
                }
            }

            if(portalsHaventOtherPortal == null)
            {
                portalsHaventOtherPortal = new List<Portal>();
            }

            portalsHaventOtherPortal.Add(this);
        }

        public void Activate()
        {
            if(isActivated) return;

            Activate(true);
        }

        public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
        {
            if(!isActivated)
            {
                return;
            }

            // Only x and y come from this portal's work point; the object keeps its own z.
            obj.transform.position = new Vector3(fakeWorkPoint.visualPoint.position.x,
                fakeWorkPoint.visualPoint.position.y, obj.transform.position.z);

            CreateUnitTeleportedEffect();
            otherPortal.CreateUnitTeleportedEffect();

            AudioManager.I.PlaySound(AudioClipId.sound_portal);
        }

        private void CreateUnitTeleportedEffect()
        {
            effectPos = this.transform.position + new UnityEngine.Vector3(0,0,-100);
            effectPos.z -= 20;
            
            effect = EffectManager.I.CreateEffect(EffectType.kEffect_FarmGrow, effectPos, null);
        }

        private void Activate(bool activateOtherPortal)
        {
            isActivated = true;

            _particles[_particleNumber].SetActive(isActivated);

            // Drops "_disabled" from the current sprite name, so a name like gate_disabled becomes
            // gate.
            spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name.Replace("_disabled", ""));
            spriteObject.ForceCreateCollider();

            // Passing false to the partner stops the two portals from activating each other in a
            // loop. The partner must already be linked when this runs.
            if(activateOtherPortal)
            {
                otherPortal.Activate(false);
            }
        }
    }
}
