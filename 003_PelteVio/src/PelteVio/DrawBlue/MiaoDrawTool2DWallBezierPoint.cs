/*
 * Turns pointer drags on a handle into new positions for the wall curve's middle point. A press
 * stores the offset between the handle and the pointer. Each drag step moves the handle to the
 * pointer plus that offset and passes the result to the panel's ReDraw, and the end of the drag
 * also refreshes the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace PelteVio.DrawBlue
{
    public class MiaoDrawTool2DWallBezierPoint : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        [SerializeField] private RectTransform m_pRectTransform;
        [SerializeField]private MiaoDrawTool2DWallBezier m_pWallBezier;

        private Vector2 m_vOffest;

        public void OnBeginDrag(PointerEventData eventData)
        {
            SetPostion(eventData.ExSceenToCanvas() + m_vOffest);
        }
        public void OnDrag(PointerEventData eventData)
        {
            SetPostion(eventData.ExSceenToCanvas() + m_vOffest);
        }
        public void OnEndDrag(PointerEventData eventData)
        {
            SetPostion(eventData.ExSceenToCanvas() + m_vOffest);
            GalbevelDraw2DManage.RefRoom();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // For example, a handle at (10,5) pressed at (12,5) gives offset (-2,0), so dragging
            // the pointer to (20,5) puts the handle at (18,5) rather than jumping it under the
            // pointer.
            m_vOffest = (Vector2)m_pRectTransform.position - eventData.ExSceenToCanvas();
        }
        private void SetPostion(Vector2 pos)
        {
            transform.position = pos;
            m_pWallBezier.ReDraw(pos);

        }
        public void InitPos(Vector2 pos)
        {
            transform.position = pos;
        }
        
    }
}
