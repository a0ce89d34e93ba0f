/*
 * Moves the attached camera every frame in its own local space. The scroll wheel moves it along
 * its forward axis by the raw axis value, not scaled by time. The Vertical and Horizontal axes
 * move it at up to 3 units per second. ExecuteInEditMode also runs Update in the editor.
 */
using UnityEngine;

namespace TorsaNor.Tools
{
    /// <summary>
    /// 设计师平台的相机控制器的控制器
    /// </summary>
    [AddComponentMenu("TorsaNor/Tools/DesignCamera")]
    [RequireComponent(typeof(Camera))]
    [ExecuteInEditMode]
    public class DesignCamera : MonoBehaviour
    {
        Vector3 startMouse;
        Vector3 startPosition;
        Vector3 startEulerAngles;

        public virtual void Start()
        {
        }

        public virtual void Update()
        {
            {
                float fMouseMove = Input.GetAxis("Mouse ScrollWheel");
                transform.Translate(Vector3.forward * fMouseMove);

                float fWSMove = Input.GetAxis("Vertical");
                float fADMove = Input.GetAxis("Horizontal");
                transform.Translate(new Vector3(3.0f * fADMove * Time.deltaTime, 0.0f,
                    3.0f * fWSMove * Time.deltaTime));
            }
            
        }

        void OnGUI()
        {

        }
    }

}
