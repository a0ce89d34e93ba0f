/*
 * A prefab-ready UI view that combines visibility control, per-view key/value data, RectTransform
 * position and size helpers, coroutine slide animations and pointer events that hand handlers the
 * PointerEventData. Visibility follows the same scheme as GalbevelUIComponent: Show and Hide keep
 * the object active and set CanvasGroup alpha and raycast blocking, and Vanish deactivates it.
 * Reading DisplayStatus reports Vanish for any object that is itself inactive. Positions are
 * anchored positions of the RectTransform, and sizes are set through SetSizeWithCurrentAnchors.
 * Animate_Slide and Animate_SlideTo start coroutines that step LocalPosition toward a target and
 * snap to it at the end.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

namespace TorlaDex
{
    /// <summary>
    /// 组件, 可以放到prefab 上作为View
    /// </summary>
    [AddComponentMenu("GalbevelUI/GalbevelUIComponent")]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class GalbevelUIView : GalbevelUIBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField]
        private DisplayStatus displayStatus;

        /// <summary>
        /// Each raise wraps the PointerEventData in a new
        /// GalbevelUIEventArgs&lt;PointerEventData&gt;, so handlers read it from Data.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData>> OnPointerClickEvent;
        [field: NonSerialized]
        public event EventHandler<GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData>> OnPointerEnterEvent;
        [field: NonSerialized]
        public event EventHandler<GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData>> OnPointerExitEvent;
        [field: NonSerialized]
        public event EventHandler<GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData>> OnPointerDownEvent;
        [field: NonSerialized]
        public event EventHandler<GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData>> OnPointerUpEvent;

        public GalbevelUIData UIData
        {
            get
            {
                return uiData;
            }
            set
            {
                // Accepts null, which the getter then returns as is; the field starts as an empty
                // GalbevelUIData, so a view never given data still has its own store.
                uiData = value;
            }
        }

        private GalbevelUIData uiData = new GalbevelUIData();

        /// <summary>
        /// The position is the anchored position in both the getter and the setter, and the size is
        /// the size of rect.
        /// </summary>
        public Rect LocalRect
        {
            // anchoredPosition is the pivot's offset from the anchors, while rect.size is the real
            // size, so with stretched anchors this differs from pairing LocalPosition with Size.
            get { return new Rect(rectTransform.anchoredPosition, rectTransform.rect.size); }
            set 
            {
                rectTransform.anchoredPosition = value.position;
                rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, value.width);
                rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, value.height);
            }
        }

        public Vector2 LocalPosition
        {
            get { return rectTransform.anchoredPosition; }
            set { rectTransform.anchoredPosition = value; }
        }

        public Vector2 GlobalPosition
        {
            get { return rectTransform.GetGlobalPosition(); }
            set 
            {
                // The offset is measured between global positions and added unchanged to the
                // anchored position: going from a GlobalPosition of (100, 50) to (120, 50) shifts
                // LocalPosition by (20, 0), which lands on the requested value only when
                // GetGlobalPosition moves one-for-one with anchoredPosition.
                var deltaVector = value - GlobalPosition;
                LocalPosition = LocalPosition + deltaVector;
            }
        }

        public Canvas Canvas
        {
            get {   return GetComponentInParent<Canvas>(); }
        }

        public Canvas RootCanvas
        {
            get 
            {
                var canvas = Canvas;
                // GetComponentInParent searches this object and then its parents; a root canvas
                // found that way is returned as is, a nested one is replaced by its rootCanvas.
                if (canvas.isRootCanvas) return canvas;
                return canvas.rootCanvas;
            }
        }

        public Vector2 Size
        {
            // sizeDelta equals the rect size only when the anchors meet at one point; stretched
            // across a 100-wide parent with a 100-wide rect it gives 0 for x, while the setter
            // sets the actual width and height.
            get { return rectTransform.sizeDelta; }
            set
            {
                rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, value.x);
                rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, value.y);
            }
        }

        public CanvasRenderer CanvasRenderer
        {
            get { return gameObject.GetOrAddComponent<CanvasRenderer>(); }
        }

        public CanvasGroup CanvasGroup
        {
            get { return gameObject.GetOrAddComponent<CanvasGroup>(); }
        }

        public RectTransform rectTransform
        {
            get { return this.transform as RectTransform; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void InitUI()
        {
            base.InitUI();
        }

        /// <summary>
        /// 重置UI
        /// </summary>
        public virtual void ResetUI() 
        {

        }

        /// <summary>
        /// 更新布局
        /// </summary>
        public virtual void UpdateLayout()
        { 
        
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();

            switch (displayStatus)
            {
                // This case keeps the current active state, so on an inactive view the alpha and
                // raycast change is invisible and the next DisplayStatus read reports Vanish.
                case DisplayStatus.Hide:
                    if (CanvasGroup != null)
                    {
                        CanvasGroup.alpha = 0;
                    }
                    if (CanvasGroup != null)
                    {
                        CanvasGroup.blocksRaycasts = false;
                    }
                    break;
                case DisplayStatus.Show:
                    gameObject.SetActive(true);
                    if (CanvasGroup != null)
                    {
                        CanvasGroup.alpha = 1;
                    }
                    if (CanvasGroup != null)
                    {
                        CanvasGroup.blocksRaycasts = true;
                    }
                    gameObject.SetActive(true);
                    break;
                // Alpha is reset to 1 before deactivation, so a later direct SetActive(true) shows
                // the view opaque, though it ignores raycasts until Show runs.
                case DisplayStatus.Vanish:
                    if (CanvasGroup != null)
                    {
                        CanvasGroup.alpha = 1;
                    }
                    if (CanvasGroup != null)
                    {
                        CanvasGroup.blocksRaycasts = false;
                    }
                    gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// 显示状态
        /// </summary>
        public DisplayStatus DisplayStatus
        {
            get
            {
                // activeSelf ignores parents, so only deactivating this object itself, not an
                // ancestor, turns the stored status into Vanish.
                if (!gameObject.activeSelf)
                {
                    displayStatus = DisplayStatus.Vanish;
                }

                return displayStatus;
            }
            set { displayStatus = value; UpdateUI(); }
        }

        /// <summary>
        /// 隐藏属性
        /// </summary>
        /// <param name="callback"></param>
        public virtual void Hide(System.Action callback = null)
        {
            displayStatus = DisplayStatus.Hide;
            // Activated first so a view left inactive by Vanish can be hidden; it then stays
            // active, invisible and out of raycasts.
            gameObject.SetActive(true);
            if (CanvasGroup != null)
            {
                CanvasGroup.alpha = 0;
            }
            if (CanvasGroup != null)
            {
                CanvasGroup.blocksRaycasts = false;
            }
        }

        /// <summary>
        /// 显示属性
        /// </summary>
        /// <param name="callback"></param>
        public virtual void Show(System.Action callback = null)
        {
            displayStatus = DisplayStatus.Show;
            gameObject.SetActive(true);
            if (CanvasGroup != null)
            {
                CanvasGroup.alpha = 1;
            }
            if (CanvasGroup != null)
            {
                CanvasGroup.blocksRaycasts = true;
            }
        }

        /// <summary>
        /// 影藏当前属性
        /// </summary>
        /// <param name="callback"></param>
        public virtual void Vanish(System.Action callback = null)
        {
            displayStatus = DisplayStatus.Vanish;
            // Only deactivates; alpha and raycast values left by an earlier Hide remain on the
            // CanvasGroup.
            gameObject.SetActive(false);
        }

        public virtual void Animate_FadeIn(float timeout = 0.3f, System.Action callback = null)
        {

        }

        public virtual void Animate_FadeOut(float timeout = 0.3f, System.Action callback = null)
        {

        }

        public virtual void Animate_FadeToggle(float timeout = 0.3f, System.Action callback = null)
        {

        }

        public virtual void Animate_FadeTo(float opacity, float timeout = 0.3f, System.Action callback = null)
        {

        }

        /// <summary>
        /// 协程滑动到某处
        /// </summary>
        /// <param name="delay"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        IEnumerator _Animate_Slide(float x, float y, float delay = 0.3f, System.Action callback = null)
        {
            // Waits one frame before reading the start position, so moves made earlier in the same
            // frame count as the start.
            yield return null;
            Vector2 tarPos = this.LocalPosition + new Vector2(x, y);
            Vector2 srcPos = this.LocalPosition;
            float refresh_interval = 0.01f;
            Vector2 dir = (tarPos - srcPos);
            // The offset is split into delay / 0.01 ticks: sliding by (30, 0) with delay 0.3 gives
            // a step of (1, 0), and t counts up by 0.01 for about 30 ticks before the loop ends.
            Vector2 move_interval = dir / delay * refresh_interval;
            Vector2 currentPos = this.LocalPosition;
            float t = 0;
            while (t < delay)
            {
                // WaitForSeconds resumes on the first frame after the time has passed, so each
                // tick lasts at least a frame; at 60 frames per second the 30 ticks above take
                // about 0.5 s rather than 0.3 s.
                yield return new WaitForSeconds(refresh_interval); ;
                currentPos += move_interval;
                // currentPos is tracked locally, so any change other code makes to the position
                // during the slide is overwritten on the next tick.
                this.LocalPosition = currentPos;
                t += refresh_interval;
            }
            // Snaps to the exact target to absorb float error from adding the step repeatedly;
            // with delay 0 or less the loop never runs and this jump is the whole animation,
            // although move_interval was divided by that delay.
            this.LocalPosition = tarPos;
        }

        /// <summary>
        /// 滑动到某处
        /// </summary>
        /// <param name="delay"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        IEnumerator _Animate_SlideTo(float x, float y, float delay = 0.3f, System.Action callback = null)
        {
            yield return null;
            // The target is an absolute anchored position, so sliding to (0, 0) from (40, 20)
            // moves by (-40, -20) in the same stepped way as _Animate_Slide.
            Vector2 tarPos = new Vector2(x, y);
            Vector2 srcPos = this.LocalPosition;
            float refresh_interval = 0.01f;
            Vector2 dir = (tarPos - srcPos);
            Vector2 move_interval = dir / delay * refresh_interval;

            Vector2 currentPos = this.LocalPosition;
            float t = 0;
            while (t < delay)
            {
                yield return new WaitForSeconds(refresh_interval); ;
                currentPos += move_interval;
                this.LocalPosition = currentPos;
                t += refresh_interval;
            }

            this.LocalPosition = tarPos;
        }

        /// <summary>
        /// Slide this instance.
        /// </summary>
        public virtual void Animate_Slide(float x, float y, float delay = 0.3f, System.Action callback = null)
        {
            // StartCoroutine needs this object to be active; a second slide started before the
            // first ends leaves both coroutines writing LocalPosition.
            StartCoroutine(_Animate_Slide(x, y, delay, callback));
        }

        public virtual void Animate_SlideTo(float x, float y, float delay = 0.3f, System.Action callback = null)
        {
            StartCoroutine(_Animate_SlideTo(x, y, delay, callback));
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="eventData"></param>
        public virtual void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (OnPointerClickEvent != null)
            {
                OnPointerClickEvent(this, new GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData>(eventData));
            }
        }

        /// <summary>
        /// Raises the pointer enter event.
        /// </summary>
        /// <param name="eventData">Event data.</param>
        public virtual void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (OnPointerEnterEvent != null)
            {
                OnPointerEnterEvent(this, new GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData>(eventData));
            }
        }

        /// <summary>
        /// Raises the pointer exit event.
        /// </summary>
        /// <param name="eventData">Event data.</param>
        public virtual void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (OnPointerExitEvent != null)
            {
                OnPointerExitEvent(this, new GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData>(eventData));
            }
        }

        /// <summary>
        /// The is pointer downing.
        /// </summary>
        public bool IsPointerDowning;

        /// <summary>
        /// Raises the pointer down event.
        /// </summary>
        /// <param name="eventData">Event data.</param>
        public virtual void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Set before the event is raised, so handlers already see the new value; OnPointerUp
            // clears it in the same order.
            IsPointerDowning = true;
            if (OnPointerDownEvent != null)
            {
                OnPointerDownEvent(this, new GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData>(eventData));
            }
        }

        /// <summary>
        /// Raises the pointer up event.
        /// </summary>
        /// <param name="eventData">Event data.</param>
        public virtual void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
        {
            IsPointerDowning = false;
            if (OnPointerUpEvent != null)
            {
                OnPointerUpEvent(this, new GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData>(eventData));
            }
        }
    }
}
