namespace TimeManagerEngine
{
    /// <summary>
    /// Таблица действий из config.tsv: что действие стоит (costs, с временем) и что оно даёт (gives).
    /// </summary>
    public class ConfigData
    {
        /// <summary>
        /// costs holds what the action consumes, including its time; gives holds its yield.
        /// </summary>
        public ODActionResourcesData costs;
        public ODActionResourcesData gives;
    }
}
