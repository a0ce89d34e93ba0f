/*
 * Controls the 2D camera behind the drawing plane through GalbevelDraw2DCameraManage: the mouse
 * wheel zooms around the cursor in ManagedUpdate, and a left-button drag pans. Events sent through
 * PelteVio switch parts on and off. The user-guide event blocks zooming,
 * EnableScrollWithPaintInterface gates panning, and EnablePaintUIKey gates wheel input. The guide
 * listener lives from Awake to OnDestroy, while the other two are registered only while the
 * component is enabled. A press records the camera and pointer start, and every drag step sets the
 * camera from those fixed start values rather than adding up per-frame deltas.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using PelteVio.Manager.Update;

namespace PelteVio.DrawBlue
{
    public class GalbevelDraw2DPlane_View : FrameWorkBoxUpdateBase, IPointerUpHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {

        /// <summary>
        /// Set on a press only when panning is enabled. The drag handlers do nothing while it is
        /// false, and OnEnable resets it to false.
        /// </summary>
        private bool m_bDown = true;
        // Use this for initialization
        public static GalbevelDraw2DPlane_View s_instance;
        public static GalbevelDraw2DPlane_View instance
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
        /// <summary>
        /// Pointer positions at the press and during the drag, both taken in the assist camera's
        /// canvas space, plus the camera position at the press.
        /// </summary>
        private Vector2 m_vBeforeEventDataPos;
        private Vector2 m_vNowEventDataPos;
        private Vector2 m_vCameraOriginalPos;
        /// <summary>
        /// Gates wheel zoom; it is set from the EnablePaintUIKey event payload.
        /// </summary>
        private bool IsListenKeyInput = true;
        public bool m_bEnableView;
        public bool m_bUserGuide = false;
        void Awake()
        {
            s_instance = this;
            PelteVio.RegisterEvent("UserGuide_PaintHouseEnable", SetUserGuide);
        }

        void OnDestroy()
        {
            PelteVio.UnregisterEvent("UserGuide_PaintHouseEnable", SetUserGuide);
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            m_bDown = false;
            m_bEnableView = true;
            PelteVio.RegisterEvent(ConstEventName.EnableScrollWithPaintInterface, EnableView);
            PelteVio.RegisterEvent(ConstEventName.EnablePaintUIKey, OnReceiveMsg);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            PelteVio.UnregisterEvent(ConstEventName.EnableScrollWithPaintInterface, EnableView);
            PelteVio.UnregisterEvent(ConstEventName.EnablePaintUIKey, OnReceiveMsg);
        }

        public void EnableView(object param)
        {
            // The payload is cast directly, so it must be a boxed bool; unlike OnReceiveMsg there
            // is no fallback.
            m_bEnableView = (bool)param;
        }

        private void OnReceiveMsg(object _obj)
        {
            Debug.Log("================== Recevie Msg ConstEventName.EnablePaintUIKey");
            try
            {

                // A payload that is not a bool throws on the cast, and the catch logs it and falls
                // back to listening for input.
                IsListenKeyInput = (bool)_obj;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
                IsListenKeyInput = true;
            }
        }

        public void SetUserGuide(object isUserGuide)
        {
            m_bUserGuide = (bool)isUserGuide;
        }

        public override void ManagedUpdate()
        {
            // While the user guide is active, zooming is skipped entirely.
            if (m_bUserGuide) { return; }

            if (IsListenKeyInput)
            {
                var scroll = Input.GetAxis("Mouse ScrollWheel");
                if (scroll == 0) { return; }
                Debug.Log("Time deltaTime: " + Time.deltaTime);
                Debug.Log("scroll is " + scroll);
                // Worked example: a wheel reading of 0.3 is clamped to 0.1 and doubled to 0.2, so
                // one step changes the size by at most 0.2. Positive readings shrink the size.
                if (scroll > 0.1)
                    scroll = 0.1f;
                else if (scroll < -0.1)
                    scroll = -0.1f;
                scroll *= 2f;
                var oldcamerasize = GalbevelDraw2DCameraManage.instance.GetSize();
                var camerasize = oldcamerasize - scroll;
                // The size is held between 0.8 and 12; near a limit the actual change can be
                // smaller than the step.
                camerasize = Mathf.Clamp(camerasize, 0.8f, 12f);
                var camerapos = GalbevelDraw2DCameraManage.instance.GetPostion();
                var mousepos = Input.mousePosition.SceenToCanvas();
                // Normalized times magnitude is just the offset from cursor to camera, scaled by
                // new size over old size, so the point under the cursor stays put. Example: camera
                // 10 units right of the cursor with size 4 going to 2 ends 5 units right.
                camerapos = mousepos + (camerapos - mousepos).normalized * (camerapos - mousepos).magnitude * camerasize / oldcamerasize;
                GalbevelDraw2DCameraManage.instance.SetSize(camerasize);
                // CameraViewAdapt is sent after the size changes but before the new position is
                // applied.
                PelteVio.SendEvent(ConstEventName.CameraViewAdapt, null);
                //执行镜头的缩放情况下，尽量保证缩放后的像素点位置和缩放前像素点的位置曾线性关系
                GalbevelDraw2DCameraManage.instance.SetPostion(camerapos);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // When panning is disabled the press clears m_bDown, so the drag events that follow
            // are ignored.
            if (!m_bEnableView) { m_bDown = false; return; }
            m_bDown = true;
            // ClosePopUIForm is sent on every permitted press, whatever the button.
            PelteVio.SendEvent("ClosePopUIForm",null);
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                m_vCameraOriginalPos = GalbevelDraw2DCameraManage.instance.GetPostion();
                m_vBeforeEventDataPos = eventData.ExSceenToCanvas(GalbevelDraw2DCameraManage.instance.assistCamera);
            }
        }
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!m_bDown) { return; }
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                m_vNowEventDataPos = eventData.ExSceenToCanvas(GalbevelDraw2DCameraManage.instance.assistCamera);
                // The camera moves opposite to the pointer's travel since the press. Example:
                // camera at (0,0) with the pointer moving from (1,1) to (3,2) puts the camera at
                // (-2,-1).
                Vector2 pos = m_vCameraOriginalPos - (m_vNowEventDataPos - m_vBeforeEventDataPos);
                GalbevelDraw2DCameraManage.instance.SetPostion(pos);
            }
        }
        public void OnDrag(PointerEventData eventData)
        {
            if (!m_bDown) { return; }
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                m_vNowEventDataPos = eventData.ExSceenToCanvas(GalbevelDraw2DCameraManage.instance.assistCamera);
                Vector2 pos = m_vCameraOriginalPos - (m_vNowEventDataPos - m_vBeforeEventDataPos);
                GalbevelDraw2DCameraManage.instance.SetPostion(pos);
            }
        }
        public void OnEndDrag(PointerEventData eventData)
        {
            if (!m_bDown) { return; }
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                m_vNowEventDataPos = eventData.ExSceenToCanvas(GalbevelDraw2DCameraManage.instance.assistCamera);
                Vector2 pos = m_vCameraOriginalPos - (m_vNowEventDataPos - m_vBeforeEventDataPos);
                // The end of the drag applies the same formula once more so the last pointer
                // position is not lost.
                GalbevelDraw2DCameraManage.instance.SetPostion(pos);
            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {
        }

    }
}
