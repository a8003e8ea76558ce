// Stand-in for the Unity engine (UnityEngine.EventSystems): the event system, pointer event data and drag handler
// interfaces. There is no pointer input here, so nothing is ever under the pointer.
// Plain replacement so the game's scripts run outside Unity.
namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; set; } = new EventSystem();

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
