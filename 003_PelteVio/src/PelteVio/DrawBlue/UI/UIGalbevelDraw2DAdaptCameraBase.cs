/*
 * Provides an empty virtual AdaptCamera hook for subclasses and one static factor, starting at 1,
 * that they all share.
 */
using UnityEngine;

namespace PelteVio.DrawBlue.UI
{
    /// <summary>
    /// UI自适应摄像机信息基类
    /// 所有需要自适应摄像机的UI必需继承此类, 重写AdaptCamera方法
    /// </summary>
    public class UIGalbevelDraw2DAdaptCameraBase : MonoBehaviour {
        protected static float m_fMultiple = 1;  //用于增加距离的倍数

        public virtual void AdaptCamera(Camera cam)
        {
        }
    }
}
