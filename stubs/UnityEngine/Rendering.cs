// Stand-ins for Unity's rendering parts, kept as plain state (nothing is drawn): Renderer (enabled, material) and
// its kinds, Material (mainTexture), Camera (targetTexture; Render draws nothing) and Graphics.Blit.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool enabledValue = true;
        private Material materialValue;

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        /// <summary>The renderer's material; one is made when it has none, so it always has one to change.</summary>
        public Material material
        {
            get
            {
                if (materialValue == null) materialValue = new Material();
                return materialValue;
            }
            set { materialValue = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        /// <summary>How long the trail's points live, in seconds.</summary>
        public float time = 5f;
    }

    public class Material : Object
    {
        private Texture mainTextureValue;

        public Texture mainTexture
        {
            get { return mainTextureValue; }
            set { mainTextureValue = value; }
        }
    }

    public class Camera : Behaviour
    {
        private RenderTexture targetTextureValue;

        /// <summary>Where the camera renders to; null for the screen.</summary>
        public RenderTexture targetTexture
        {
            get { return targetTextureValue; }
            set { targetTextureValue = value; }
        }

        /// <summary>Renders the camera's view; the stand-in draws nothing.</summary>
        public void Render() { }
    }

    public static class Graphics
    {
        /// <summary>Copies a texture into a render texture through a material's shader; with nothing drawn, there
        /// is nothing to copy.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}
