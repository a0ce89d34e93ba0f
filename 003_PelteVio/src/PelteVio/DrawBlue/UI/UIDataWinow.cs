/*
 * Plain holder for a window under edit, with its window type and width.
 */
using UnityEngine;
namespace PelteVio.DrawBlue.UI
{
    public class UIDataWinow : UIDataBase
    {
        ///当前编辑的窗	
        public GalbevelDraw2DWindow m_pEditObj;
        public DataWindow.WindowType m_vWindowType;
        /// <summary>
        /// 窗的宽度
        /// </summary>
        public float m_fWidth;

    }
}
