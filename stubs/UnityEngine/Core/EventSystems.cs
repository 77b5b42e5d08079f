// Stand-in for the Unity engine's UnityEngine.EventSystems pointer events (runs the game's code here; not the engine).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    /// <summary>
    /// Only position and the three object fields exist in this stub; Unity's PointerEventData also
    /// carries fields such as delta, button and pressPosition.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public GameObject pointerPress;
        public GameObject pointerDrag;
        public GameObject pointerEnter;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
