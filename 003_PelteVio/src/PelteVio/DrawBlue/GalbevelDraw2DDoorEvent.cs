/*
 * Forwards Unity pointer and drag events on a door to its GalbevelDraw2DDoor. On press, the door
 * becomes current and the offset between the door and the pointer is stored, so the door keeps its
 * grab point while it moves. A drag detaches the door onto the plane and moves it with snapping;
 * releasing in editor mode drops it. A pointer up ends add-door placement, and a click in editor
 * mode opens the menu and selects the door.
 */
#region

using PelteVio;
using PelteVio.DrawBlue;
using UnityEngine;
using UnityEngine.EventSystems;

#endregion

namespace PelteVio.DrawBlue
{
    public class GalbevelDraw2DDoorEvent : MonoBehaviour, IPointerUpHandler, IPointerDownHandler,
        IPointerClickHandler, IBeginDragHandler, IEndDragHandler, IDragHandler,
        IEventSystemHandler, IPointerEnterHandler
    {
        [SerializeField] private GalbevelDraw2DDoor m_pDoor;

        /// <summary>
        /// Door position minus the pointer position at press, added back on every move.
        /// </summary>
        private Vector2 m_vOffest;
        private bool m_bIsDrag;

        public void OnPointerEnter(PointerEventData eventData)
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            Debug.Log("GalbevelDraw2DDoorEvent.OnPointerDown " );
            m_bIsDrag = false;
            GalbevelDraw2DDoor.current = m_pDoor;
            m_vOffest = m_pDoor.GetPostion() - eventData.ExSceenToCanvas();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            m_bIsDrag = true;
            // Leaves the wall during the drag; GroupPoint keeps the handles inside the body.
            m_pDoor.transform.SetParent(MiaoDraw2DDoorWindPlane.instance.transform);
            m_pDoor.GroupPoint();
            m_pDoor.SetPostion(eventData.ExSceenToCanvas() + m_vOffest);
            GalbevelDrawEditorExtension.HideEditorMenu();
        }

        public void OnDrag(PointerEventData eventData)
        {
            m_pDoor.SetPostion(eventData.ExSceenToCanvas() + m_vOffest);
        }

        /// <summary>
        /// Only editor mode drops the door. During add-door placement, OnPointerUp switches to
        /// editor mode first.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            Debug.Log("GalbevelDraw2DDoorEvent.OnEndDrag ");
            if (GalbevelDraw2DManage.modeSum == ModeSum.editor)
            {
                m_pDoor.SetPostion(eventData.ExSceenToCanvas() + m_vOffest, true);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Debug.Log("GalbevelDraw2DDoorEvent.OnPointerUp ");
            if (GalbevelDraw2DManage.modeSum == ModeSum.addDoor &&
                GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.draping)
            {
                GalbevelDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.editor;
                GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
                PelteVio.Instance.SendEventDelay(ConstEventName.ChangeStateToEditor,0.1f);
                // When dragged, the drag end that follows drops the door in editor mode.
                if (!m_bIsDrag)
                    m_pDoor.SetPostion(eventData.ExSceenToCanvas() + m_vOffest, true);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A release that ends a drag does not count as a click.
            if (m_bIsDrag)
                return;
            if (GalbevelDraw2DManage.modeSum.Equals(ModeSum.editor))
            {
                Debug.Log( "Door click  " + m_pDoor.name );
                GalbevelDrawEditorExtension.ShowEditorMenu(m_pDoor);
                m_pDoor.SetModeSelect();
            }
        }
    }
}
