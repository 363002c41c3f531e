// Stand-in for the Unity engine: the event system's pointer interfaces, event data and ExecuteEvents.
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    // No scene object is needed: there is always one event system, which remembers the selected object.
    public class EventSystem
    {
        static EventSystem cur;
        public static EventSystem current { get => cur ??= new EventSystem(); set => cur = value; }
        public GameObject currentSelectedGameObject { get; private set; }
        /// <summary>
        /// Only the reference is stored; Unity's SetSelectedGameObject also sends deselect and
        /// select events to the old and new objects, which this stub never does.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is ignored and not stored, whereas Unity's event data keeps a
        /// reference to the event system it was made for.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button { get; set; }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, e) => h.OnPointerClick((PointerEventData)e);
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, e) => h.OnPointerDown((PointerEventData)e);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, e) => h.OnPointerUp((PointerEventData)e);
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, e) => h.OnPointerEnter((PointerEventData)e);
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, e) => h.OnPointerExit((PointerEventData)e);

        // Calls the handler on every active and enabled component of the target that has it.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            var handlers = target.GetComponents<T>().Where(h => !(h is Behaviour b) || (b.enabled && !b.dying)).ToArray();
            foreach (var h in handlers)
                try { functor(h, eventData); } catch (System.Exception e) { Engine.LogException(e); }
            return handlers.Length > 0;
        }
    }
}
