// The main menu's achievements window: an element for every AchievementType, showing its picture (or the "_dis"
// one while the profile hasn't earned it), and the description that pressing an element shows.
using System;
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static class AchievementsWindow
    {
        /// <summary>The achievements' pictures in the atlas; each also has a "_dis" one.</summary>
        private static readonly string[] Pictures =
        {
            "architect", "argonaut", "artifact01", "artifact02", "bulldozer", "cartographer", "collector", "digger",
            "expert01", "expert02", "expert03", "fathers_daughter", "fearless", "fifth_seed", "gardener", "hunter",
            "knight", "mage", "patrol", "pilot", "pupil", "scorpions", "tempered", "treasure_hunter", "wizard"
        };

        /// <summary>
        /// Elements per grid row; with 200 between columns, five columns span x from -400 to 400.
        /// </summary>
        private const int Columns = 5;

        public static void Build(GameObject windows)
        {
            // Each picture and its "_dis" form are registered with the atlas before the grid's
            // sprites name them.
            foreach (string picture in Pictures) Atlas.With(picture, picture + "_dis");

            GameObject go = Kit.Obj("AchievementsPanel", windows, false);
            var panel = go.AddComponent<AchievementsPanel>();
            Kit.Label(go, "Title", "achievements_txt_header");

            GameObject descriptionGo = Kit.Obj("Description", go);
            GameObject tooltip = Kit.Obj("Panel", descriptionGo, false);
            Kit.Sprite(tooltip, "Background", "tooltip_bg");
            var description = Kit.Add<AchievementDescription>(descriptionGo, "titleLabel", Kit.Label(tooltip, "Title"),
                "bodyLabel", Kit.Label(tooltip, "Body"), "panel", tooltip);

            GameObject grid = Kit.Obj("Achievements", go);
            Array types = Enum.GetValues(typeof(AchievementType));
            for (int i = 0; i < types.Length; i++)
            {
                var type = (AchievementType)types.GetValue(i);
                int row = i / Columns;
                // Element i sits at column i % 5 and row i / 5: for i = 7 that is column 2, row 1,
                // so x = -400 + 400 = 0 and y = 300 - 150 = 150.
                GameObject element = Kit.Obj(type.ToString(), grid, true, -400f + 200f * (i % Columns), 300f - 150f * row);
                element.AddComponent<BoxCollider>();
                Kit.Add<tk2dUIItem>(element, "sendMessageTarget", element, "SendMessageOnDownMethodName", "OnButtonAchievement_Down",
                    "SendMessageOnUpMethodName", "OnButtonAchievement_Up");
                // Pictures[i] is taken by the enum's position, so Pictures has to list the
                // pictures in AchievementType's order and hold at least as many entries as the
                // enum has values. Every element starts on its "_dis" picture, and only the first
                // row gets an offsetDirection of -1.
                Kit.Add<AchievementElement>(element, "achievementDescription", description, "type", type, "trophieAtlas", Atlas.Main,
                    "trophieSprite", Kit.SpriteOn<tk2dSprite>(element, Pictures[i] + "_dis"), "offsetDirection", row == 0 ? -1f : 1f);
            }
            Kit.Button(go, "ButtonOk", panel, "OnButtonOk_Clicked", "common_btn_ok");
            // The panel and every element share the one description built above.
            Kit.Set(panel, "achievementDescription", description);
        }
    }
}
