// Stand-ins for Unity's UI (uGUI) components that the scripts touch: Text (text, color) and Image, and the Button
// the host clicks (its onClick calls what the scene set up).
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour { }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
