/*
 * Drives a UI element's visibility from a stored DisplayStatus and relays Unity pointer callbacks
 * as C# events. Show keeps the object active with a CanvasGroup at alpha 1 that blocks raycasts.
 * Hide keeps it active at alpha 0 with raycasts off, and Vanish deactivates the GameObject. Show,
 * Hide and Vanish write the status and apply it themselves, while assigning the DisplayStatus
 * property applies it through UpdateUI. Reading the property rewrites the stored value to Vanish
 * whenever the object itself is inactive, so a SetActive(false) made elsewhere is picked up on the
 * next read.
 */
using UnityEngine;

using UnityEngine.EventSystems;

namespace TorlaDex
{
    /// <summary>
    /// Pointer events raise plain EventArgs.Empty, so handlers get no pointer data; GalbevelUIView
    /// passes the PointerEventData instead.
    /// </summary>
    [AddComponentMenu("GalbevelUI/GalbevelUIComponent")]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class GalbevelUIComponent : GalbevelUIBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler,IPointerDownHandler,IPointerUpHandler
    {
        [System.NonSerialized]
        private GalbevelUIComponent father;

        /// <summary>
        /// Serialized so a status picked in the Inspector is saved with the scene or prefab; the
        /// DisplayStatus getter may overwrite it with Vanish.
        /// </summary>
        [SerializeField]
        private DisplayStatus displayStatus;

        public CanvasRenderer CanvasRenderer
        {
            get { return gameObject.GetOrAddComponent<CanvasRenderer>(); }
        }

        public CanvasGroup CanvasGroup
        {
            // Looked up anew on every access; UpdateUI, Show and Hide read it up to four times per
            // call, each time repeating the GetOrAddComponent call.
            get { return gameObject.GetOrAddComponent<CanvasGroup>(); }
        }

        public RectTransform rectTransform
        {
            // The as-cast yields null for a plain Transform;
            // RequireComponent(typeof(RectTransform)) on the class is what keeps this non-null.
            get { return this.transform as RectTransform; }
        }

        /// <summary>
        /// 显示状态
        /// </summary>
        public DisplayStatus DisplayStatus
        {
            get 
            {
                // activeSelf ignores parents, so a child under an inactive parent keeps its stored
                // status; only deactivating this object itself turns the result into Vanish.
                if (!gameObject.activeSelf)
                {
                    displayStatus = DisplayStatus.Vanish;
                }

                return displayStatus; 
            }
            // Stores the value and then applies it through UpdateUI, so assigning the same status
            // again reapplies the alpha, raycast and active settings.
            set { displayStatus = value;UpdateUI(); }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void InitUI()
        {
            base.InitUI();
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();

            switch (displayStatus)
            {
                // Unlike Hide(), this case leaves the active state untouched, so for an object
                // that is already inactive the next read of DisplayStatus reports Vanish again.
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
                // Alpha goes back to 1 before deactivation, so if other code later calls
                // SetActive(true) directly the object appears opaque, though raycasts stay off
                // until the Show status is applied.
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
        /// 隐藏属性
        /// </summary>
        /// <param name="callback"></param>
        public virtual void Hide(System.Action callback = null)
        {
            // Activates the object so an object that was vanished can still be hidden; the
            // callback runs after the change.
            displayStatus = DisplayStatus.Hide;
            gameObject.SetActive(true);
            if (CanvasGroup != null)
            {
                CanvasGroup.alpha = 0;
            }
            if (CanvasGroup != null)
            {
                CanvasGroup.blocksRaycasts = false;
            }
            if (callback != null) callback();
        }

        /// <summary>
        /// 显示属性
        /// </summary>
        /// <param name="callback"></param>
        public virtual void Show(System.Action callback = null)
        {
            // The callback runs after the change.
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
            if (callback != null) callback();
        }

        /// <summary>
        /// 影藏当前属性
        /// </summary>
        /// <param name="callback"></param>
        public virtual void Vanish(System.Action callback = null)
        {
            // Only deactivates the GameObject; alpha and raycast settings left by an earlier Hide
            // stay on the CanvasGroup, so a later direct SetActive(true) shows it still at alpha
            // 0.
            displayStatus = DisplayStatus.Vanish;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 删除自己
        /// </summary>
        public virtual void Delete()
        {
            // Destroy is deferred to the end of the frame and belongs to play mode, while
            // edit-mode code must use DestroyImmediate, which removes the object at once.
            if (Application.isPlaying)
            {
                Destroy(gameObject);
            }
            else
            {
                DestroyImmediate(gameObject);
            }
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

        public virtual void Animate_Slide(float x, float y, float speed = 0.3f, System.Action callback = null)
        {

        }

        public virtual void Animate_SlideTo(float x, float y, float speed = 0.3f, System.Action callback = null)
        {

        }

        /// <summary>
        /// The field: target applies NonSerialized to the compiler-generated delegate field behind
        /// each event, so serializers skip the subscriber list.
        /// </summary>
        [field: System.NonSerialized]
        public event System.EventHandler OnPointerClickEvent;
        [field: System.NonSerialized]
        public event System.EventHandler OnPointerEnterEvent;
        [field: System.NonSerialized]
        public event System.EventHandler OnPointerExitEvent;
        [field: System.NonSerialized]
        public event System.EventHandler OnPointerDownEvent;
        [field: System.NonSerialized]
        public event System.EventHandler OnPointerUpEvent;
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (OnPointerClickEvent != null)
            {
                OnPointerClickEvent(this, System.EventArgs.Empty);
            }
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            if (OnPointerEnterEvent != null)
            {
                OnPointerEnterEvent(this, System.EventArgs.Empty);
            }
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            if (OnPointerExitEvent != null)
            {
                OnPointerExitEvent(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// A public field, so Unity serializes it and shows it in the Inspector; it is true between
        /// a pointer-down on this element and the matching pointer-up.
        /// </summary>
        public bool IsPointerDowning;
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            // Set before the event is raised, so handlers already see the new value; OnPointerUp
            // clears it in the same order.
            IsPointerDowning = true;
            if (OnPointerDownEvent != null)
            {
                OnPointerDownEvent(this, System.EventArgs.Empty);
            }
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            IsPointerDowning = false;
            if (OnPointerUpEvent != null)
            {
                OnPointerUpEvent(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// sizeDelta matches the real size only when the anchors meet at one point: with anchors
        /// stretched across a 100-wide parent and a 100-wide rect the getter returns 0 for x, while
        /// the setter sets the actual width and height through the current anchors.
        /// </summary>
        public Vector2 Size
        {
            get { return rectTransform.sizeDelta; }
            set 
            {
                rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, value.x);
                rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, value.y);
            }
        }
    }
}
