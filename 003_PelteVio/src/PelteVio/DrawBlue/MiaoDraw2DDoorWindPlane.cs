/*
 * Holds the door and window drawing plane as a static singleton: Awake stores the latest instance,
 * and the instance getter logs an error and returns null while none exists.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using UnityEngine;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 门窗绘制平台，用于绘制门窗
    /// </summary>
    public class MiaoDraw2DDoorWindPlane : MonoBehaviour
    {
        public static MiaoDraw2DDoorWindPlane s_instance;

        public static MiaoDraw2DDoorWindPlane instance
        {
            get
            {
                if (!s_instance)
                {
                    Debuger.LogError("error: no find instance of MiaoDraw2DFloorPlane");
                    return null;
                }
                return s_instance;
            }
        }
        private void Awake()
        {
            s_instance = this;
        }
    }
}
