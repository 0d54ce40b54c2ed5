/*
 * Keeps the level's scripted enemies, gremlins and chests, and spawns each one when its conditions
 * are met. LoadData turns level records into EnemyInfo entries and subscribes to object
 * destruction. Update then spawns any enemy whose listed objects are all gone once its delay has
 * accumulated, and HandleEnemyDestroyed removes a live instance and raises events. enemies,
 * enemyInstances and delays are keyed by the same EnemyInfo references, and ClearAll empties all
 * three and removes the subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine {

    public class EnemyManager : wqLocalSingletonBehaviour<EnemyManager> {

        #region Serializable classes

        /// <summary>
        /// One stop on an enemy's route, resolved from a level path point id.
        /// </summary>
        [Serializable]
        public class EnemyPathPoint {
            public PathPoint point;
            public int delay;
            public bool isOneShot;
        }
        
        [Serializable]
        public class EnemyPath {
            public List<EnemyPathPoint> points = new List<EnemyPathPoint>();
        }

        [Serializable]
        public class EnemyObjectToRemove {
            public BaseObject obj;
        }
        
        [Serializable]
        public class EnemyStartConditions {
            public List<EnemyObjectToRemove> objectsToRemove = new List<EnemyObjectToRemove>();
        }

        [Serializable]
        public class EnemyInfo {
            public int id;
            public ObjectType objectType;
            public EnemyPath path;
            public EnemyStartConditions conditions;
            public int delay;

            /// <summary>
            /// The hash-based id is a default for entries created in code; LoadData overwrites it
            /// with the level's id.
            /// </summary>
            public EnemyInfo() {
                id = Mathf.Abs(this.GetHashCode());
                path = new EnemyPath();
                conditions = new EnemyStartConditions();
            }
        }


        #endregion
        
        #region Enemies

        public event Action<Gremlin> gremlinWasCreated_event;
        public event Action gremlinWasDestroied_event;
        public event Action gremlinAchievement;

        
        public List<EnemyInfo> enemies = new List<EnemyInfo>();
        /// <summary>
        /// An enemy is present here only while its instance is alive; Update uses this to avoid
        /// spawning it twice.
        /// </summary>
        public Dictionary<EnemyInfo, BaseObject> enemyInstances = new Dictionary<EnemyInfo, BaseObject>();
        /// <summary>
        /// Game time accumulated toward each waiting enemy's delay.
        /// </summary>
        private Dictionary<EnemyInfo, float> delays = new Dictionary<EnemyInfo, float>();

        #endregion

        #region Chest

        public event Action<Chest> chestCreated_event;
        public event Action chestDestoyed;

        #endregion

        #region Data loading

        public override void DoAwake() {
            base.DoAwake();
        }

        /// <summary>
        /// Drops every subscriber of the five events before the base teardown.
        /// </summary>
        public override void OnDestroy() {
            gremlinWasCreated_event = null;
            gremlinWasDestroied_event = null;
            chestCreated_event = null;
            chestDestoyed = null;
            gremlinAchievement = null;
            base.OnDestroy();
        }

        public void ClearAll() {
            enemies.Clear();
            enemyInstances.Values.Do(a => {
                Destroy(a.gameObject);
            });
            enemyInstances.Clear();
            delays.Clear();
            wqLocalSingletonBehaviour<GameLogicManager>.Instance.event_beforeObjectDestroyed -= HandleObjectDestroyed;
        }

        /// <summary>
        /// Appends to enemies rather than replacing them. Objects and path points are looked up by
        /// id, so ObjectsManager and PathGraph must already hold the level's objects.
        /// </summary>
        public void LoadData(List<LDEnemyInfo> ldEnemies) {
            foreach (var ldEnemy in ldEnemies) {
                var enemy = new EnemyInfo();
                enemy.id = ldEnemy.id;
                enemy.objectType = (ObjectType) ldEnemy.objectType;
                enemy.delay = ldEnemy.delay;
                foreach (var ldOTR in ldEnemy.conditions.objectsToRemove) {
                    var objectToRemove = new EnemyObjectToRemove();
                    objectToRemove.obj = wqLocalSingletonBehaviour<ObjectsManager>.Instance.GetObjectById(ldOTR.obj_id);
                    enemy.conditions.objectsToRemove.Add(objectToRemove);
                }

                foreach (var ldPoint in ldEnemy.path.points) {
                    var point = new EnemyPathPoint();
                    point.delay = ldPoint.delay;
                    point.point = wqLocalSingletonBehaviour<PathGraph>.Instance.GetPathPointById(ldPoint.globalPathPoint_id);
                    point.isOneShot = ldPoint.isOneShot;
                    enemy.path.points.Add(point);
                }
                
                enemies.Add(enemy);
            }
            wqLocalSingletonBehaviour<GameLogicManager>.Instance.event_beforeObjectDestroyed += HandleObjectDestroyed;
        }

        private void HandleObjectDestroyed(BaseObject obj) {
            // Runs before the object is destroyed and removes it from every enemy's conditions, so
            // an emptied list lets that enemy start its delay.
            enemies.Do(a => 
                 a.conditions.objectsToRemove.RemoveAll(b => b.obj == obj));
        }

        #endregion

        /// <summary>
        /// Only an enemy still listed in enemyInstances is handled, so a second call for the same
        /// object raises nothing. A gremlin stays in enemies, so Update picks it up again and
        /// respawns it after a fresh full delay. A chest is also removed from enemies and never
        /// returns.
        /// </summary>
        public void HandleEnemyDestroyed(BaseObject enemy, bool _giveAchievement = true) {
            if (enemy.IsGremlin) {
                if (enemyInstances.ContainsKey((enemy as Gremlin).info)) {
                    enemyInstances.Remove((enemy as Gremlin).info);
                    delays.Remove((enemy as Gremlin).info);
                    gremlinWasDestroied_event?.Invoke();

                    if (_giveAchievement) {
                        gremlinAchievement?.Invoke();
                    }
                }
            }
            else if (enemy is Chest) {
                if (enemyInstances.ContainsKey((enemy as Chest).info)) {
                    enemyInstances.Remove((enemy as Chest).info);
                    delays.Remove((enemy as Chest).info);
                    enemies.Remove((enemy as Chest).info);
                    chestDestoyed?.Invoke();
                }
            }
            
        }

        void Update() {
            // A condition counts as met when its object reference is null, which also covers Unity
            // objects already destroyed. An enemy with no objects to remove qualifies at once.
            var enemiesToSpawn = enemies.Where(a =>
                !a.conditions.objectsToRemove.Any(b => b.obj != null)).ToList();
            enemiesToSpawn.RemoveAll(a => enemyInstances.ContainsKey(a));
            foreach (var enemy in enemiesToSpawn) {
                if (!delays.ContainsKey(enemy)) {
                    delays.Add(enemy, 0f);
                }
                delays[enemy] += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
                // delay is a whole number compared with accumulated game time. With delay 5 and
                // frames of 0.02, the spawn happens on the frame the total first reaches 5.
                if (delays[enemy] >= enemy.delay) {
                    // The prefab is chosen by objectType. info is assigned before Init, and the
                    // instance is recorded in enemyInstances before the creation event fires.
                    var instance = Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.GetPrefab(enemy.objectType));
                    if (enemy.objectType == ObjectType.kObject_Enemy_Gremlin) {
                        var gremlin = instance.GetComponent<Gremlin>();
                        gremlin.info = enemy;
                        gremlin.Init(enemy.objectType);
                        enemyInstances.Add(enemy, gremlin);
                        wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_enemy_appear);
                        gremlinWasCreated_event?.Invoke(gremlin);
                    }
                    else if (enemy.objectType == ObjectType.kObject_Enemy_Chest) {
                        var chest = instance.GetComponent<Chest>();
                        chest.info = enemy;
                        chest.Init(enemy.objectType);
                        enemyInstances.Add(enemy, chest);
                        chestCreated_event?.Invoke(chest);
                    }
                }
            }
        }
    }
}
