// The scenes the host can load, by the names the game's code uses.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Maps every scene name to the method EngineLoop is given for building it; one builder can
    /// serve two names, as ExtrasArt and ExtrasGuide show.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            EngineLoop.RegisterScene("MainMenu", MainMenuScene.Build);
            EngineLoop.RegisterScene("ExtrasTrophy", TrophyRoomScene.Build);
            EngineLoop.RegisterScene("Loader", LoaderScene.Build);
            EngineLoop.RegisterScene("MetaMap", MetaMapScene.Build);
            EngineLoop.RegisterScene("Comics_new01", ComicsScenes.BuildOpening);
            // Each lambda captures its own pass's number, since a C# foreach variable is fresh on
            // every pass, so "Comics_new03" calls Build("03").
            foreach (string number in new[] { "02", "03", "04", "05", "06", "08" })
                EngineLoop.RegisterScene("Comics_new" + number, () => ComicsScenes.Build(number));
            EngineLoop.RegisterScene("Game_temp", GameScene.Build);
            EngineLoop.RegisterScene("ExtrasArt", ExtrasScenes.Build);
            EngineLoop.RegisterScene("ExtrasMusic", ExtrasScenes.BuildMusic);
            EngineLoop.RegisterScene("ExtrasGuide", ExtrasScenes.Build);
        }
    }
}
