// The scenes the host can load, by the names the game's code uses.
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            EngineLoop.RegisterScene("MainMenu", MainMenuScene.Build);
            EngineLoop.RegisterScene("ExtrasTrophy", TrophyRoomScene.Build);
            EngineLoop.RegisterScene("Loader", LoaderScene.Build);
            EngineLoop.RegisterScene("MetaMap", MetaMapScene.Build);
            EngineLoop.RegisterScene("Comics_new01", ComicsScenes.Build);
            EngineLoop.RegisterScene("Game_temp", GameScene.Build);
            EngineLoop.RegisterScene("ExtrasArt", ExtrasScenes.Build);
            EngineLoop.RegisterScene("ExtrasMusic", ExtrasScenes.Build);
            EngineLoop.RegisterScene("ExtrasGuide", ExtrasScenes.Build);
        }
    }
}
