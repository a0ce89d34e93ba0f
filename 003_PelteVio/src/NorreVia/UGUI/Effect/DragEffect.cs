using System;
using NorreVia.EventSystems;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace NorreVia.UGUI.Effect
{
    /// <summary>
    /// Drags a copy of a UI picture (missing from the tree; written from its callers): when a drag begins on the
    /// Image it is on, a copy of the picture (M_DraggingIcon) is made on top of the root canvas and follows the
    /// pointer until the drag ends, when it is removed. Each step is reported by an event with the pointer data.
    /// </summary>
    public class DragEffect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public GameObject M_DraggingIcon;

        public event EventHandler<UnityEventArgs<PointerEventData>> OnBeginDragEvent;
        public event EventHandler<UnityEventArgs<PointerEventData>> OnDragEvent;
        public event EventHandler<UnityEventArgs<PointerEventData>> OnEndDragEvent;

        public void OnBeginDrag(PointerEventData eventData)
        {
            var canvas = GetComponentInParent<Canvas>();
            M_DraggingIcon = new GameObject("DraggingIcon", typeof(RectTransform));
            M_DraggingIcon.transform.SetParent(canvas != null ? canvas.rootCanvas.transform : transform, false);
            M_DraggingIcon.transform.SetAsLastSibling();
            var icon = M_DraggingIcon.AddComponent<Image>();
            var source = GetComponent<Image>();
            if (source != null)
            {
                icon.sprite = source.sprite;
            }
            icon.raycastTarget = false;
            M_DraggingIcon.transform.position = eventData.position;
            if (OnBeginDragEvent != null) OnBeginDragEvent(this, new UnityEventArgs<PointerEventData>(eventData));
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (M_DraggingIcon != null)
            {
                M_DraggingIcon.transform.position = eventData.position;
            }
            if (OnDragEvent != null) OnDragEvent(this, new UnityEventArgs<PointerEventData>(eventData));
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (M_DraggingIcon != null)
            {
                Destroy(M_DraggingIcon);
                M_DraggingIcon = null;
            }
            if (OnEndDragEvent != null) OnEndDragEvent(this, new UnityEventArgs<PointerEventData>(eventData));
        }
    }
}
