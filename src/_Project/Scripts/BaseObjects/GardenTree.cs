/*
 * Grows a garden plot through bed, sprout and tree. Each SetState swaps the sprite and rebuilds
 * the collider, and reaching tree counts the Gardener achievement and drops a resource. The drop
 * flies an item effect to the spawn point. When it lands, OnItemFlyFinish instantiates the
 * resource object there, ties it to this tree and registers it with ObjectsManager and
 * GameLogicManager. The resource type is fixed at Init from additionalInfo_2.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class GardenTree : BaseMapObject
    {
        public enum State
        {
            bed,
            sprout,
            tree
        }

        #region Fields
        public State state;
        public int treeNum;

        public GameObject bed;

        [SerializeField] private tk2dSpriteCollectionData _flowersAtlas;
        [SerializeField] private tk2dSprite _flowers;
        [SerializeField] private System.Collections.Generic.List<GameObject> _particles;

        private ObjectType _resourceType;
        private BaseObject rewardObject;
        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            SetState(State.bed);

            _resourceType = GetResourceType(additionalInfo_2);
        }

        /// <summary>
        /// Maps 2 to food, 3 to wood, 4 to stone, 5 to gem and 6 to map; any other number yields
        /// Obj_MaxIndex.
        /// </summary>
        private ObjectType GetResourceType(int number)
        {
            ObjectType type = ObjectType.Obj_MaxIndex;

            switch(number)
            {
                case 2:
                {
                    type = ObjectType.Res_Food;
                    break;
                }
                case 3:
                {
                    type = ObjectType.Res_Wood;
                    break;
                }
                case 4:
                {
                    type = ObjectType.Res_Stone;
                    break;
                }
                case 5:
                {
                    type = ObjectType.Res_Gem;
                    break;
                }
                case 6:
                {
                    type = ObjectType.Res_Map;
                    break;
                }
            }

            return type;
        }


        public void SetState(State newState)
        {
            state = newState;

            // Every call with tree repeats both the achievement count and the resource drop.
            if(state == State.bed)
            {
                spriteObject.SetSprite(objectsAtlas, "garden_bed");
            }
            else if(state == State.sprout)
            {
                spriteObject.SetSprite(objectsAtlas, "garden_sprout");
            }
            else if(state == State.tree)
            {
                spriteObject.SetSprite(objectsAtlas, "garden_tree");

                Player.I.CountAchievement(AchievementType.Gardener);

                DropResource();
            }

            spriteObject.ForceCreateCollider();
        }

        private void DropResource()
        {
            Vector3 endPosition = transform.position + spawnPoint;
            // The flight target and the spawned object both use a z offset of -9.5, so the item
            // lands exactly where the object appears.
            endPosition.z-=9.5f;
            
            EffectItemFly effectItemFly = EffectManager.I.CreateEffect
                (EffectType.kEffect_ItemFly, endPosition, null, false).gameObject.GetComponent<EffectItemFly>();
            effectItemFly.OnFinishEffect += () => OnItemFlyFinish(_resourceType);
            effectItemFly.Play(transform.position, endPosition, _resourceType);
        }
        
        private void OnItemFlyFinish(ObjectType type)
        {
            GameObject prefab = ObjectsManager.I.GetPrefab(_resourceType);

            Vector3 endPosition = transform.position + spawnPoint;
            Debug.Log(spawnPoint);
            endPosition.z-=9.5f;
            GameObject obj = UnityEngine.Object.Instantiate(prefab, endPosition, Quaternion.identity);

            // Parenting the reward under the tree and copying the tree's path point ties the
            // reward to this plot. creator is set after Init, and the cast result is used
            // directly, so the prefab's BaseObject must be an Obstacle.
            obj.transform.parent = transform;

            rewardObject = obj.GetComponent<BaseObject>();
            rewardObject.ObjectID = Mathf.Abs(obj.GetHashCode());
            rewardObject.ObjectPathPoint = ObjectPathPoint;
            rewardObject.Init(_resourceType);
            (rewardObject as Obstacle).creator = ObjectType;

            ObjectsManager.I.objectsList.Add(rewardObject);

            GameLogicManager.I.AfterObjectCreated(rewardObject as Obstacle);
        }


    }
}
