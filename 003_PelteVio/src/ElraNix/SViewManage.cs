using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// The camera view manager of the 3D scene (missing from the tree; written from its callers): it keeps the view
    /// mode (D3 first person, Vertical top-down, BridView bird's-eye, VR) and turns on the camera of that mode.
    /// The VR headset check answers whether a headset is connected; this build has no VR device support.
    /// </summary>
    public class SViewManage : MonoBehaviour
    {
        public enum view
        {
            D3,
            Vertical,
            BridView,
            VR
        }

        public static SViewManage instance;

        [SerializeField] Camera m_D3Camera;
        [SerializeField] Camera m_VerticalCamera;
        [SerializeField] Camera m_BirdViewCamera;

        private view m_ViewMode = view.D3;

        void Awake()
        {
            instance = this;
        }

        public void SetView(view _mode)
        {
            m_ViewMode = _mode;
            if (m_D3Camera != null) m_D3Camera.gameObject.SetActive(_mode == view.D3);
            if (m_VerticalCamera != null) m_VerticalCamera.gameObject.SetActive(_mode == view.Vertical);
            if (m_BirdViewCamera != null) m_BirdViewCamera.gameObject.SetActive(_mode == view.BridView);
        }

        public view GetViewMode()
        {
            return m_ViewMode;
        }

        public bool IsConnectVIVE()
        {
            return false;
        }

        public Camera GetBirdViewCamera()
        {
            return m_BirdViewCamera;
        }
    }
}
