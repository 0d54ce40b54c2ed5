// The scene "Loader": the loading screen every scene change goes through (Player.NextScene says where to). Loader
// fills its progress bar, then lets the next scene in. For a level ("Game_temp") the Loader also has the background
// prepared: BackTextureManager reads the level's environment into EnvironmentManager and renders it, with its camera,
// into the global BackgroundRenderTexture.
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static class LoaderScene
    {
        public static void Build()
        {
            Kit.Obj("Camera").AddComponent<tk2dCamera>();
            Kit.Sprite(null, "Background", "bg_loader");
            GameObject bar = Kit.Obj("ProgressBar");
            var progress = bar.AddComponent<tk2dUIProgressBar>();
            tk2dSprite fill = Kit.Sprite(bar, "Fill", "progress_bar_fill");
            Kit.Add<Loader>(Kit.Obj("Loader"), "progresRender", fill.GetComponent<MeshRenderer>(), "progress", progress);

            Kit.Obj("BackgroundRenderTexture").AddComponent<BackgroundRenderTexture>();
            Kit.Add<EnvironmentManager>(Kit.Obj("EnvironmentManager"), "baseEnvObjectPrefab", Prefabs.EnvObject, "_environments", Prefabs.Environments);
            GameObject backCamera = Kit.Obj("BackTextureCamera", null, false);
            Kit.Add<BackTextureManager>(Kit.Obj("BackTextureManager"), "backTextureCamera", backCamera.AddComponent<Camera>(),
                "backTK2dCamera", backCamera.AddComponent<tk2dCamera>());
        }
    }
}
