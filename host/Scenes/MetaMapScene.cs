// The scene "MetaMap": the map of the levels. A MapLevelButton for each level that has a file in
// StreamingAssets/Levels (its spot sprite, its flag and its three stars), an animated decoration beside each
// (MapEnvironmentObject), clouds drifting over the map (SkyCloud), MetaMapManager with the select effect that marks
// the current level, the Play and Settings buttons, and the window manager with the settings windows.
using System.Collections.Generic;
using System.IO;
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static class MetaMapScene
    {
        public static void Build()
        {
            Kit.Obj("Camera").AddComponent<tk2dCamera>();
            Kit.Sprite(null, "Background", "bg_map");
            GameObject map = Kit.Obj("Map");
            var manager = Kit.Add<MetaMapManager>(map, "selectEffect", Kit.Sprite(map, "SelectEffect", "select_effect").gameObject);

            List<int> levels = LevelsWithFiles();
            GameObject buttons = Kit.Obj("Levels", map);
            foreach (int level in levels) LevelButton(buttons, level, X(level), Y(level));
            GameObject decor = Kit.Obj("Decor", map);
            foreach (int level in levels)
            {
                GameObject env = Kit.Obj("Env" + level.ToString("D2"), decor, true, X(level) + 40f, Y(level) + 80f);
                Kit.Add<MapEnvironmentObject>(env, "levelNum", level, "envObject", Kit.Sprite(env, "Object", "map_env", false).gameObject,
                    "anim", Kit.Anim(env, "map_env_idle"));
            }

            GameObject sky = Kit.Obj("Sky");
            for (int i = 1; i <= 4; i++)
            {
                GameObject cloud = Kit.Obj("Cloud" + i, sky, true, -600f + 300f * i, i < 3 ? 300f : 550f);
                Kit.Add<SkyCloud>(cloud, "index", i, "cloudAtlas", Atlas.Main, "cloudSprite", Kit.SpriteOn<tk2dSprite>(cloud, "cloud_" + i));
            }

            GameObject ui = Kit.Obj("UI");
            Kit.Button(ui, "ButtonPlay", manager, "OnButtonPlay_Clicked", "map_btn_play");
            Kit.Button(ui, "ButtonSettings", manager, "OnButtonSettings_Clicked", "title_btn_settings");

            GameObject windows = Kit.Obj("Windows");
            Kit.Add<wqSingleWindowManager>(windows, "wndManager", windows.AddComponent<wqWindowManager>());
            MainMenuWindows.SettingsWindows(windows);
        }

        private static float X(int level) { return -400f + 120f * (level - 1); }

        private static float Y(int level) { return level % 2 == 0 ? 60f : -60f; }

        /// <summary>The numbers of the levels whose files are shipped (Levels/level_NN.txt), in order.</summary>
        private static List<int> LevelsWithFiles()
        {
            var levels = new List<int>();
            string folder = Path.Combine(Application.streamingAssetsPath, "Levels");
            if (!Directory.Exists(folder)) return levels;
            foreach (string file in Directory.GetFiles(folder, "level_*.txt"))
                if (int.TryParse(Path.GetFileNameWithoutExtension(file).Substring("level_".Length), out int n) && n > 0) levels.Add(n);
            levels.Sort();
            return levels;
        }

        /// <summary>A level's spot: clicked through its tk2dUIItem, which MapLevelButton listens to; the flag and the
        /// stars show over the current level.</summary>
        private static void LevelButton(GameObject levels, int level, float x, float y)
        {
            GameObject go = Kit.Button(levels, "Level" + level.ToString("D2"), null, null).gameObject;
            go.transform.localPosition = new Vector3(x, y, 0f);
            tk2dSprite spot = Kit.SpriteOn<tk2dSprite>(go, "spot_1");
            GameObject flag = Kit.Sprite(go, "Flag", "flag").gameObject;
            GameObject starsGroup = Kit.Obj("Stars", go);
            var stars = new GameObject[3];
            for (int i = 0; i < stars.Length; i++) stars[i] = Kit.Sprite(starsGroup, "Star" + (i + 1), "star").gameObject;
            Kit.Add<MapLevelButton>(go, "levelNum", level, "btnCollider", go.GetComponent<BoxCollider>(),
                "btnRenderer", spot.GetComponent<MeshRenderer>(), "mapButtonAtlas", Atlas.With("spot_1", "spot_2", "spot_3", "spot_4", "spot_5"),
                "buttonSprite", spot, "flag", flag, "starsGroup", starsGroup, "stars", stars);
        }
    }
}
