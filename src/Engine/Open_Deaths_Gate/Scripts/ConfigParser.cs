/*
 * Turns tab-separated text into a ConfigData. The text has a header row, then one action per row.
 * The result holds two parallel lists: what each action costs and what it gives. GetConfigData is
 * static, and getInt converts each cell.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


namespace TimeManagerEngine
{
    public class ConfigParser : MonoBehaviour 
    {
        public static ConfigData GetConfigData(string input)
        {
            var data = input.Split('\n').ToList();
            ConfigData configData = new ConfigData();

            configData.costs = new ODActionResourcesData();
            configData.costs.actions_resources = new List<ODActionResources>();
            configData.gives = new ODActionResourcesData();
            configData.gives.actions_resources = new List<ODActionResources>();


            // Starts at 1 to skip the header row. Rows whose first cell is empty are skipped,
            // including a trailing blank line.
            for (int i = 1; i < data.Count; i++)
            {
                var parts = data[i].Split('\t').ToList();

                if (!string.IsNullOrEmpty(parts[0]))
                {
                    // Columns 1–9 fill the cost record and columns 10–14 the gains record, and
                    // both records take the name from column 0. Each kept row therefore needs at
                    // least 15 cells, or the list indexing throws.
                    ODActionResources recordCosts = new ODActionResources();
                    recordCosts.name = parts[0];
                    recordCosts.humorist = getInt(parts[1]);
                    recordCosts.worker = getInt(parts[2]);
                    recordCosts.wizard = getInt(parts[3]);
                    recordCosts.fireman = getInt(parts[4]);
                    recordCosts.food = getInt(parts[5]);
                    recordCosts.wood = getInt(parts[6]);
                    recordCosts.stone = getInt(parts[7]);
                    recordCosts.gem = getInt(parts[8]);
                    recordCosts.time = getInt(parts[9]);

                    configData.costs.actions_resources.Add(recordCosts);

                    ODActionResources recordGives = new ODActionResources();
                    recordGives.name = parts[0];
                    recordGives.food = getInt(parts[10]);
                    recordGives.wood = getInt(parts[11]);
                    recordGives.stone = getInt(parts[12]);
                    recordGives.gem = getInt(parts[13]);
                    recordGives.map = getInt(parts[14]);

                    configData.gives.actions_resources.Add(recordGives);
                }
            }

            return configData;
        }

        /// <summary>
        /// Null or empty input returns defaultVal. Any other input goes to TryParse, and a
        /// non-numeric cell returns 0 because TryParse writes 0 to ret on failure.
        /// </summary>
        private static int getInt(string str, int defaultVal = 0) {
            int ret = defaultVal;
            if (!string.IsNullOrEmpty(str))
            {
                int.TryParse(str, out ret);
            }
            return ret;
        }

    }

}
