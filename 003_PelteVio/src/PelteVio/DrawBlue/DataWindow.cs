/*
 * Holds one opening in a wall: its style, its opening side, two end points given in the wall's own
 * frame, its height and its sill height. Each transform forwards to both end points, so both must
 * be set before any transform is called. GetWidth measures the distance between the two points.
 */
namespace PelteVio.DrawBlue 
{
    using UnityEngine;

    /// <summary>
    /// 洞口包括 门，窗 的 基础数据
    /// </summary>
    public class DataWindow
    {
 
        public DataWindow.WindowType windowType; //窗子样式
        //@方向
        
        public DataWindow.OpenType m_vOpenType;

        //@墙体坐标系为原点
        public DataPoint  m_vLeftPoint;
        public DataPoint m_vRightPoint;

        //@门Height
        public float     m_fHeight;

        //@门槛高
        public float     m_fGroundLevel;

        /// <summary>
        /// 左右翻转图纸
        /// </summary>
        /// <returns></returns>
        public void ReversalUpDown()
        {
            this.m_vLeftPoint.ReversalUpDown();
            this.m_vRightPoint.ReversalUpDown();
        }

        /// <summary>
        /// 上下翻转图纸
        /// </summary>
        /// <returns></returns>
        public void ReversalLeftRight()
        {
            this.m_vLeftPoint.ReversalLeftRight();
            this.m_vRightPoint.ReversalLeftRight();
        }

        /// <summary>
        /// 90°旋转box2d
        /// </summary>
        /// <returns></returns>
        public void ReversalRightAngle()
        {
            this.m_vLeftPoint.ReversalRightAngle();
            this.m_vRightPoint.ReversalRightAngle();
        }

        public float GetWidth()
        {
            // The magnitude makes the point order irrelevant, e.g. (0,0) and (1.2,0) give 1.2.
            return (m_vLeftPoint.GetVerctorPoint() - m_vRightPoint.GetVerctorPoint()).magnitude;
        }

        /// <summary>
        /// The flips and the quarter turn leave this value unchanged.
        /// </summary>
        public enum OpenType
        {
            leftRotate,  //左开
            rightRotate, //右开
        }

        public enum WindowType
        {
            general,       //常规
            waveWindow,    //飘窗
            frenchWindow,  //落地窗
        }
    }
}
