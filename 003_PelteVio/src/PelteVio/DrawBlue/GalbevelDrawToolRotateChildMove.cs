/*
 * Drag and click handle for the transform frame. OnPointerDown stores the offset from the
 * pointer's canvas position to m_pMoveRectTransfrom, so dragging moves the frame without jumping
 * to the pointer. Each drag step calls m_pRotate.Move to publish the new position. At drag start
 * the frame's ClosePopUIForm listener is removed before that event is sent, so other popups close
 * while the frame stays. The listener is added back at drag end, followed by Chag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace PelteVio.DrawBlue
{
    public class GalbevelDrawToolRotateChildMove : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
    {
        [SerializeField]
        GalbevelDrawToolRotate m_pRotate;
        [SerializeField]
        RectTransform m_pMoveRectTransfrom;

        GalbevelDrawToolRotate rotate;

        Vector2 m_vOffest;

        public void OnBeginDrag(PointerEventData eventData)
        {
            m_pMoveRectTransfrom.position = eventData.ExSceenToCanvas() + m_vOffest;

            m_pRotate.Move();

            if (rotate == null)
            {
                // The lookup is cached. It stays null when m_pMoveRectTransfrom carries no
                // GalbevelDrawToolRotate, and the listener calls are then skipped.
                rotate = m_pMoveRectTransfrom.GetComponent<GalbevelDrawToolRotate>();
            }

            if (rotate != null)
            {
                rotate.Unregister();
            }

            PelteVio.SendEvent("ClosePopUIForm", null);
        }

        public void OnDrag(PointerEventData eventData)
        {
            m_pMoveRectTransfrom.position = eventData.ExSceenToCanvas() + m_vOffest;
            m_pRotate.Move();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (rotate == null)
            {
                rotate = m_pMoveRectTransfrom.GetComponent<GalbevelDrawToolRotate>();
            }

            if (rotate != null)
            {
                rotate.Register();
            }

            m_pRotate.Chag();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            m_vOffest = (Vector2)m_pMoveRectTransfrom.position - eventData.ExSceenToCanvas();

        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Debug.Log("Press: " + eventData.pressPosition.ToString());
            Debug.Log("Click: " + eventData.position.ToString());
            // A release more than one pixel from the press point counts as a drag, so no menu
            // opens.
            if ((eventData.pressPosition - eventData.position).magnitude > 1f)
                return;
            if (rotate == null)
            {
                rotate = m_pMoveRectTransfrom.GetComponent<GalbevelDrawToolRotate>();
            }

            if (!rotate)
            {
                return;
            }

            if (!rotate.EditObj)
            {
                return;
            }

            GalbevelDrawEditorExtension.ShowEditorMenu(rotate.EditObj);
        }
    }
}
