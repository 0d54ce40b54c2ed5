/*
 * Pairs of cableway stations, matched through a static list by equal additionalInfo_1. Once
 * restored, one station runs a coroutine that moves the cabin back and forth between the two
 * stations. Units handed to a station are paused, hidden and queued on its partner, and are moved
 * when the cabin reaches an end. Restore must be called after both stations are paired, because it
 * uses the partner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Cableway : BaseBuilding
    {
        [HideInInspector]
        public bool isActivated = false;
        
        public GameObject Cabin;
        
        [SerializeField] private GameObject _cabineParticle;
        [SerializeField] private Transform _particleToLeftPosition;
        [SerializeField] private Transform _particleToRightPosition;
        
        public LineRenderer Rope;
        public Transform LeftStationRopeStart;
        public Transform RightStationRopeFinish;
        public Transform CabinLeftStation;
        public Transform CabinRightStation;
        
        /// <summary>
        /// Set both ways by whichever station of a pair initialises second.
        /// </summary>
        private Cableway otherPortal;
        
        [SerializeField] 
        public float speed = 5f;
        private Vector3 dir = Vector3.zero;
        
        private List<BaseMoveableObject> unitsWaiting = new List<BaseMoveableObject>();

        private bool toRight = true;
        
        /// <summary>
        /// Shared by all stations. It holds the stations still waiting for a partner and is null
        /// when none wait.
        /// </summary>
        private static List<Cableway> portalsHaventOtherPortal;

        public ParticleSystem sparkleParticles;

        [HideInInspector] 
        public bool isRestore = false;

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            // A station with additionalInfo_1 equal to 1 starts deactivated.
            isActivated = !(additionalInfo_1 == 1);
            spriteObject.ForceCreateCollider();
            _cabineParticle.SetActive(false);
            // The destroyed variant has no cabin and no mesh collider; both are removed here.
            if (additionalInfo_2 == 1)
            {
                spriteObject.SetSprite("station_destroy_2");
                Destroy(Cabin);
                Destroy(this.gameObject.GetComponent<MeshCollider>());
            }
            
            // The partner may already have linked this station during its own Init.
            if (otherPortal == null)
                FindOtherPortal();
        }

        private void FindOtherPortal()
        {
            if (portalsHaventOtherPortal != null)
            {
                // Pairs with the first waiting station that has the same key and removes it from
                // the list. A station with no match is added, so a third station with the same key
                // waits for a fourth.
                if ((otherPortal = portalsHaventOtherPortal.FirstOrDefault(x => x.additionalInfo_1.Equals(additionalInfo_1))) != null)
                {
                    otherPortal.otherPortal = this;
                    portalsHaventOtherPortal.Remove(otherPortal);

                    if (portalsHaventOtherPortal.Count == 0)
                        portalsHaventOtherPortal = null;
                    return;
                }
            }

            if (portalsHaventOtherPortal == null)
                portalsHaventOtherPortal = new List<Cableway>();

            portalsHaventOtherPortal.Add(this);
        }

        /// <summary>
        /// Sets the sprites of both stations, starts the cabin on this station's coroutine from its
        /// left stop, and marks both stations restored.
        /// </summary>
        public void Restore()
        {
            sparkleParticles.Play();
            spriteObject.SetSprite(objectsAtlas, "station_1");
            otherPortal.spriteObject.SetSprite(objectsAtlas, "station_2");
            Cabin.GetComponent<tk2dSprite>().SetSprite("cable_railway");
            Cabin.transform.position = CabinLeftStation.position;
            _cabineParticle.SetActive(true);
            StartCoroutine(CabinMovement());
            spriteObject.ForceCreateCollider();
            isRestore = true;
            otherPortal.isRestore = true;
        }
        public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
        {
            // Before Restore, arriving units pass through untouched.
            if (!isRestore) return;
            obj.SetPause(true);
            obj.SetVisibleCharacterModel(false);
            // Queued on the partner station, so the partner's queue decides when this unit is
            // moved.
            otherPortal.unitsWaiting.Add(obj);
            AudioManager.I.PlaySound(AudioClipId.sound_portal);
        }

        private void Teleport(BaseMoveableObject obj)
        {
            // Keeps the unit's own z and takes x and y from the partner station.
            obj.transform.position = new Vector3(otherPortal.transform.position.x, otherPortal.transform.position.y,
                obj.transform.position.z);
            obj.ContinueRunAnimation();
            obj.SetPause(false);
            obj.SetVisibleCharacterModel(true);
        }

        /// <summary>
        /// Runs for as long as the coroutine lives. Each frame the cabin moves speed ×
        /// gameTimeScale units, independent of frame time, and turns within 10 units of the target.
        /// Example: speed 5 at scale 1 covers 500 units in about 100 frames. At the right end it
        /// releases this station's queue to the partner; at the left end it releases the partner's
        /// queue to this station.
        /// </summary>
        private IEnumerator CabinMovement()
        {
            while (true)
            {
                if (toRight)
                {
                    // Swaps the sprite and moves the particles only when the direction changes,
                    // not every frame.
                    if (Cabin.GetComponent<tk2dSprite>().CurrentSprite.name != "cable_railway_right")
                    {
                        Cabin.GetComponent<tk2dSprite>().SetSprite("cable_railway_right");
                        _cabineParticle.transform.position = _particleToRightPosition.position;
                    }

                    dir = (otherPortal.CabinRightStation.position - Cabin.transform.position).normalized;
                    Cabin.transform.position += dir * speed * AppTimer.I.gameTimeScale;
                    if (Vector3.Distance(Cabin.transform.position, otherPortal.CabinRightStation.position) < 10)
                    {
                        toRight = false;
                        foreach (BaseMoveableObject obj in unitsWaiting)
                        {
                            Teleport(obj);
                        }

                        unitsWaiting.Clear();
                    }
                }
                else
                {
                    if (Cabin.GetComponent<tk2dSprite>().CurrentSprite.name != "cable_railway_left")
                    {
                        Cabin.GetComponent<tk2dSprite>().SetSprite("cable_railway_left");
                        _cabineParticle.transform.position = _particleToLeftPosition.position;
                    }

                    dir = (CabinLeftStation.position - Cabin.transform.position).normalized;
                    Cabin.transform.position += dir * speed * AppTimer.I.gameTimeScale;
                    if (Vector3.Distance(Cabin.transform.position, CabinLeftStation.position) < 10)
                    {
                        toRight = true;
                        foreach (BaseMoveableObject obj in otherPortal.unitsWaiting)
                        {
                            otherPortal.Teleport(obj);
                        }

                        otherPortal.unitsWaiting.Clear();
                    }
                }

                yield return null;
            }
        }
    }
}
