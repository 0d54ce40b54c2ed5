/*
 * Runs the level's four timed boosts. Each Boost tracks availability, a work timer and a cooldown,
 * and UseBoost starts both timers, applies that type's one-shot effect, plays a sound and raises
 * event_boostUsed. LoadData must run first: it builds the boosts dictionary through InitBoosts and
 * sets which types are available. Until then Update returns early and the coefficient properties
 * have no dictionary to read. Each frame Update counts down work timers and, while the timer panel
 * is not paused, cooldowns. A coroutine started by InitBoosts polls the level once a second and
 * withdraws the DestroyBlocker boost when no eligible obstacle remains.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine {
    public class BoostsManager : wqLocalSingletonBehaviour<BoostsManager> {
        public enum BoostType {
            None,
            MovementSpeed,
            DestroyBlocker,
            TakeResources,
            BoostDigging
        }

        /// <summary>
        /// Active duration per boost, ticked down in Update by AppTimer.gameDTime. BoostType.None
        /// has no entry here, in BoostCooldownTime or in boosts, so using it throws
        /// KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<BoostType, float> BoostWorkTime = new Dictionary<BoostType, float> {
            {BoostType.MovementSpeed, 30},
            {BoostType.BoostDigging, 10},
            {BoostType.DestroyBlocker, 1},
            {BoostType.TakeResources, 20},
        };

        /// <summary>
        /// Cooldown per boost. A new Boost starts with the full value, so TakeResources, for
        /// example, cannot be used until 60 units of unpaused game time have passed after LoadData.
        /// </summary>
        public static readonly Dictionary<BoostType, float> BoostCooldownTime = new Dictionary<BoostType, float> {
            {BoostType.MovementSpeed, 30},
            {BoostType.BoostDigging, 120},
            {BoostType.DestroyBlocker, 120},
            {BoostType.TakeResources, 60},
        };
        
        public Dictionary<BoostType, Boost> boosts;

        public float MovementSpeedCoeff {
            get {
                if(!boosts[BoostType.MovementSpeed].isWorking) return 1;
                return 2; 
            }
        }
        
        public float DiggingSpeedCoeff {
            get {
                if(!boosts[BoostType.BoostDigging].isWorking) return 1;
                return 2; 
            }
        }

        public event Action<BoostType> event_boostUsed;

        public void InitBoosts() {
            boosts = new Dictionary<BoostType, Boost> {
                {BoostType.MovementSpeed, new Boost(BoostType.MovementSpeed)},
                {BoostType.BoostDigging, new Boost(BoostType.BoostDigging)},
                {BoostType.DestroyBlocker, new Boost(BoostType.DestroyBlocker)},
                {BoostType.TakeResources, new Boost(BoostType.TakeResources)},
            };
            // The handle is kept so OnDisable can stop the polling loop.
            cr_checkObstacles = StartCoroutine(CheckObstacles());
        }
        
        private void OnDisable() {
            StopCoroutine(cr_checkObstacles);
        }
        
        /// <summary>
        /// Applies the same filter as DestroyBlocker: an undestroyed Obstacle that is not queued
        /// for a task, has an obstacle ObjectType and is not an epic building. The list and wait
        /// object are reused across iterations. This loop only ever clears availability; it never
        /// restores it.
        /// </summary>
        private IEnumerator CheckObstacles() {
            WaitForSeconds wfs = new WaitForSeconds(1f);
            List<Obstacle> obstacles = new List<Obstacle>();
            while (true) {
                var objectsOnLevel = wqLocalSingletonBehaviour<ObjectsManager>.Instance.objectsList;
                obstacles.Clear();
                foreach (var obj in objectsOnLevel) {
                    if (obj is Obstacle && !obj.ObstDestroyed && !(obj as Obstacle).IsInTaskQueue && GameConsts.IsObstacle(obj.ObjectType) &&
                        !(obj as Obstacle).IsEpickBuilding) {
                        obstacles.Add(obj as Obstacle);
                    }
                }

                if(obstacles.Count == 0) DisableDestroyObstacle();
                yield return wfs;
            }
        }
        
        private void DisableDestroyObstacle() {
            boosts[BoostType.DestroyBlocker].isAvailable = false;
        }
        
        public void LoadData(List<int> availableBoosts) {
            InitBoosts();
            // Availability comes from the saved list of enum values. For example, [1, 4] enables
            // MovementSpeed and BoostDigging and leaves DestroyBlocker and TakeResources
            // unavailable.
            boosts.Values.Do(a => a.isAvailable = availableBoosts.Contains((int)a.type));
        }
        
        private void GetLevelObjectsList() {
        }

        public bool UseBoost(BoostType boostType) {
            var boost = boosts[boostType];
            // An unavailable, still working or cooling-down boost rejects the request without
            // touching any state.
            if(!boost.isAvailable || !boost.isReadyToUse) return false;
            boost.remainingWorkTime = BoostWorkTime[boostType];
            // The cooldown set here also counts down during the work period, but Update resets it
            // to the full value when work ends, so in effect the cooldown starts after the boost
            // expires.
            boost.RemainingCooldownTime = BoostCooldownTime[boostType];
            switch (boost.type) {
                case BoostType.BoostDigging:
                    UpdateDiggingSpeed();
                    break;
                case BoostType.DestroyBlocker:
                    DestroyBlocker();
                    break;
                case BoostType.MovementSpeed:
                    UpdateUnitsSpeed();
                    break;
                case BoostType.TakeResources:
                    TakeResources();
                    break;
            }
            PlayBoostSound(boostType);
            event_boostUsed?.Invoke(boostType);
            return true;
        }
        
        private void UpdateUnitsSpeed() {
            // Walks every worker of every house. The animator speed is recomputed from the current
            // state of layer 0, and the speed effect follows isWorking, so the same call both
            // starts and ends the visual boost.
            var unitsData = wqLocalSingletonBehaviour<ObjectsManager>.I.housesList.SelectMany(a => a.workers);
            foreach (var unit in unitsData) {
                unit.animator.speed = unit.GetAnimationSpeed(unit.animator.GetCurrentAnimatorStateInfo(0));
                unit.effect_speedBoost.SetActive(boosts[BoostType.MovementSpeed].isWorking);
            }
        }

        private void UpdateDiggingSpeed() {
        }

        /// <summary>
        /// Collects only resource objects made by a production building and not already claimed by
        /// a task. Each one pays its production reward, credited at its building's position, and is
        /// then destroyed.
        /// </summary>
        private void TakeResources() {
            var objectsOnLevel = wqLocalSingletonBehaviour<ObjectsManager>.Instance.objectsList;
            foreach (var obj in objectsOnLevel) {
                if(obj == null) continue;
                if(obj.IsResource && !(obj as Obstacle).IsInTaskQueue && (obj as Obstacle).creatorBuilding != null && (obj as Obstacle).creatorBuilding.IsProductionBuilding) {
                    var reward = new ResourcesAmount();
                    reward.AddResources(wqLocalSingletonBehaviour<ObjectsDataManager>.I.GetReward((obj as Obstacle).creator, ActionType.Act_Res_Product));
                    Player.I.AddResources(reward, (obj as Obstacle).creatorBuilding.transform.position);
                    // Unity defers Destroy to the end of the frame, so this call does not alter
                    // the list being iterated.
                    Destroy(obj.gameObject);
                }
            }
        }
        /// <summary>
        /// Reused buffers for DestroyBlocker; _objectsOnLevel is replaced by ObjectsManager's list
        /// on each call.
        /// </summary>
        private List<BaseObject> _objectsOnLevel = new List<BaseObject>();
        private List<Obstacle> _obstacles = new List<Obstacle>();

        private void DestroyBlocker() {
            _obstacles.Clear();
            _objectsOnLevel = wqLocalSingletonBehaviour<ObjectsManager>.Instance.objectsList;
            foreach (var obj in _objectsOnLevel) {
                if (obj is Obstacle && !obj.ObstDestroyed && !(obj as Obstacle).IsInTaskQueue && GameConsts.IsObstacle(obj.ObjectType) &&
                    !(obj as Obstacle).IsEpickBuilding) {
                    _obstacles.Add(obj as Obstacle);
                }
            }

            // With nothing to destroy the boost is withdrawn, but UseBoost has already started its
            // timers and still returns true.
            if(_obstacles.Count == 0) {
                boosts[BoostType.DestroyBlocker].isAvailable = false;
                return;
            }
            // The integer Range excludes its upper bound: with 3 candidates the index is 0, 1 or
            // 2, each equally likely.
            var rndIndex = UnityEngine.Random.Range(0, _obstacles.Count);
            _obstacles[rndIndex].DestroyObstacle();
            _obstacles.Remove(_obstacles[rndIndex]);
        }

        private void PlayBoostSound(BoostType boostType) {
            // MovementSpeed has its own clip; the other three types share sound_bonus_freeze.
            switch (boostType) {
                case BoostType.MovementSpeed:
                    wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_bonus_speed);
                    break;
                case BoostType.BoostDigging:
                    wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_bonus_freeze);
                    break;
                case BoostType.DestroyBlocker:
                    wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_bonus_freeze);
                    break;
                case BoostType.TakeResources:
                    wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_bonus_freeze);
                    break;
            }
        }
        
        void Update() {
            if (boosts == null) {
                return;
            }
            // Work timers run even while the timer panel is paused; only cooldowns stop.
            var workingBoosts = boosts.Values.Where(a => a.isWorking);
            foreach (var boost in workingBoosts) {
                boost.remainingWorkTime -= wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
                // Clamping to 0 makes isWorking false on the exact frame the time runs out, so the
                // expiry branch below runs once.
                boost.remainingWorkTime = Mathf.Max(0, boost.remainingWorkTime);

                if (!boost.isWorking) {
                    // Trace for MovementSpeed: used at 0, it works until 30, then waits a fresh 30
                    // of unpaused time before isReadyToUse is true again.
                    boost.RemainingCooldownTime = BoostCooldownTime[boost.type];

                    switch (boost.type) {
                        case BoostType.MovementSpeed:
                            UpdateUnitsSpeed();
                            break;
                    }
                }
            }

            if (wqLocalSingletonBehaviour<TimerPanel>.I.PauseTimer) {
                return;
            }

            // Working boosts also match here, because isReadyToUse excludes them.
            var availableBoosts = boosts.Values.Where(a => a.isAvailable && !a.isReadyToUse);
            foreach (var boost in availableBoosts) {
                boost.RemainingCooldownTime -= wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
                boost.RemainingCooldownTime = Mathf.Max(0, boost.RemainingCooldownTime);
            }
        }

        private Coroutine cr_TakeResources;
        private Coroutine cr_checkObstacles;

        /// <summary>
        /// Runtime state for one boost type. Both derived flags require isAvailable, so withdrawing
        /// a boost ends its working state at once and stops MovementSpeedCoeff and
        /// DiggingSpeedCoeff from applying.
        /// </summary>
        [System.Serializable]
        public class Boost {
            public readonly BoostType type;
            public bool isReadyToUse => isAvailable && RemainingCooldownTime <= 0 && !isWorking;
            public bool isAvailable;
            public bool isWorking => isAvailable && remainingWorkTime > 0f;

            public float RemainingCooldownTime {
                get => remainingCooldownTime;
                set => remainingCooldownTime = value;
            }
            private float remainingCooldownTime;
            public float remainingWorkTime;

            public Boost(BoostType boostType) {
                this.type = boostType;
                RemainingCooldownTime = BoostsManager.BoostCooldownTime[type];
                this.remainingWorkTime = 0;
            }
        }
    }
}
