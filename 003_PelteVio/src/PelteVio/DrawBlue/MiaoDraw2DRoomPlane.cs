/*
 * Keeps the last awakened room plane in a static field. Room labels are parented under its
 * transform, and the getter logs and returns null until some plane's Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;        //事件系统
using PelteVio.DrawBlue;

namespace PelteVio.DrawBlue
{
    public class MiaoDraw2DRoomPlane : MonoBehaviour
    {
        public static MiaoDraw2DRoomPlane s_instance;

        public MiaoDraw2DRoomPlane()
        { }

        public static MiaoDraw2DRoomPlane instance
        {
            get
            {
                if(!s_instance)
                {
                    Debuger.LogError("error: found no instance of MiaoDrawPlane");
                    return null;
                }
                return s_instance;
            }
        }

        void Awake()
        {
            s_instance = this;
        }

        void Start()
        {
        }
    }
}
