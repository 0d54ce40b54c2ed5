// The scenes the host can load, by the names the game's code uses.
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            EngineLoop.RegisterScene("MainMenu", MainMenuScene.Build);
        }
    }
}
