using System.Collections;
using UnityEngine;

namespace TimeManagerEngine {

    /// <summary>
    /// Enemy that walks the path of its EnemyInfo, waiting at each point its delay. The one-shot points are walked only
    /// on the first pass, the others over and over. It stuns the units it meets. Workers sent to demolish it stop it;
    /// when they finish, it dies.
    /// </summary>
    public class Gremlin : BaseMoveableObject {

        [HideInInspector]
        public EnemyManager.EnemyInfo info;

        private bool isHunted;

        public override void Init(ObjectType objType) {
            base.Init(objType);
            StartCoroutine(WalkPath());
        }

        private void OnEnable() {
            uiItem.OnClick += HandleOnClick;
        }

        private void OnDisable() {
            uiItem.OnClick -= HandleOnClick;
        }

        private void HandleOnClick() {
            wqLocalSingletonBehaviour<GameLogicManager>.I.SelectObject(this);
        }

        private IEnumerator WalkPath() {
            var isFirstPass = true;
            while (true) {
                var isWalked = false;
                foreach (var pathPoint in info.path.points) {
                    if (pathPoint.isOneShot && !isFirstPass) {
                        continue;
                    }
                    isWalked = true;

                    if (ObjectPathPoint == null) {
                        transform.position = pathPoint.point.PointPosition + WorkersLayer;
                        ObjectPathPoint = pathPoint.point;
                    }
                    else {
                        var path = new PathInfo();
                        path.Add(ObjectPathPoint);
                        path.Add(pathPoint.point);
                        StartRunToObject(null, path, null);
                        while (curRunCoroutine != null) {
                            yield return null;
                        }
                    }

                    if (pathPoint.delay > 0) {
                        PlayAnimation(ActionType.Act_None, IdleAnimationName);
                        for (float waited = 0f; waited < pathPoint.delay; ) {
                            if (!isRunPaused) {
                                waited += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
                            }
                            yield return null;
                        }
                    }
                }

                if (!isWalked) {
                    PlayAnimation(ActionType.Act_None, IdleAnimationName);
                    yield break;
                }
                isFirstPass = false;
            }
        }

        // the movement boost is for the player's units
        protected override float GetMovementSpeedCoeff() {
            return 1f;
        }

        void Update() {
            // a demolish action is in progress from the moment the first worker is sent until the last one finishes
            var isInProgress = wqLocalSingletonBehaviour<ActionsQueueManager>.I.actionsInProgress.Any(a => a.target == this);
            if (isInProgress && !isHunted) {
                isHunted = true;
                SetPause(true);
                PlayAnimation(ActionType.Act_None, IdleAnimationName);
            }
            else if (!isInProgress && isHunted) {
                Die();
            }
            else if (!isHunted) {
                StunUnitMet();
            }
        }

        // a unit that comes this near is stunned; the next one only after the cooldown (act_stun_delay)
        private const float StunDistance = 30f;
        private float stunCooldown;

        private void StunUnitMet() {
            stunCooldown -= wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
            if (stunCooldown > 0f) {
                return;
            }
            foreach (var house in wqLocalSingletonBehaviour<ObjectsManager>.I.housesList) {
                foreach (var unit in house.workers) {
                    if (unit.gameObject.activeSelf && !unit.isStunned && Vector3.Distance(unit.transform.position, transform.position) < StunDistance) {
                        unit.StopBeforeStun();
                        unit.DoStun();
                        stunCooldown = wqLocalSingletonBehaviour<ObjectsDataManager>.I.GetStunCooldownTime();
                        return;
                    }
                }
            }
        }

        private void Die() {
            isHunted = false;
            StopAllCoroutines();
            if (objectPathPoint != null) {
                objectPathPoint.PointObjects.Remove(this);
            }
            wqLocalSingletonBehaviour<EnemyManager>.I.HandleEnemyDestroyed(this);
            Destroy(gameObject);
        }
    }
}
