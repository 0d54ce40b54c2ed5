using System;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Здание, производящее ресурс: мельница, лесопилка, каменоломня, рудник (и алтарь, сундуки).
    /// Через время производства у здания появляется ресурс (product); когда его забирают, производство начинается заново.
    /// </summary>
    public class ProductionBuilding : BaseBuilding
    {
        #region Fields
        //Во сколько раз быстрее идёт производство, пока рядом хуморист
        private const float HUMORIST_SPEED_COEFF = 2f;

        [HideInInspector] public Obstacle product;

        protected bool _canProduce = true;

        private float _productionTime;
        private float _timeSinceProductionStart;
        #endregion

        #region Properties
        public event Action productCreated_event;

        //Хуморист, который сейчас рядом со зданием (HumoristCollider)
        public Humorist CurrentHumorist { get; set; }
        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            _canProduce = true;
            RestartProduction();
        }

        protected override void Update()
        {
            base.Update();

            if (!ShouldProduce())
            {
                return;
            }

            //время цикла берём при его начале (у алтаря оно случайное)
            if (_productionTime < 0)
            {
                _productionTime = GetProductionTime();
            }

            _timeSinceProductionStart += AppTimer.I.gameDTime * (CurrentHumorist != null ? HUMORIST_SPEED_COEFF : 1f);

            if (_timeSinceProductionStart >= _productionTime)
            {
                OnProductionFinished();
            }
        }

        /// <summary>
        /// Останавливает производство (рабочий пришёл его ускорить); отсчёт времени начнётся заново.
        /// </summary>
        public void StopProduction()
        {
            _canProduce = false;
            RestartProduction();
        }

        public override void WorkFinished(Unit worker, ActionType action)
        {
            base.WorkFinished(worker, action);

            //Ускорение: ресурс готов сразу, затем производство идёт дальше
            if (action == ActionType.Act_Obj_SpeedUpProduction)
            {
                if (product == null)
                {
                    OnProductionFinished();
                }
                _canProduce = true;
            }
        }

        /// <summary>
        /// Создаёт произведённый ресурс у точки spawnPoint здания.
        /// </summary>
        protected void OnProductionFinished()
        {
            ObjectType resType = GetResType();

            Vector3 position = transform.position + spawnPoint;
            GameObject obj = Instantiate(ObjectsManager.I.prefab_obstacle, position, Quaternion.identity);
            obj.transform.parent = transform;

            product = obj.GetComponent<Obstacle>();
            product.ObjectID = Mathf.Abs(obj.GetHashCode());
            product.ObjectPathPoint = ObjectPathPoint;
            product.Init(resType);
            product.creator = ObjectType;
            product.creatorBuilding = this;

            ObjectsManager.I.objectsList.Add(product);

            GameLogicManager.I.AfterObjectCreated(product);

            AudioManager.I.PlaySound(GetAudioClipId());

            RestartProduction();

            if (productCreated_event != null)
                productCreated_event();
        }

        private void RestartProduction()
        {
            _timeSinceProductionStart = 0;
            _productionTime = -1;
        }

        protected virtual int GetProductionTime()
        {
            return ObjectsDataManager.I.GetProductionTime(ObjectType);
        }

        /// <summary>
        /// Тип ресурса, который производит здание.
        /// </summary>
        protected virtual ObjectType GetResType()
        {
            if (IsMill || ObjectType == ObjectType.Obj_Chest_Food)
                return ObjectType.Res_Food;
            if (IsSawmill || ObjectType == ObjectType.Obj_Chest_Wood)
                return ObjectType.Res_Wood;
            if (IsQuarry || ObjectType == ObjectType.Obj_Chest_Stone)
                return ObjectType.Res_Stone;
            //вражеский сундук: кристаллы (act_production_chest)
            if (IsMine || ObjectType == ObjectType.Obj_Chest_Gem || ObjectType == ObjectType.kObject_Enemy_Chest)
                return ObjectType.Res_Gem;
            //сундук с артефактом: карта
            return ObjectType.Res_Map;
        }

        /// <summary>
        /// Идёт ли сейчас производство: можно производить и прежний ресурс уже забрали.
        /// </summary>
        protected virtual bool ShouldProduce()
        {
            return _canProduce && product == null;
        }

        protected virtual AudioClipId GetAudioClipId()
        {
            return AudioClipId.sound_produce_food;
        }
    }
}
