// The prefabs of the level's enemies and of Claire's ruin: the gremlin (ObjectsManager.prefab_gremlin) and the enemy
// chest (prefab_chest) that EnemyManager makes, Claire (prefab_claire) whom ClaireManager makes, and the epic
// buildings' asset (EpicBuildingList: each epic obstacle's stage sprites, hints and whether it holds an artefact).
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>The epic buildings of the shipped levels: their type, the sprite of each stage (the first is the one
        /// Init sets), their hint (the same at each stage) and whether Claire finds an artefact in the last.</summary>
        private static readonly object[][] Epics =
        {
            new object[] { ObjectType.Obst_Aircraft, new[] { "obst_aircraft_bridge", "obst_aircraft_2", "obst_aircraft_3" },
                "game_hnt_build_aircraft", true }
        };

        private static GameObject gremlin, enemyChest, claire;

        public static GameObject Gremlin { get { return Once(ref gremlin, MakeGremlin); } }
        public static GameObject EnemyChest { get { return Once(ref enemyChest, MakeEnemyChest); } }
        public static GameObject Claire { get { return Once(ref claire, MakeClaire); } }

        private static RuntimeAnimatorController Controller(string name, params string[] states)
        {
            var controller = new RuntimeAnimatorController { name = name };
            foreach (string state in states) controller.clips.Add(Kit.Clip(state, 0.5f));
            return controller;
        }

        // It is clicked through its tk2dUIItem; Init leaves its sprite as it is (ObjectType has no sprite name for it).
        private static GameObject MakeGremlin()
        {
            GameObject go = Kit.Obj("Gremlin");
            tk2dSprite sprite = Kit.SpriteOn<tk2dSprite>(go, "gremlin");
            go.AddComponent<BoxCollider>();
            var animator = go.AddComponent<Animator>();
            animator.runtimeAnimatorController = Controller("GremlinController", "idle", "run");
            Kit.Add<Gremlin>(go, "spriteObject", sprite, "objectsAtlas", Sprites, "uiItem", go.AddComponent<tk2dUIItem>(),
                "animator", animator, "modelShadow", Kit.Sprite(go, "Shadow", "gremlin_shadow").gameObject, "speed", 60f);
            return go;
        }

        // What it produces appears at its spawn point, beside it.
        private static GameObject MakeEnemyChest()
        {
            Chest chest = Building<Chest>("EnemyChest", "enemy_chest");
            chest.spawnPoint = new Vector3(50f, -30f, -1f);
            return chest.gameObject;
        }

        private static GameObject MakeClaire()
        {
            GameObject go = Kit.Obj("Claire");
            GameObject model = Kit.Obj("Model", go);
            tk2dSprite body = Kit.SpriteOn<tk2dSprite>(model, "claire");
            var animator = model.AddComponent<Animator>();
            animator.runtimeAnimatorController = Controller("ClaireController", "Idle", "idle", "Run");
            Kit.Add<Claire>(go, "spriteObject", body, "objectsAtlas", Sprites, "animator", animator, "model", model,
                "modelShadow", Kit.Sprite(go, "Shadow", "worker_shadow").gameObject, "_claireModel", model);
            return go;
        }

        private static EpicBuildingList MakeEpicBuildings()
        {
            var list = ScriptableObject.CreateInstance<EpicBuildingList>();
            var copies = new List<EpicBuildingCopy>();
            foreach (object[] epic in Epics)
            {
                var stages = (string[])epic[1];
                var sprites = new List<Texture>();
                var hints = new List<string>();
                Atlas.With(stages);
                for (int i = 0; i < stages.Length; i++)
                {
                    sprites.Add(new Texture2D(1, 1) { name = stages[i] });
                    hints.Add((string)epic[2]);
                }
                var copy = new EpicBuildingCopy();
                Kit.Set(copy, "_objectType", epic[0], "_sprites", sprites, "_localizedText", hints, "_hasArtefact", epic[3]);
                copies.Add(copy);
            }
            Kit.Set(list, "_epicBuildings", copies);
            return list;
        }
    }
}
