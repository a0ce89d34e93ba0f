/*
 * Places a window on the plane through the same GalbevelDraw2DManage.modeAddDrawDoorWin state used
 * for doors. A left press in state no creates a GalbevelDraw2DWindow and sets start. Managed
 * updates then move GalbevelDraw2DWindow.current to the cursor, and the first of them turns start
 * into draping. A release while draping sets the final position and moves the state to editor. A
 * later left press in editor returns the drawing to editor mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using PelteVio.Manager.Update;

namespace PelteVio.DrawBlue
{
    public class GalbevelDraw2DPlane_Window : FrameWorkBoxUpdateBase, IPointerUpHandler, IPointerDownHandler
    {

        // Use this for initialization
        public static GalbevelDraw2DPlane_Window s_instance;
        public static GalbevelDraw2DPlane_Window instance
        {
            get
            {
                if (s_instance)
                {
                    return s_instance;
                }
                Debuger.LogError("error: found no instance of MiaoDrawPlane");
                return null;
            }
        }

        void Awake()
        {
            s_instance = this;
        }


        public override void ManagedUpdate()
        {
            if (GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.start)
            {
                GalbevelDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.draping;
                // GroupPoint is called once, on the first update after creation, before the window
                // first follows the cursor.
                GalbevelDraw2DWindow.current.GroupPoint();
                GalbevelDraw2DWindow.current.SetPostion(Input.mousePosition.SceenToCanvas(), false);
            }
            else if (GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.draping)
            {
                GalbevelDraw2DWindow.current.SetPostion(Input.mousePosition.SceenToCanvas(), false);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                // The else-if means one press either creates a window or exits; it never does
                // both.
                if (GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.no)
                {
                    GalbevelDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.start;
                    GalbevelDraw2DWindow.Create();
                }
                else if (GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.editor)
                {
                    GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
                }
            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            // The release is handled for any button. Unlike the door plane it does not switch the
            // sum mode, which waits for the next left press in editor state.
            if (GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.draping)
            {
                GalbevelDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.editor;
                GalbevelDraw2DWindow.current.SetPostion(eventData.ExSceenToCanvas(),true);
            }
        }
    }
}
