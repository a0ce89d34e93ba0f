namespace PelteVio.DrawBlue 
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// A wall joins two points by index in the plan point list and carries its own doors and
    /// windows.
    /// </summary>
    public class DataWall
    {
        public enum wallType
        {
            mainWall , //@承重墙
            parapet    //@界墙 
        };
        public enum wallShape
        {
            straight,  //@直线
            bezier1    //@贝塞尔
        }

        public int m_nStartIndex;   //@开始节点
        public int m_nEndIndex;     //@结束节点
        public wallType m_vWallType;      //@墙体类型(承重墙、界墙)
        public float m_fThickness;  //@墙体基于中心点的厚度
        public float m_fHeight;     //@墙体高度
        public wallShape m_vShape;        //@墙体形状(直线、四阶贝塞尔曲线)

        public DataPoint m_vBezier1;

        public List<DataDoor> m_szDataDoor;
        public List<DataWindow> m_szDataWindow;

        /// <summary>
        /// 左右翻转图纸
        /// </summary>
        /// <returns></returns>
        public void ReversalUpDown()
        {
            // Null door or window lists and a straight wall's missing control point are skipped,
            // so a wall without openings or curve flips without error.
            if (this.m_vBezier1 != null)
            {
                this.m_vBezier1.ReversalUpDown();
            }
            if (this.m_szDataDoor != null)
            {
                for (int i = 0; i < this.m_szDataDoor.Count; i++)
                {
                    this.m_szDataDoor[i].ReversalUpDown();
                }
            }
            if (this.m_szDataWindow != null)
            {
                for (int j = 0; j < this.m_szDataWindow.Count; j++)
                {
                    this.m_szDataWindow[j].ReversalUpDown();
                }
            }
        }

        /// <summary>
        /// 上下翻转图纸
        /// </summary>
        /// <returns></returns>
        public void ReversalLeftRight()
        {
            // Doors, windows and the curve's control point move here; the end points are moved
            // through the plan point list.
            if (this.m_vBezier1 != null)
            {
                this.m_vBezier1.ReversalLeftRight();
            }
            if (this.m_szDataDoor != null)
            {
                for (int i = 0; i < this.m_szDataDoor.Count; i++)
                {
                    this.m_szDataDoor[i].ReversalLeftRight();
                }
            }
            if (this.m_szDataWindow != null)
            {
                for (int j = 0; j < this.m_szDataWindow.Count; j++)
                {
                    this.m_szDataWindow[j].ReversalLeftRight();
                }
            }
        }

        /// <summary>
        /// 90°旋转box2d
        /// </summary>
        /// <returns></returns>
        public void ReversalRightAngle()
        {
            // Openings and the curve's control point turn with the plan.
            if (this.m_vBezier1 != null)
            {
                this.m_vBezier1.ReversalRightAngle();
            }
            if (this.m_szDataDoor != null)
            {
                for (int i = 0; i < this.m_szDataDoor.Count; i++)
                {
                    this.m_szDataDoor[i].ReversalRightAngle();
                }
            }
            if (this.m_szDataWindow != null)
            {
                for (int j = 0; j < this.m_szDataWindow.Count; j++)
                {
                    this.m_szDataWindow[j].ReversalRightAngle();
                }
            }
        }


    }
}
