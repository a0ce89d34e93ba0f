// Stand-in for UnityEngine.UI's controls: Selectable (with its navigation to neighbours), Button, Toggle/ToggleGroup, Slider, Scrollbar,
// InputField, Dropdown and ScrollRect. Each keeps its state; setting a value from a script or a click (a
// pointer event delivered by ExecuteEvents) changes it and fires the control's UnityEvent, as the engine
// documents. Values are clamped to their range; a disabled or non-interactable control ignores clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public bool interactable { get; set; } = true;
        /// <summary>Makes this the event system's selected object.</summary>
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
        public Graphic targetGraphic { get; set; }
        /// <summary>targetGraphic as an Image (null when it is none).</summary>
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        /// <summary>Interactable, and no CanvasGroup above it says otherwise.</summary>
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g == null || !g.enabled) continue;
                if (!g.interactable) return false;
                if (g.ignoreParentGroups) break;
            }
            return true;
        }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        protected bool Clickable(PointerEventData e) { return e.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable(); }

        /// <summary>The selectables that are active and enabled.</summary>
        public static List<Selectable> allSelectables { get { return FindObjectsOfType<Selectable>().Where(s => s.isActiveAndEnabled).ToList(); } }
        public Navigation navigation { get; set; } = Navigation.defaultNavigation;
        public Selectable FindSelectableOnLeft() { return Find(navigation.selectOnLeft, Navigation.Mode.Horizontal, Vector3.left); }
        public Selectable FindSelectableOnRight() { return Find(navigation.selectOnRight, Navigation.Mode.Horizontal, Vector3.right); }
        public Selectable FindSelectableOnUp() { return Find(navigation.selectOnUp, Navigation.Mode.Vertical, Vector3.up); }
        public Selectable FindSelectableOnDown() { return Find(navigation.selectOnDown, Navigation.Mode.Vertical, Vector3.down); }
        /// <summary>Explicit navigation gives the set neighbour; a mode with this axis gives the nearest interactable
        /// selectable whose centre lies that way (most in line and closest); otherwise none.</summary>
        Selectable Find(Selectable explicitOne, Navigation.Mode axis, Vector3 dir)
        {
            if (navigation.mode == Navigation.Mode.Explicit) return explicitOne;
            if ((navigation.mode & axis) == 0) return null;
            dir = transform.rotation * dir;
            Vector3 from = Centre(this);
            Selectable best = null;
            float bestScore = float.NegativeInfinity;
            foreach (Selectable s in allSelectables)
            {
                if (s == this || !s.IsInteractable() || s.navigation.mode == Navigation.Mode.None) continue;
                Vector3 v = Centre(s) - from;
                float along = Vector3.Dot(dir, v);
                if (along <= 0) continue;
                float score = along / v.sqrMagnitude;
                if (score > bestScore) { bestScore = score; best = s; }
            }
            return best;
        }
        static Vector3 Centre(Selectable s)
        {
            var rt = s.transform as RectTransform;
            return s.transform.TransformPoint(rt != null ? (Vector3)rt.rect.center : Vector3.zero);
        }
    }

    /// <summary>How a selectable finds its neighbours: none, along one axis or both by position, or the ones set.</summary>
    public struct Navigation
    {
        [Flags] public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
        public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData) { if (Clickable(eventData)) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        bool m_isOn;
        ToggleGroup m_group;
        public bool isOn { get { return m_isOn; } set { Set(value, true); } }
        /// <summary>The group this toggle is one choice of: joining it leaves the old group, and an on toggle turns the
        /// group's others off.</summary>
        public ToggleGroup group
        {
            get { return m_group; }
            set
            {
                m_group?.m_toggles.Remove(this);
                m_group = value;
                m_group?.m_toggles.Add(this);
                if (m_isOn) m_group?.NotifyToggleOn(this);
            }
        }
        void Set(bool value, bool notify)
        {
            if (m_isOn == value) return;
            if (!value && m_group != null && !m_group.allowSwitchOff && !m_group.m_switching) return;
            m_isOn = value;
            if (value) m_group?.NotifyToggleOn(this);
            if (notify) onValueChanged.Invoke(value);
        }
        public virtual void OnPointerClick(PointerEventData eventData) { if (Clickable(eventData)) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal List<Toggle> m_toggles = new List<Toggle>();   // not readonly: a copy of the group holds the copies of its toggles
        internal bool m_switching;
        public bool allowSwitchOff { get; set; }
        /// <summary>Turns off every other toggle of the group.</summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            m_switching = true;
            try { foreach (Toggle t in m_toggles.ToArray()) if (t != toggle) t.isOn = false; }
            finally { m_switching = false; }
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        float m_min, m_max = 1f, m_value;
        bool m_whole;
        public float minValue { get { return m_min; } set { m_min = value; Set(m_value, true); } }
        public float maxValue { get { return m_max; } set { m_max = value; Set(m_value, true); } }
        public float value { get { return m_value; } set { Set(value, true); } }
        public void SetValueWithoutNotify(float input) { Set(input, false); }
        /// <summary>Clamps to [minValue, maxValue] (rounded if wholeNumbers); fires onValueChanged when the value changes.</summary>
        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, Math.Min(m_min, m_max), Math.Max(m_min, m_max));
            if (m_whole) v = (float)Math.Round(v);
            if (v == m_value) return;
            m_value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        float m_value, m_size = 0.2f;
        public float size { get { return m_size; } set { m_size = Mathf.Clamp01(value); } }
        /// <summary>0..1; fires onValueChanged when it changes.</summary>
        public float value
        {
            get { return m_value; }
            set { float v = Mathf.Clamp01(value); if (v == m_value) return; m_value = v; onValueChanged.Invoke(v); }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public Text textComponent { get; set; }
        public int characterLimit { get; set; }
        string m_text = "";
        /// <summary>Cut to characterLimit (0 = none); fires onValueChanged when it changes.</summary>
        public string text
        {
            get { return m_text; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == m_text) return;
                m_text = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
        /// <summary>Starts editing: the field becomes the selected object, which gets the keys.</summary>
        public void ActivateInputField() { Select(); }
        /// <summary>Ends editing, as leaving the field does: fires onEndEdit with the text.</summary>
        public void DeactivateInputField() { onEndEdit.Invoke(m_text); }
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public Text captionText { get; set; }
        int m_value;
        /// <summary>Index of the chosen option, clamped to the options; fires onValueChanged when it changes.</summary>
        public int value
        {
            get { return m_value; }
            set { int v = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1)); if (v == m_value) return; m_value = v; RefreshShownValue(); onValueChanged.Invoke(v); }
        }
        /// <summary>Sets the chosen option and the caption, without firing onValueChanged.</summary>
        public void SetValueWithoutNotify(int input) { m_value = Mathf.Clamp(input, 0, Math.Max(0, options.Count - 1)); RefreshShownValue(); }
        public void AddOptions(List<string> texts) { options.AddRange(texts.Select(t => new OptionData(t))); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); m_value = 0; RefreshShownValue(); }
        public void RefreshShownValue() { if (captionText != null) captionText.text = m_value < options.Count ? options[m_value].text : ""; }
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }

    public class ScrollRect : UIBehaviour, IScrollHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        Vector2 m_normalized = new Vector2(0, 1);
        /// <summary>0..1 on each axis (1 = top); fires onValueChanged when it changes.</summary>
        public Vector2 normalizedPosition
        {
            get { return m_normalized; }
            set { var v = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y)); if (v == m_normalized) return; m_normalized = v; onValueChanged.Invoke(v); }
        }
        public float verticalNormalizedPosition { get { return m_normalized.y; } set { normalizedPosition = new Vector2(m_normalized.x, value); } }
        public virtual void OnScroll(PointerEventData data) { }
    }
}
