/*
 * A dialog that reads a ruler length in millimetres, applies it in metres and returns the drawing
 * to editor mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue.UI
{
    // 设置比例尺
    public class UIGalbevelDrawToolRulerSet : BasePopUIForm
    {
        public static UIGalbevelDrawToolRulerSet instance;
        public static UIGalbevelDrawToolRulerSet s_instance;

        public InputField m_pInputSize;

        public void Click_OK()
        {
            // uint.Parse throws on empty, negative, non-numeric or too-large text, and the mode
            // and panel then stay unchanged; 1500 becomes 1.5.
            var value = uint.Parse(m_pInputSize.text); // mm
            MiaoDrawToolRuler.SetRuler(value * 0.001f);
            GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
            gameObject.SetActive(false);
        }

        public void Click_Cancel()
        {
            GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
            gameObject.SetActive(false);
        }
    }
}
