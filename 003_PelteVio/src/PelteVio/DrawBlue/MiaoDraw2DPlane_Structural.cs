/*
 * Places one GalbevelDraw2DStructural on the plane using the state
 * GalbevelDraw2DManage.modeAddPillars. A left press in state no creates it and sets start. Managed
 * updates then move GalbevelDraw2DStructural.current to the cursor, and the first such update
 * turns start into draping. A left release while draping sets the final position, switches the
 * state to editor and saves a history snapshot. A later left press returns the whole drawing to
 * editor mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using PelteVio.Manager.Update;

namespace PelteVio.DrawBlue
{
    public  class GalbevelDraw2DPlane_Structural : FrameWorkBoxUpdateBase, IPointerUpHandler, IPointerDownHandler
    {

        public static GalbevelDraw2DPlane_Structural s_instance;
        public static GalbevelDraw2DPlane_Structural instance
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

        // Use this for initialization
        void Awake()
        {
            s_instance = this;
        }
        
        public override void ManagedUpdate()
        {
            if (GalbevelDraw2DManage.modeAddPillars == ModeAddPillars.start)
            {
                GalbevelDraw2DManage.modeAddPillars = ModeAddPillars.draping;
                // The first update after Create already moves the new element to the cursor, so it
                // never shows at its spawn position.
                GalbevelDraw2DStructural.current.SetPostion(Input.mousePosition.SceenToCanvas());
            }
            else if (GalbevelDraw2DManage.modeAddPillars == ModeAddPillars.draping)
            {
                GalbevelDraw2DStructural.current.SetPostion(Input.mousePosition.SceenToCanvas());
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                // Both checks run in order on one press, but after a new element sets start the
                // second check fails, so one press cannot both create and exit.
                if (GalbevelDraw2DManage.modeAddPillars == ModeAddPillars.no)
                {
                    GalbevelDraw2DManage.modeAddPillars = ModeAddPillars.start;
                    GalbevelDraw2DStructural.Create();
                }
                if (GalbevelDraw2DManage.modeAddPillars == ModeAddPillars.editor)
                {
                    GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
                }
            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            // Unlike the door plane, only a left-button release ends the drag.
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                if (GalbevelDraw2DManage.modeAddPillars == ModeAddPillars.draping)
                {
                    GalbevelDraw2DManage.modeAddPillars = ModeAddPillars.editor;
                    // The final position comes from the release event. The snapshot is taken only
                    // after it is set, so the saved state holds the dropped element at its final
                    // place.
                    GalbevelDraw2DStructural.current.SetPostion(eventData.ExSceenToCanvas());
                    HistoryManager.Instance.SaveCurrent();
                }
            }
        }
    }
}
