/*
 * Gives one shared access point to the plan's main orthographic camera, its assist camera and the
 * centering script. Awake stores the instance and registers a handler for the user-guide event,
 * OnDestroy unregisters that handler, and Start sets the starting size of 3. Size changes are
 * clamped and always written to both cameras together, so the two keep the same zoom. Position
 * calls move only the main camera and keep its z.
 */
namespace PelteVio.DrawBlue
{
    using System;
    using UnityEngine;
    public class GalbevelDraw2DCameraManage : MonoBehaviour
    {
        private static GalbevelDraw2DCameraManage s_instance;
        [SerializeField]
        private UnityEngine.Camera m_pCamera;
        [SerializeField]
        private UnityEngine.Camera m_pAssistCamera;
        [SerializeField]
        private GalbevelDraw2DCameraMiddle m_pMiddleCamera;

        /// <summary>
        /// Logs and returns null until an instance has run Awake, so callers must check for null.
        /// </summary>
        public static GalbevelDraw2DCameraManage instance
        {
            get
            {
                if (s_instance == null)
                {
                    Debuger.LogError("error: no find camera");
                    return null;
                }
                return s_instance;
            }
        }

        private void Awake()
        {
            // The latest component to wake replaces any earlier one.
            s_instance = this;
            PelteVio.RegisterEvent("UserGuide_PaintHouseEnable", new Action<object>(this.SetUserGuide));
        }

        void OnDestroy()
        {
            PelteVio.UnregisterEvent("UserGuide_PaintHouseEnable", new System.Action<object>(this.SetUserGuide));
        }

        private void Start()
        {
            Init();
        }

        private void Init()
        {
            SetSize(3f);
        }

        public UnityEngine.Camera camera0
        {
            get
            {
                if (m_pCamera == null)
                {
                    Debuger.LogError("error: no set Camera");
                    return null;
                }
                return m_pCamera;
            }
        }

        public UnityEngine.Camera assistCamera
        {
            get
            {
                if (m_pAssistCamera == null)
                {
                    Debuger.LogError("error: no set assist camera");
                    return null;
                }
                return m_pAssistCamera;
            }
        }


        public void SetCameraMiddle()
        {
            if (m_pMiddleCamera == null)
            {
                Debug.LogError("error: 未发现居中脚本");
                return;
            }
            m_pMiddleCamera.SetCameraMiddle();
        }

        public void MoveVector(Vector2 ver)
        {
            // Adds the offset in world units and leaves z alone, e.g. (0.5, -1) moves the camera
            // right by 0.5 and down by 1.
            camera0.transform.position += new Vector3(ver.x, ver.y, 0f);
        }

        public void SetSize(float size)
        {
            // Keeps the half height of the view between 0.8 and 12 world units, e.g. 20 becomes 12
            // and 0.5 becomes 0.8.
            size = Mathf.Clamp(size, 0.8f, 12f);
            m_pCamera.orthographicSize = m_pAssistCamera.orthographicSize = size;
        }

        public float GetSize()
        {
            return m_pCamera.orthographicSize;
        }

        public Vector2 GetPostion()
        {
            if (camera0 == null)
            {
                Debuger.LogError("GalbevelDraw2DWallCameraManage camera0 is null!");
                // Falls back to the origin when the main camera is not assigned.
                return new Vector2(0, 0);
            }
            return new Vector2(camera0.transform.position.x, camera0.transform.position.y);
        }

        public void SetPostion(Vector2 pos)
        {
            // Only x and y change; the camera keeps its current z.
            camera0.transform.position = new Vector3(pos.x, pos.y, camera0.transform.position.z);
        }

        public void SetPostionOriginal()
        {
            camera0.transform.position = new Vector3(0, 0, camera0.transform.position.z);
        }

        private void SetUserGuide(object obj)
        {
            // The event payload must be a boxed bool. True zooms to 2.98, which lies inside the
            // clamp range, and false leaves the camera as it is.
            bool isShow = (bool)obj;
            if (isShow == true)
            {
                if (null != GalbevelDraw2DCameraManage.instance)
                {
                    GalbevelDraw2DCameraManage.instance.SetSize(2.98f);               
                }
            }
            else
            {
                return;
            }
        }
    }
}
