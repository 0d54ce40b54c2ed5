// The extras scenes ExtrasArt, ExtrasMusic and ExtrasGuide, which the main menu's extras window leads to: no script
// of the game belongs to them, so they hold nothing.
namespace Host
{
    public static class ExtrasScenes
    {
        public static void Build()
        {
        }
    }
}
