// Stands in for Unity's UnityEngine.EventSystems types the game uses (EventSystem, BaseEventData,
// PointerEventData, the pointer and select handler interfaces, UIBehaviour). Nothing is ray-cast: the host
// names the object a pointer goes down on, and EventSystem.PointerDown/PointerUp/PointerClick send
// the events to the handlers on it (or, as Unity does, on its nearest ancestor that has one).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        protected override void OnEnable() { current = this; }

        // The object the pointer went down on, per button, and the event data of that press.
        static readonly Dictionary<PointerEventData.InputButton, PointerEventData> s_Presses = new Dictionary<PointerEventData.InputButton, PointerEventData>();

        /// <summary>Pointer down on <paramref name="go"/>: IPointerDownHandler gets OnPointerDown, and the object
        /// that took it (or else the click handler) becomes the pressed one.</summary>
        public static void PointerDown(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            var data = new PointerEventData(current) { button = button, eligibleForClick = true };
            data.pointerPress = Send<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d)) ?? Handler<IPointerClickHandler>(go);
            s_Presses[button] = data;
        }

        /// <summary>Pointer up (over <paramref name="go"/>): the pressed object gets OnPointerUp.</summary>
        public static void PointerUp(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            if (!s_Presses.TryGetValue(button, out var data)) data = new PointerEventData(current) { button = button, pointerPress = Handler<IPointerUpHandler>(go) };
            s_Presses.Remove(button);
            if (data.pointerPress != null) Send<IPointerUpHandler>(data.pointerPress, data, (h, d) => h.OnPointerUp(d));
            s_Released = data;
        }

        /// <summary>Click after a down and up on <paramref name="go"/>: the click handler gets OnPointerClick when it
        /// is the object that was pressed.</summary>
        public static void PointerClick(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            var data = s_Released != null && s_Released.button == button ? s_Released : new PointerEventData(current) { button = button, pointerPress = Handler<IPointerClickHandler>(go), eligibleForClick = true };
            s_Released = null;
            var target = Handler<IPointerClickHandler>(go);
            if (target != null && target == data.pointerPress && data.eligibleForClick) Send<IPointerClickHandler>(target, data, (h, d) => h.OnPointerClick(d));
        }
        static PointerEventData s_Released;

        // The object itself or its nearest ancestor with an active, enabled handler of type T.
        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.GetComponents<T>())
                    if (!(c is Behaviour b) || b.isActiveAndEnabled) return t.gameObject;
            return null;
        }

        // Sends the event to every handler that is active and enabled on the handling object when the
        // event starts (one handler hiding the object doesn't keep it from the others); returns that object.
        static GameObject Send<T>(GameObject go, PointerEventData data, Action<T, PointerEventData> call)
        {
            var target = Handler<T>(go);
            if (target == null) return null;
            var handlers = new List<T>();
            foreach (var c in target.GetComponents<T>())
                if (!(c is Behaviour b) || b.isActiveAndEnabled) handlers.Add(c);
            foreach (var c in handlers) call(c, data);
            return target;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public bool eligibleForClick { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerPress { get; set; }
    }
}
