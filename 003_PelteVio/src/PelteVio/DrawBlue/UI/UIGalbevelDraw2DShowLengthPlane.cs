/*
 * Lays out an edge-length label. Show rounds the value to three decimals, sizes the left and right
 * lines to share the space beside the scaled background, and prints the value in metres or
 * millimetres according to the shared length unit.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio.DrawBlue;

namespace PelteVio.DrawBlue.UI
{
    /// <summary>
    /// 边长标注适应摄像机脚本
    /// </summary>
    public class UIGalbevelDraw2DShowLengthPlane : MonoBehaviour
    {

        [SerializeField] Text m_pShowSizeText;
        [SerializeField] RectTransform m_pLeftLine;
        [SerializeField] RectTransform m_pRightLine;
        /// <summary>
        /// 黑底板
        /// </summary>
        [SerializeField] RectTransform m_pPantent;
        [SerializeField] RectTransform m_pImageBK;
        /// <summary>
        /// 当前长度
        /// </summary>
        /// <param name="size">Size.</param>
        public void Show(float size)
        {
            //保留三位
            size = float.Parse(size.ToString("#0.000"));
            // Only the x of the line size changes; the y is kept from the left line's current
            // size.
            Vector2 pos = m_pLeftLine.sizeDelta;
            // Each side line gets half of the width left over once the scaled background is taken
            // from the plate width. For example, plate 200 and background 100 at scale 1.2 give
            // (200 - 120) * 0.5 = 40.
            pos.x = (m_pPantent.sizeDelta.x - m_pImageBK.sizeDelta.x * m_pImageBK.localScale.x) * 0.5f;
            m_pLeftLine.sizeDelta = m_pRightLine.sizeDelta = pos;
            if (GalbevelDraw2DManage.s_lengthUnit == GalbevelDraw2DManage.LengthUnit.Meter)
            {
                m_pShowSizeText.text = (size.ToString("F3"));
            }
            else if (GalbevelDraw2DManage.s_lengthUnit == GalbevelDraw2DManage.LengthUnit.MiliMeter)
            {
                // Millimetres are the rounded metre value times 1000, so 1.2345 → 1.235 → about
                // 1235, printed with default float formatting. A unit matching neither branch
                // leaves the text as it was.
                m_pShowSizeText.text = ((size * 1000).ToString());
            }

        }


        public void AdaptCamera(Camera cam)
        {

        }

    }
}
