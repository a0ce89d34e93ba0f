/*
 * Describes one structural object placed at a DataPoint with a rotation: either a rectangle sized
 * by length and width, or a circle sized by radius. The two mirrors move the position and negate
 * the rotation. The quarter turn moves the position and swaps length and width instead. clone
 * makes an independent copy.
 */
namespace PelteVio.DrawBlue
{
    using UnityEngine;

    /// <summary>
    /// 结构物的 原始数据
    /// </summary>
    public class DataStructural
    {
        //@结构物类型
        public structuralType m_vStructuralType;

        //@结构物位置
        public DataPoint m_vPostion= new DataPoint();

        //@结构物角度
        public float m_fRotate;

        //@方形--结构物Len
        public float m_fLen;

        //@方形--结构物Width
        public float m_fWidth;

        //@圆形--结构物Radius
        public float m_fRadius;

        /// <summary>
        /// Chooses which size fields apply: rect reads m_fLen and m_fWidth through GetRectSize, and
        /// circular reads m_fRadius through GetCircularSize.
        /// </summary>
        public enum structuralType
        {
            rect,
            circular
        }

        /// <summary>
        /// 左右翻转图纸
        /// </summary>
        /// <returns></returns>
        public void ReversalUpDown()
        {
            // A mirror negates the angle; for a rectangle this holds for either axis.
            this.m_vPostion.ReversalUpDown();
            this.m_fRotate = -this.m_fRotate;
        }

        /// <summary>
        /// 上下翻转图纸
        /// </summary>
        /// <returns></returns>
        public void ReversalLeftRight()
        {
            this.m_vPostion.ReversalLeftRight();
            this.m_fRotate = -this.m_fRotate;
        }
        /// <summary>
        /// 90°旋转box2d
        /// </summary>
        /// <returns></returns>
        public void ReversalRightAngle()
        {
            this.m_vPostion.ReversalRightAngle();
            // A rectangle L by W at angle a, turned a quarter, covers the same ground as one W by
            // L at the same angle, so the angle stays; e.g. 2 by 1 becomes 1 by 2.
            float len = this.m_fLen;
            this.m_fLen = this.m_fWidth;
            this.m_fWidth = len;
        }

        public void SetPostion(Vector2 pos)
        {
            this.m_vPostion.SetPoint(pos);
        }
        public Vector2 GetPostion()
        {
            return this.m_vPostion.GetVerctorPoint();
        }
        public Vector2 GetRectSize()
        {
            return new Vector2(m_fLen, m_fWidth);
        }

        /// <summary>
        /// Puts the radius in both components, e.g. a radius of 0.25 gives (0.25, 0.25).
        /// </summary>
        public Vector2 GetCircularSize()
        {
            return new Vector2(m_fRadius, m_fRadius);
        }

        public DataStructural clone()
        {
            DataStructural data = new DataStructural();
            data.m_fLen = m_fLen;
            data.m_fRadius = m_fRadius;
            data.m_fRotate = m_fRotate;
            data.m_fWidth = m_fWidth;
            // A fresh DataPoint with copied x and y lets the copy move without moving the source.
            data.m_vPostion = new DataPoint();
            data.m_vPostion.x = m_vPostion.x;
            data.m_vPostion.y = m_vPostion.y;
            data.m_vStructuralType = m_vStructuralType;
            return data;
        }
    }
}
