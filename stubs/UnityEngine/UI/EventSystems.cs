// Stand-in for UnityEngine.EventSystems: EventSystem (current, the selected object (selecting one sends it OnSelect
// and the one before OnDeselect), RaycastAll over the UI graphics under the pointer), the pointer data, the handler
// interfaces, ExecuteEvents (delivers an event to the enabled handlers on an object, or the first object up the
// hierarchy that has one; the layout pass runs before the hit test), EventTrigger (calls its entries' callbacks for the events it takes) and
// StandaloneInputModule (turns Input's mouse into enter/exit, down/up/click, drag (begin/drag/end, then drop) and
// scroll events). On a screen-space overlay canvas a graphic's world rect is its
// screen rect; on a camera or world-space canvas the pointer is cast through the canvas's worldCamera onto the
// graphic's rect. A graphic's ICanvasRaycastFilter components then decide (given that camera, null for overlay), and a
// RectMask2D over it clips it to the mask's rect.
// Overlay graphics sort before camera and world canvases'. A PhysicsRaycaster on a camera adds the 3D colliders
// under the pointer (nearest first) after the UI graphics. The pointer's enter and press cameras are the camera
// of the canvas (or PhysicsRaycaster) hit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
        public EventSystem eventSystem { get; }
    }

    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 scrollDelta { get; set; }
        public InputButton button { get; set; }
        /// <summary>The mouse button's id (PointerInputModule.kMouseLeftId, kMouseRightId, kMouseMiddleId).</summary>
        public int pointerId { get; set; }
        public bool dragging { get; set; }
        public bool useDragThreshold { get; set; } = true;
        /// <summary>The camera of the canvas under the pointer (none for an overlay canvas).</summary>
        public Camera enterEventCamera { get { return pointerCurrentRaycast.eventCamera; } }
        public int clickCount { get; set; }
        public bool eligibleForClick { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject rawPointerPress { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public List<GameObject> hovered { get; } = new List<GameObject>();
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public float distance { get; set; }
        public int index { get; set; }
        public int depth { get; set; }
        /// <summary>The sortingOrder of the canvas the graphic draws in (its nearest that overrides sorting, or its root).</summary>
        public int sortingOrder { get; set; }
        public Vector2 screenPosition { get; set; }
        /// <summary>Where a 3D hit met its collider, and the surface normal there; a UI hit leaves the position zero
        /// and faces the normal back out of the graphic.</summary>
        public Vector3 worldPosition { get; set; }
        public Vector3 worldNormal { get; set; }
        /// <summary>The camera that cast the hit (its canvas's worldCamera or the PhysicsRaycaster's); null for overlay.</summary>
        internal Camera eventCamera { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        /// <summary>The selected object (a Selectable's Select sets it).</summary>
        public GameObject currentSelectedGameObject { get; private set; }
        /// <summary>Selects an object: the one selected before gets OnDeselect, the new one OnSelect.</summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject) return;
            var data = new BaseEventData(this);
            ExecuteEvents.Execute(currentSelectedGameObject, data, ExecuteEvents.deselectHandler);
            currentSelectedGameObject = selected;
            ExecuteEvents.Execute(selected, data, ExecuteEvents.selectHandler);
        }
        protected virtual void OnEnable() { if (current == null) current = this; }
        protected virtual void OnDisable() { if (current == this) current = null; }
        protected virtual void Update() { if (current == this) GetComponent<BaseInputModule>()?.Process(); }

        /// <summary>The raycast-target graphics under the pointer (inside a Canvas, not behind a CanvasGroup that
        /// blocks no raycasts, passed by their raycast filters), overlay canvases first, then the higher sorting order
        /// first, each topmost (drawn last) first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            UI.LayoutGroup.LayoutAll();
            var corners = new Vector3[4];
            int depth = 0;
            Vector2 p = eventData.position;
            if (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) return;   // a pointer off the screen reaches nothing
            foreach (UI.Graphic g in FindObjectsOfType<UI.Graphic>())
            {
                depth++;
                Canvas canvas = g.GetComponentInParent<Canvas>();
                if (!g.raycastTarget || canvas == null || !BlocksRaycasts(g.transform)) continue;
                Canvas root = canvas.rootCanvas;
                Camera cam = root.renderMode == RenderMode.ScreenSpaceOverlay ? null : root.worldCamera;
                g.rectTransform.GetWorldCorners(corners);
                if (cam == null ? p.x < corners[0].x || p.x > corners[2].x || p.y < corners[0].y || p.y > corners[2].y : !OnScreenQuad(corners, cam, p)) continue;
                if (g.gameObject.GetComponents<Component>().Any(c => c is UI.ICanvasRaycastFilter f && (!(c is Behaviour b) || b.enabled) && !f.IsRaycastLocationValid(p, cam))) continue;
                if (Clipped(g.transform, p, cam)) continue;
                Canvas sorting = canvas;
                while (!sorting.overrideSorting && sorting != root) sorting = sorting.transform.parent.GetComponentInParent<Canvas>();
                raycastResults.Add(new RaycastResult { gameObject = g.gameObject, depth = depth, sortingOrder = sorting.sortingOrder, screenPosition = p, worldNormal = -g.transform.forward, eventCamera = cam });
            }
            raycastResults.Sort((a, b) => a.eventCamera == null != (b.eventCamera == null) ? (a.eventCamera == null ? -1 : 1)
                : a.sortingOrder != b.sortingOrder ? b.sortingOrder.CompareTo(a.sortingOrder) : b.depth.CompareTo(a.depth));
            foreach (PhysicsRaycaster pr in FindObjectsOfType<PhysicsRaycaster>())
            {
                Camera cam = pr.GetComponent<Camera>();
                if (!pr.enabled || cam == null || !cam.enabled) continue;
                var hits = Physics.RaycastAll(cam.ScreenPointToRay(eventData.position), cam.farClipPlane);
                Array.Sort(hits, (x, y) => x.distance.CompareTo(y.distance));
                foreach (RaycastHit h in hits)
                    raycastResults.Add(new RaycastResult { gameObject = h.collider.gameObject, distance = h.distance, screenPosition = eventData.position, worldPosition = h.point, worldNormal = h.normal, eventCamera = cam });
            }
            for (int i = 0; i < raycastResults.Count; i++) { RaycastResult r = raycastResults[i]; r.index = i; raycastResults[i] = r; }
        }
        /// <summary>Whether a screen point lies in the quad of world corners seen by the camera (a quad of no area holds none).</summary>
        static bool OnScreenQuad(Vector3[] corners, Camera cam, Vector2 p)
        {
            bool left = false, right = false;
            for (int i = 0; i < 4; i++)
            {
                Vector2 a = cam.WorldToScreenPoint(corners[i]), b = cam.WorldToScreenPoint(corners[(i + 1) % 4]);
                float cross = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
                if (cross > 0) left = true; else if (cross < 0) right = true;
            }
            return left != right;
        }
        /// <summary>Whether a RectMask2D over t clips the point away.</summary>
        static bool Clipped(Transform t, Vector2 p, Camera cam)
        {
            for (; t != null; t = t.parent)
                if (t.GetComponent<UI.RectMask2D>() is UI.RectMask2D m && m.enabled && !m.IsRaycastLocationValid(p, cam)) return true;
            return false;
        }
        static bool BlocksRaycasts(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g == null || !g.enabled) continue;
                if (!g.blocksRaycasts) return false;
                if (g.ignoreParentGroups) return true;
            }
            return true;
        }
    }

    /// <summary>On a camera: lets the event system hit the scene's colliders under the pointer.</summary>
    [RequireComponent(typeof(Camera))]
    public class PhysicsRaycaster : UIBehaviour
    {
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        internal abstract void Process();
    }

    public abstract class PointerInputModule : BaseInputModule
    {
        public const int kMouseLeftId = -1;
        public const int kMouseRightId = -2;
    }

    /// <summary>Mouse input: hover sends enter/exit; each button (left, right, middle, each with its own pointer
    /// data and pointerId) sends down/up and a click when released over the object pressed; moving 10 px or more
    /// with a button held begins a drag of the object under the press that handles drags (begin, drag each move,
    /// then drop on the object under the release and end; a drag cancels the click); the wheel sends scroll.</summary>
    public class StandaloneInputModule : PointerInputModule
    {
        public const float dragThreshold = 10f;
        readonly PointerEventData[] m_buttons = new PointerEventData[3];
        internal override void Process()
        {
            EventSystem es = GetComponent<EventSystem>();
            Vector2 pos = Input.mousePosition;
            var hits = new List<RaycastResult>();
            GameObject hit = null;
            for (int b = 0; b < 3; b++)
            {
                var data = m_buttons[b] ?? (m_buttons[b] = new PointerEventData(es) { position = pos });
                data.delta = pos - data.position;
                data.position = pos;
                data.button = (PointerEventData.InputButton)b;
                data.pointerId = -1 - b;
                if (b == 0)
                {
                    data.scrollDelta = Input.mouseScrollDelta;
                    es.RaycastAll(data, hits);
                    hit = hits.Count > 0 ? hits[0].gameObject : null;
                    EnterExit(data, hit);
                }
                data.pointerCurrentRaycast = hits.Count > 0 ? hits[0] : default(RaycastResult);
                ProcessButton(data, b, hit);
                if (b == 0 && data.scrollDelta != Vector2.zero) ExecuteEvents.ExecuteHierarchy(hit, data, ExecuteEvents.scrollHandler);
            }
        }
        static void ProcessButton(PointerEventData data, int b, GameObject hit)
        {
            Vector2 pos = data.position;
            if (Input.GetMouseButtonDown(b))
            {
                data.pressPosition = pos;
                data.eligibleForClick = true;
                data.dragging = false;
                data.rawPointerPress = hit;
                data.pointerPress = ExecuteEvents.ExecuteHierarchy(hit, data, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit);
                data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(hit);
            }
            else if (Input.GetMouseButton(b) && data.pointerDrag != null)
            {
                if (!data.dragging && (!data.useDragThreshold || (pos - data.pressPosition).sqrMagnitude >= dragThreshold * dragThreshold))
                {
                    ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                    data.dragging = true;
                }
                if (data.dragging && data.delta != Vector2.zero)
                {
                    if (data.pointerPress != data.pointerDrag)
                    {
                        ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                        data.pointerPress = data.rawPointerPress = null;
                    }
                    data.eligibleForClick = false;
                    ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
                }
            }
            if (Input.GetMouseButtonUp(b))
            {
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                if (data.eligibleForClick && data.pointerPress != null && data.pointerPress == ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit))
                {
                    data.clickCount++;
                    ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
                }
                if (data.pointerDrag != null && data.dragging)
                {
                    ExecuteEvents.ExecuteHierarchy(hit, data, ExecuteEvents.dropHandler);
                    ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
                }
                data.eligibleForClick = false;
                data.dragging = false;
                data.pointerPress = data.rawPointerPress = data.pointerDrag = null;
            }
        }
        static void EnterExit(PointerEventData data, GameObject hit)
        {
            if (hit == data.pointerEnter) return;
            var chain = new List<GameObject>();
            for (Transform t = hit != null ? hit.transform : null; t != null; t = t.parent) chain.Add(t.gameObject);
            foreach (GameObject old in data.hovered.ToArray())
                if (!chain.Contains(old)) { ExecuteEvents.Execute(old, data, ExecuteEvents.pointerExitHandler); data.hovered.Remove(old); }
            data.pointerEnter = hit;
            foreach (GameObject go in chain)
                if (!data.hovered.Contains(go)) { data.hovered.Add(go); ExecuteEvents.Execute(go, data, ExecuteEvents.pointerEnterHandler); }
        }
    }

    public enum EventTriggerType
    {
        PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Drop = 6, Scroll = 7,
        UpdateSelected = 8, Select = 9, Deselect = 10, Move = 11, InitializePotentialDrag = 12, BeginDrag = 13, EndDrag = 14,
        Submit = 15, Cancel = 16
    }

    /// <summary>Receives the event system's events and calls, for each, the callbacks of its entries in `triggers`. As
    /// Unity documents it, an object with an EventTrigger takes all these events (with or without an entry for them),
    /// so none of them goes on to its parents.</summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IScrollHandler, ISelectHandler,
        IDeselectHandler, IMoveHandler
    {
        [Serializable] public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        [SerializeField] List<Entry> m_Delegates;
        public List<Entry> triggers { get { return m_Delegates ?? (m_Delegates = new List<Entry>()); } set { m_Delegates = value; } }

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry e in triggers.ToArray())
                if (e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
        }
        public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
        public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
        public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
        public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
        public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
        public virtual void OnDrop(PointerEventData eventData) { Execute(EventTriggerType.Drop, eventData); }
        public virtual void OnScroll(PointerEventData eventData) { Execute(EventTriggerType.Scroll, eventData); }
        public virtual void OnSelect(BaseEventData eventData) { Execute(EventTriggerType.Select, eventData); }
        public virtual void OnDeselect(BaseEventData eventData) { Execute(EventTriggerType.Deselect, eventData); }
        public virtual void OnMove(AxisEventData eventData) { Execute(EventTriggerType.Move, eventData); }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            if (!(data is T t)) throw new ArgumentException("Invalid type: " + data?.GetType() + " passed to event expecting " + typeof(T));
            return t;
        }
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IScrollHandler> scrollHandler { get; } = (h, d) => h.OnScroll(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IDropHandler> dropHandler { get; } = (h, d) => h.OnDrop(ValidateEventData<PointerEventData>(d));
        public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
        public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);

        static List<T> Handlers<T>(GameObject target) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return new List<T>();
            return target.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToList();
        }
        /// <summary>Calls functor on each enabled T on target; true if there was one.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = Handlers<T>(target);
            foreach (T h in handlers)
            {
                try { functor(h, eventData); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handlers.Count > 0;
        }
        /// <summary>Executes on the first object from root up its parents that handles T; returns it, or null.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            GameObject go = GetEventHandler<T>(root);
            if (go != null) Execute(go, eventData, callbackFunction);
            return go;
        }
        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler { return Handlers<T>(go).Count > 0; }
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root != null ? root.transform : null; t != null; t = t.parent)
                if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }
    }
}
