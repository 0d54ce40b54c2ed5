/*
 * Sets up a path obstacle whose Init branches on its kind. Epic buildings get an EpicBuilding
 * component, ferns and krakens get child prefabs, and waterlilies get a sprite animator and an
 * optional kraken flag. A fern is removed by FernOpened, which sets its animator's IsOpened flag
 * and hides the obstacle after 0.7 seconds. DestroyObstacle finishes the removal work and plays an
 * explosion.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Obstacle : BaseMapObject
    {
        private const string kIsOpenedBoolName = "IsOpened";
        #region Properties

        public bool WithKraken =>withKraken;
        
        public EpicBuilding EpicBuilding => _epicBuilding;

        /// <summary>
        /// Reads the fern animator's IsOpened parameter, so any obstacle that is not a fern reports
        /// false.
        /// </summary>
        public bool IsOpened
        {
            get
            {
                if (fernAnimator == null)
                {
                    return false;
                }
                
                return fernAnimator.GetBool(kIsOpenedBoolName);
            }
        }

        #endregion

        #region Fields
        public Renderer renderer_pathBlocker;

        private bool withKraken;

        [HideInInspector] public ObjectType creator;
        [HideInInspector] public ProductionBuilding creatorBuilding;

        [HideInInspector] public ResourcesAmount resourceAmount;
        
        private EpicBuilding _epicBuilding;

        private Animator fernAnimator;
        #endregion

        public void DestroyObstacle()
        {
            WorkFinished(ActionType.Act_Obst_Remove);
            EffectManager.I.CreateEffect(EffectType.kEffect_ObstacleExplosion, transform.position, null); 

        }

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            // The collider is built before the kind-specific setup, which may hide renderers but
            // leaves the collider in place.
            spriteObject.ForceCreateCollider();
            
            if (IsEpickBuilding)
			{
				EpicBuildingsController.Instance.Init(objType);
                _epicBuilding = gameObject.AddComponent<EpicBuilding>();
                _epicBuilding.Init(this);
                // Only Greatwall is scaled, to 1.5.
                if (ObjectType == ObjectType.Obst_Greatwall)
                    transform.localScale = new Vector3(1.5f,1.5f,1.5f);
            }

            if(IsFern)
            {
                // A fern is drawn through its child prefab at local z 20, so its own renderer and
                // path blocker start hidden. fernAnimator is taken from the prefab's Sleepyhead.
                renderer_pathBlocker.gameObject.SetActive(false);

                Transform t = Instantiate(ObjectsManager.I.prefab_fern).transform;
                t.parent = transform;
                t.name = "fern";
                t.localPosition = new Vector3(0, 0, 20);

                GetComponent<Renderer>().enabled = false;

                fernAnimator = t.gameObject.GetComponent<Sleepyhead>().animator;

                Transform effect = t.Find("IdleParticles");
                if (effect)
                {
                    var _particle = effect.GetComponent<ParticleSystem>();
                    if (_particle)
                    {
                        // ParticleSystem.startRotation is in radians. A value of 1 tilts the idle
                        // particles by -30 degrees, 2 sets them to 0 and 3 to 15 degrees; any
                        // other value keeps the prefab's rotation.
                        switch (additionalInfo_1)
                        {
                            case 1:
                                _particle.startRotation = -30.0f * Mathf.Deg2Rad;
                                break;
                            case 2:
                                _particle.startRotation = 0;
                                break;
                            case 3:
                                _particle.startRotation = 15.0f * Mathf.Deg2Rad;
                                break;
                            default:
                                break;
                        }
                        
                    }
                }
            }
            
            if(IsKraken)
            {
                Transform t = Instantiate(ObjectsManager.I.prefab_kraken).transform;

                t.parent = transform;
                t.name = "kraken";
                t.localPosition = new Vector3(0, 0, 0);
            }

            if(IsWaterlily)
            {
                tk2dSpriteAnimator animCom = gameObject.AddComponent<tk2dSpriteAnimator>();

                animCom.Library = AnimationsLibsManager.I.GetSpriteAnimationForObj(this);

                animCom.playAutomatically = false;

                // additionalInfo_1 of 1 marks a waterlily that has a kraken, and such a waterlily
                // keeps its own mesh hidden.
                withKraken = additionalInfo_1 == 1;

                GetComponent<MeshRenderer>().enabled = !withKraken;
            }
        }

        public void FernOpened()
        {
            // FernOpened only works on a fern, because fernAnimator is set only in the fern branch
            // of Init.
            fernAnimator.SetBool(kIsOpenedBoolName, true);
            GetComponent<MeshCollider>().enabled = false;
            StartCoroutine(FernIdle());
        }

        IEnumerator FernIdle()
        {
            foreach(Transform transform in fernAnimator.gameObject.transform)
            {
                if(transform.gameObject.name == "effButterflies")
                {
                    transform.gameObject.SetActive(true);
                }
            }

            // Deactivating the whole GameObject also ends this coroutine, so nothing runs after
            // these two lines.
            yield return new WaitForSeconds(0.7f); //wait while fern is opening

            renderer_pathBlocker.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
