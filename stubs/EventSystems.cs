// Stand-in for the Unity engine (headless): UnityEngine.EventSystems (UIBehaviour, EventSystem, PointerEventData, handler interfaces).

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        public virtual bool IsActive() => isActiveAndEnabled;
    }

    /// <summary>The current event system; one is created on first use when the scene has none. Pointer events come from StandIn.Engine.</summary>
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;

        public static EventSystem current
        {
            get
            {
                // A missing event system is created here on first access, whereas Unity's
                // EventSystem.current is simply null when the scene has none.
                if (s_Current == null)
                {
                    s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                }
                return s_Current;
            }
            set { s_Current = value; }
        }

        protected override void OnEnable()
        {
            s_Current = this;
        }

        /// <summary>True while a UI press (StandIn.Engine.PointerDown .. PointerUp) is in progress.</summary>
        public bool IsPointerOverGameObject(int pointerId) => StandIn.InputState.uiPressed;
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

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Camera enterEventCamera { get; set; }
        public GameObject pointerEnter { get; set; }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only PointerDown and PointerUp exist here, and EventTrigger reacts to nothing else; Unity's
    /// version also has entries for enter, exit, click, drag and more.
    /// </summary>
    public enum EventTriggerType
    {
        PointerDown,
        PointerUp,
    }

    /// <summary>The editor-wired pointer callbacks of a UI object (scenes use it; src does not).</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [System.Serializable]
        public class TriggerEvent : Events.UnityEvent<BaseEventData>
        {
        }

        [System.Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public System.Collections.Generic.List<Entry> triggers = new System.Collections.Generic.List<Entry>();

        public void OnPointerDown(PointerEventData eventData) => Fire(EventTriggerType.PointerDown, eventData);

        public void OnPointerUp(PointerEventData eventData) => Fire(EventTriggerType.PointerUp, eventData);

        private void Fire(EventTriggerType id, BaseEventData data)
        {
            foreach (Entry e in triggers)
            {
                if (e.eventID == id)
                {
                    e.callback.Invoke(data);
                }
            }
        }
    }
}
