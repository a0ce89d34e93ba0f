/*
 * Fits the whole plan into the part of the screen left after fixed pixel margins on each side, by
 * setting the camera size and position through GalbevelDraw2DCameraManage. A space key press
 * triggers the fit, unless an event has switched key listening off.
 */
namespace PelteVio.DrawBlue
{
    using System;
    using UnityEngine;
    using global::PelteVio.Manager.Update;

    public class GalbevelDraw2DCameraMiddle : FrameWorkBoxUpdateBase
    {
        [SerializeField]
        private int m_nLeftSpace;
        [SerializeField]
        private int m_nRightSpace;
        [SerializeField]
        private int m_nTopSpace;
        [SerializeField]
        private int m_nBottomSpace;

        /// <summary>
        /// Starts true, so the space key works before any event arrives.
        /// </summary>
        private bool IsListenKeyInput = true;

        public void OnEnable()
        { 
            PelteVio.RegisterEvent(ConstEventName.EnablePaintUIKey, OnReceiveMsg);
        }
        public void OnDisable()
        {
            PelteVio.UnregisterEvent(ConstEventName.EnablePaintUIKey, OnReceiveMsg);
        }

        void OnReceiveMsg(object _obj)
        {
            Debug.Log("================== Recevie Msg ConstEventName.EnablePaintUIKey");
            try
            {
                // A null or non-bool payload throws here, and listening falls back to on.
                IsListenKeyInput = (bool)_obj;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.ToString());
                IsListenKeyInput = true;
            }
        }

        public override void ManagedUpdate()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (IsListenKeyInput == true)
                {
                    SetCameraMiddle();
                }
            }
        }

        public void SetCameraMiddle(object obj = null)
        {
            Rect blueRect = GalbevelDraw2DManage.GetBlueRect();
            float Rw = blueRect.width;
            float Rh = blueRect.height;
            float Sw = (float)Screen.width - m_nLeftSpace - m_nRightSpace;
            float Sh = (float)Screen.height - m_nTopSpace - m_nBottomSpace;

            // A plan wider than the usable area's aspect is grown to that aspect, so its width,
            // not its height, sets the zoom.
            if (Rw / Rh > Sw / Sh)
            {
                Rh = Rw * Sh / Sw;
            }

            // Scales from the usable height up to the full screen height, e.g. an 800-pixel screen
            // with 100 pixels reserved gives Sh 700, and a plan 7 high becomes 8.
            Rh /= (float)Sh / Screen.height;

            GalbevelDraw2DCameraManage.instance.SetSize(Rh * 0.5f);
            // Rh over the screen height is world units per pixel; e.g. a left margin of 200, other
            // margins 0, Rh 10 and 800 pixels give an offset of 1.25.
            Vector2 camOffest = new Vector2(m_nLeftSpace - m_nRightSpace, m_nBottomSpace - m_nTopSpace) * 0.5f * Rh / (float)(Screen.height);
            GalbevelDraw2DCameraManage.instance.SetPostion(blueRect.center - camOffest);
        }
    }
}
