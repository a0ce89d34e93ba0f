/*
 * Handles placing a door on the drawing plane through the shared state
 * GalbevelDraw2DManage.modeAddDrawDoorWin. A left press in state no creates a door and sets start.
 * Each managed update then moves GalbevelDraw2DDoor.current to the cursor, and the first such
 * update turns start into draping. Releasing while draping sets the final position and returns the
 * drawing to editor mode. Awake stores the component in s_instance so other code can reach it
 * through instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using PelteVio.Manager.Update;

namespace PelteVio.DrawBlue
{
    public class GalbevelDraw2DPlane_Door : FrameWorkBoxUpdateBase, IPointerUpHandler, IPointerDownHandler
    {

        public static GalbevelDraw2DPlane_Door s_instance;
        public static GalbevelDraw2DPlane_Door instance
        {
            get
            {
                // Unity's object bool check also treats a destroyed component as missing, so
                // callers get null plus a logged error instead of a dead object.
                if (s_instance)
                {
                    return s_instance;
                }
                Debuger.LogError("error: found no instance of MiaoDrawPlane");
                return null;
            }
        }

        // Use this for initialization
        void Awake()
        {
            s_instance = this;
        }

        public override void ManagedUpdate()
        {
            // With no door being placed there is nothing to follow, so the whole sum mode falls
            // back to editor and the frame ends here.
            if (GalbevelDraw2DDoor.current == null)
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
                return;
            }
            if (GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.start)
            {
                GalbevelDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.draping;
                // The first update after Create moves the door immediately, so it does not stay at
                // its spawn point for a frame.
                GalbevelDraw2DDoor.current.SetPostion(Input.mousePosition.SceenToCanvas(), false);
            }
            else if (GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.draping)
            {
                GalbevelDraw2DDoor.current.SetPostion(Input.mousePosition.SceenToCanvas(), false);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                if (GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.no)
                {
                    GalbevelDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.start;
                    GalbevelDraw2DDoor.Create();
                }
            }
            // This check sits outside the left-button test, so any button pressed after a door was
            // dropped (state editor) leaves placement for editor mode.
            if (GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.editor)
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            if (GalbevelDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.draping)
            {
                GalbevelDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.editor;
                // The final position comes from the release event rather than Input.mousePosition,
                // and passes true where every drag-time call passes false.
                GalbevelDraw2DDoor.current.SetPostion(eventData.ExSceenToCanvas(), true);
                GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
            }
        }
    }
}
