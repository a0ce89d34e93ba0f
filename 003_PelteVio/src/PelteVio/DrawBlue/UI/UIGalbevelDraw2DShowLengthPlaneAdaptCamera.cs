/*
 * Camera-adapting variant of the edge-length label that holds serialized references to two pairs
 * of left and right line RectTransforms, assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio.DrawBlue;

namespace PelteVio.DrawBlue.UI
{
    /// <summary>
    /// 边长标注适应摄像机脚本
    /// </summary>
    public class UIGalbevelDraw2DShowLengthPlaneAdaptCamera : UIGalbevelDraw2DAdaptCameraBase
    {
        [SerializeField]
        RectTransform m_pLeftLine;
        [SerializeField]
        RectTransform m_pRightLine;

        [SerializeField]
        RectTransform m_pLeftLine1;
        [SerializeField]
        RectTransform m_pRightLine1;



        public override void AdaptCamera(Camera cam)
        {

        }

    }
}
