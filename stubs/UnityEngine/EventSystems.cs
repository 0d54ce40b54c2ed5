// Stand-ins for UnityEngine.EventSystems: the pointer enter/exit handlers and the event data they are given.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Holds no pointer data, unlike Unity's.
    /// </summary>
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
