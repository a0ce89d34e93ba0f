/*
 * Holds a whole drawn plan: a version string, a name, a compass orientation, one shared wall
 * height, and the lists of points, walls, rooms and structural objects. Each of the three
 * whole-plan transforms walks the point, wall and structural lists in that order and applies the
 * same operation to every element. Walls refer to their end points by index into the point list,
 * so the wall ends move with the points, while each wall moves only its own control point and
 * openings. Rooms keep wall ids rather than coordinates, so they are not visited.
 */
namespace PelteVio.DrawBlue
{
    using System.Collections.Generic;
    using UnityEngine;

    public class DataBlue
    { 
        public enum EOrientation
        { 
            east,
            west,
            south,
            north,
            southeast,
            northeast,
            southwest,
            northwest
        };

        //@系统版本，主要检查导入的合法性,根据项目自定义的比如username,projectname+version
        //@格式要求：非空，前10个有效，英文和数字
        public string  version;
        //@这是一个项目
        public string  s_sName;

        /// <summary>
        /// Eight-way compass value for the plan; none of the transforms here changes it.
        /// </summary>
        public DataBlue.EOrientation m_eOrientation;

        //@当前墙体高度,整栋建筑共用一个高度
        public float m_fHouseHight;  //节点数据

        //@屏幕上所有的点
        public List<DataPoint> m_szPoint; //节点数据

        //@屏幕上所有的墙体
        public List<DataWall> m_szWall;   //线数据

        //@屏幕上所有的房间
        public List<DataRoom> m_szRoom;

        //@结构物
        public List<DataStructural> m_szStructural;

        /// <summary>
        /// 左右翻转图纸
        /// </summary>
        /// <returns></returns>
        public void ReversalUpDown()
        {
            // m_szPoint, m_szWall and m_szStructural must all be non-null; an empty list is simply
            // passed over.
            for (int i = 0; i < this.m_szPoint.Count; i++)
            {
                this.m_szPoint[i].ReversalUpDown();
            }
            for (int j = 0; j < this.m_szWall.Count; j++)
            {
                this.m_szWall[j].ReversalUpDown();
            }
            for (int k = 0; k < this.m_szStructural.Count; k++)
            {
                this.m_szStructural[k].ReversalUpDown();
            }
        }

        /// <summary>
        /// 上下翻转图纸
        /// </summary>
        /// <returns></returns>
        public void ReversalLeftRight()
        {
            for (int i = 0; i < this.m_szPoint.Count; i++)
            {
                this.m_szPoint[i].ReversalLeftRight();
            }
            for (int j = 0; j < this.m_szWall.Count; j++)
            {
                this.m_szWall[j].ReversalLeftRight();
            }
            for (int k = 0; k < this.m_szStructural.Count; k++)
            {
                this.m_szStructural[k].ReversalLeftRight();
            }
        }
        /// <summary>
        /// 90°旋转box2d
        /// </summary>
        /// <returns></returns>
        public void ReversalRightAngle()
        {
            // Uses the same walk as the two flips, so every point, wall and structural object must
            // support the quarter turn as well.
            for (int i = 0; i < this.m_szPoint.Count; i++)
            {
                this.m_szPoint[i].ReversalRightAngle();
            }
            for (int j = 0; j < this.m_szWall.Count; j++)
            {
                this.m_szWall[j].ReversalRightAngle();
            }
            for (int k = 0; k < this.m_szStructural.Count; k++)
            {
                this.m_szStructural[k].ReversalRightAngle();
            }
        }
    }
}
