using UnityEngine;
using UnityEngine.EventSystems;
using PelteVio.Manager.Update;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// Input plane for placing a window, using the same door and window mode as the door plane.
    /// </summary>
    public class MiaoDraw2DPlane_Window : FrameWorkBoxUpdateBase, IPointerUpHandler, IPointerDownHandler
    {

        // Use this for initialization
        public static MiaoDraw2DPlane_Window s_instance;
        public static MiaoDraw2DPlane_Window instance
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
            if (MiaoDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.start)
            {
                MiaoDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.draping;
                // Points are grouped once on the first frame, before the window starts following
                // the mouse.
                MiaoDraw2DWindow.current.GroupPoint();
                MiaoDraw2DWindow.current.SetPostion(Input.mousePosition.SceenToCanvas(), false);
            }
            else if (MiaoDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.draping)
            {
                MiaoDraw2DWindow.current.SetPostion(Input.mousePosition.SceenToCanvas(), false);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                if (MiaoDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.no)
                {
                    MiaoDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.start;
                    MiaoDraw2DWindow.Create();
                }
                else if (MiaoDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.editor)
                {
                    MiaoDraw2DManage.SetModeSum(ModeSum.editor);
                }
            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            if (MiaoDraw2DManage.modeAddDrawDoorWin == ModeAddDoorWin.draping)
            {
                MiaoDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.editor;
                // Release sets the final position but leaves the overall mode unchanged, unlike
                // the door plane.
                MiaoDraw2DWindow.current.SetPostion(eventData.ExSceenToCanvas(),true);
            }
        }
    }
}
