/*
 * Toolbar button handlers that forward each click to static GalbevelDraw2DManage calls. These
 * switch the edit mode, toggle room names, room sizes and wall sizes, and run the three reversal
 * operations on the drawing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue.UI
{
    public class UIGalbevelDraw2DToolbar : MonoBehaviour
    {

        public void Click_InsertPicture()
        {
            // The mode is switched to reuler before the picture tool starts, so the insert runs
            // while that mode is already active.
            GalbevelDraw2DManage.SetModeSum(ModeSum.reuler);
            GalbevelDrawToolRulerPicture.instance.InsertPicture();
        }

        public void Click_Measurement()
        {
            GalbevelDraw2DManage.SetModeSum(ModeSum.measurement);
        }
        public void Click_RoomNameToggle(bool enable)
        {
            GalbevelDraw2DManage.EnableAllRoomName(enable);

        }

        public void Click_RoomSizeToggle(bool enable)
        {
            GalbevelDraw2DManage.EnableAllRoomSize(enable);
        }
        public void Click_WallLine(bool enable)
        {
            GalbevelDraw2DManage.EnableAllWallSize(enable);
        }

        /// <summary>
        /// 上下翻
        /// </summary>
        public void Click_ReversalUpDown()
        {
            GalbevelDraw2DManage.ReversalUpDown();
        }

        /// <summary>
        /// 左右翻
        /// </summary>
        public void Click_ReversalLeftRight()
        {
            GalbevelDraw2DManage.ReversalLeftRight();
        }

        public void Click_ReversalRightAngle()
        {
            GalbevelDraw2DManage.ReversalRightAngle();
        }
    }
}
