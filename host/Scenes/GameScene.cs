// The scene "Game_temp": a level. Made in this order because objects start in the order they were made: the
// level's world and its managers, then the user interface, and last the two that load the level in their Start
// (ObjectsDataManager reads the config table, then LevelDataManager reads the level), so that everything that
// listens to the level's loading is there and listening.
namespace Host
{
    public static class GameScene
    {
        public static void Build()
        {
            GameWorld.Build();
            GameGui.Build();
            GameWorld.BuildLevelLoaders();
        }
    }
}
