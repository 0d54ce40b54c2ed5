// The Trophy assets, one for each TrophyType: the level whose epic ruin holds it and its two strings. The level's
// TrophyGameManager and the trophy room hold the same assets, as the project's asset files would.
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static class Trophies
    {
        /// <summary>The first trophy's level (level 20 holds the first epic ruin); the next ones follow every LevelStep levels.</summary>
        public const int FirstLevel = 20, LevelStep = 4;

        private static List<Trophy> all;

        public static List<Trophy> All
        {
            get
            {
                if (all != null) return all;
                all = new List<Trophy>();
                for (int i = 0; i < (int)TrophyType.Max; i++)
                {
                    var trophy = ScriptableObject.CreateInstance<Trophy>();
                    string key = "artifacts_txt_art" + (i + 1).ToString("D2");
                    Kit.Set(trophy, "_level", FirstLevel + i * LevelStep, "_trophyType", (TrophyType)i,
                        "_localizationHeader", key + "_header", "_localizationDescription", key + "_description");
                    trophy.name = ((TrophyType)i).ToString();
                    all.Add(trophy);
                }
                return all;
            }
        }
    }
}
