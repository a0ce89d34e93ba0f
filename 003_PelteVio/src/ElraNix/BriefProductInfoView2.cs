using System;
using UnityEngine;
using UnityEngine.EventSystems;
using ElraNix.DataNotConfuser;

namespace ElraNix
{
    /// <summary>
    /// (missing from the tree; written from its callers)
    /// A product card of the mall list that a product is dragged from into the room. It holds its product
    /// (m_ProductBaseData) and tells listeners through static events when the pointer goes down, up, in or out
    /// over any card; mousePressedView is the card the mouse is pressed on (null once released).
    /// </summary>
    public class BriefProductInfoView2 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public static event EventHandler OnAnyPointerDownEvent;
        public static event EventHandler OnAnyPointerUpEvent;
        public static event EventHandler OnAnyPointerEnterEvent;
        public static event EventHandler OnAnyPointerExitEvent;

        public static BriefProductInfoView2 mousePressedView = null;

        public ProductBaseData m_ProductBaseData;

        public void OnPointerDown(PointerEventData eventData)
        {
            mousePressedView = this;
            if (OnAnyPointerDownEvent != null) OnAnyPointerDownEvent(this, EventArgs.Empty);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (OnAnyPointerUpEvent != null) OnAnyPointerUpEvent(this, EventArgs.Empty);
            mousePressedView = null;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (OnAnyPointerEnterEvent != null) OnAnyPointerEnterEvent(this, EventArgs.Empty);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (OnAnyPointerExitEvent != null) OnAnyPointerExitEvent(this, EventArgs.Empty);
        }
    }
}
