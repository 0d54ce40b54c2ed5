// The level's world and its managers (being written).
namespace Host
{
    public static class GameWorld
    {
        public static void Build() { }

        public static void BuildLevelLoaders() { }
    }
}
