/*
 * Property-only containers that a JSON deserializer can fill: ODActionResourcesData holds the
 * actions_resources list, and each entry names an action with integer fields from food through
 * time.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class ODActionResources
    {
        public string name { get; set; }
        public int type { get; set; }
        public int food { get; set; }
        public int wood { get; set; }
        public int stone { get; set; }
        public int gem { get; set; }
        public int map { get; set; }
        public int worker { get; set; }
        public int fireman { get; set; }
        public int wizard { get; set; }
        public int humorist { get; set; }
        public int time { get; set; }
    }

    public class ODActionResourcesData
    {
        /// <summary>
        /// Stays null until it is assigned or filled during deserialization.
        /// </summary>
        public List<ODActionResources> actions_resources { get; set; }
    }

}
