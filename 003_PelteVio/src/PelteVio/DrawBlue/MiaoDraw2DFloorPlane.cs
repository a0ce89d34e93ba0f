/*
 * Holds the floor drawing plane as a static singleton. Awake stores the latest instance, and the
 * instance getter logs an error and returns null while none exists. MiaoDraw2DFloor.Create parents
 * every new floor under this plane.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using UnityEngine;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 楼层绘制平台，用于绘制楼层
    /// </summary>
    public class MiaoDraw2DFloorPlane : MonoBehaviour
    {
        public static MiaoDraw2DFloorPlane s_instance;

        public static MiaoDraw2DFloorPlane instance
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
