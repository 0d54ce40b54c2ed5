// Stand-ins for Unity's UI (uGUI) components that the scripts touch: Text (text, color) and Image.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour { }
}
