/*
 * Turns pointer input on a window's 2D icon into moves of its GalbevelDraw2DWindow. Pointer down
 * records the grab offset and makes that window current, and dragging moves it through SetPostion
 * with the offset added. Ending a drag in editor mode, or releasing a newly added window, commits
 * the position with putDown. A click that was not a drag opens the editor menu and selects the
 * window.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using PelteVio;


namespace PelteVio.DrawBlue
{
    public class MiaoDraw2DWindowEvent : MonoBehaviour ,IPointerUpHandler,IPointerDownHandler, IPointerClickHandler,IBeginDragHandler,IEndDragHandler,IDragHandler , IPointerEnterHandler
    {
    
    
    [SerializeField]
    GalbevelDraw2DWindow m_pWindow;
    /// <summary>
    /// Window position minus pointer position at press; it is added back on every move so the grab
    /// point stays under the pointer.
    /// </summary>
    Vector2 m_vOffest;
    /// <summary>
    /// Set by a drag and cleared on the next press, so the click that ends a drag does not open the
    /// menu.
    /// </summary>
    bool m_bIsDrag = false;





        public void OnPointerEnter(PointerEventData eventData)
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            m_bIsDrag = false;
            GalbevelDraw2DWindow.current = m_pWindow;
            m_vOffest = m_pWindow.GetPostion() - eventData.ExSceenToCanvas();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            m_bIsDrag = true;
            // This object moves under the plane while dragged, and the handles are grouped again
            // so they move with the icon.
            transform.SetParent(MiaoDraw2DDoorWindPlane.instance.transform);
            m_pWindow.GroupPoint();
            m_pWindow.SetPostion(eventData.ExSceenToCanvas() + m_vOffest);
            GalbevelDrawEditorExtension.HideEditorMenu();
        }

        public void OnDrag(PointerEventData eventData)
        {
            m_pWindow.SetPostion(eventData.ExSceenToCanvas() + m_vOffest);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Only editor mode commits the drop; in other modes the window stays where the drag
            // left it.
            if (GalbevelDraw2DManage.modeSum.Equals(ModeSum.editor))
            {
                m_pWindow.SetPostion(eventData.ExSceenToCanvas() + m_vOffest, true);
            }

        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Debug.Log("MiaoDraw2DWindowEvent  OnPointerUp");
            if (GalbevelDraw2DManage.modeSum == ModeSum.addWindow)
            {
                // Released while a new window is still being dragged: switch the add sub-mode to
                // editor, send the state change after 0.1 s, and drop the current window with
                // putDown.
                if (GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.draping)//拖尾状态拖动
                {
                    GalbevelDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.editor;
                    PelteVio.Instance.SendEventDelay(ConstEventName.ChangeStateToEditor, 0.1f);
                    GalbevelDraw2DWindow.current.SetPostion(eventData.ExSceenToCanvas() + m_vOffest, true);
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {

            // A click that ends a drag is ignored.
            if (m_bIsDrag) return;
            if (GalbevelDraw2DManage.modeSum.Equals(ModeSum.editor))
            {
                GalbevelDrawEditorExtension.ShowEditorMenu(m_pWindow);
                m_pWindow.SetModeSelect();
            }

        }





    }
}
