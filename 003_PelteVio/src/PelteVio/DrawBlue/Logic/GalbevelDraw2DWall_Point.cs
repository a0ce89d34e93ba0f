/*
 * Joins walls where they meet. CheckWallPoint merges each given point with existing points that
 * the magnet test accepts. The CheckWallSegment overloads test given straight walls against the
 * other registered straight walls. Each point found on a wall goes through AddPoint into the
 * static m_szWallInsertPoint list, one entry per wall; such a point is another wall's endpoint, a
 * shared crossing, or a new point made at the crossing. DealWallPoint then splits each listed wall
 * at its collected points, redraws the new pieces and empties the list, so each check relies on
 * reaching it at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using PelteVio.DrawBlue.Logic.WallPoint;

namespace PelteVio.DrawBlue.Logic
{
    /*
     *  碰撞墙体 点处理
     */
    public static class MiaoDraw2DWall_Point
    {
        /// <summary>
        /// Pending splits shared by every call. AddPoint fills this list during a check and
        /// DealWallPoint empties it. If an exception skips DealWallPoint, the entries stay and are
        /// handled by the next check.
        /// </summary>
        static List<GalbevelDraw2DWall_InsertPoint> m_szWallInsertPoint;

        /// <summary>
        /// 遍历检查点是否批评点 （批评点：位置相同的点为同一点）
        /// </summary>
        public static void CheckWallPoint(List<GalbevelDraw2DWallPoint> szPoint)
        {
            // Candidates are every registered point except the given ones, so no point is matched
            // with itself. Removing from this list leaves the manager's list as it is.
            List<GalbevelDraw2DWallPoint> szDeletePoint = new List<GalbevelDraw2DWallPoint>();
            szDeletePoint.AddRange(GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint);
            //移除自身
            for (int j = 0; j < szPoint.Count; j++)
            {
                if (szDeletePoint.Contains(szPoint[j]))
                { szDeletePoint.Remove(szPoint[j]); }
            }

            //检查是否碰触点
            for (int j = 0; j < szPoint.Count; j++)
            {
                for (int i = 0; i < szDeletePoint.Count; i++)
                {
                    // A matched candidate is removed and i is stepped back so the next one isn't
                    // skipped. One given point may absorb several candidates, but each candidate
                    // is taken by at most one given point.
                    if (Magnet.IsMagLength(szPoint[j], szDeletePoint[i]))
                    {
                        szPoint[j].ReplacePoint(szDeletePoint[i]);
                        szDeletePoint.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// 检查碰触线
        /// </summary>
        public static void CheckWallSegment(List<GalbevelDraw2DWall> szWall)
        {
            try
            {
                // Walls in szWall are removed from the candidates, so they are tested only against
                // walls outside the list, never against each other.
                List<GalbevelDraw2DWall> szDeleteWall = new List<GalbevelDraw2DWall>();
                szDeleteWall.AddRange(GalbevelDraw2DManage.s_szGalbevelDraw2DWall);

                for (int j = 0; j < szWall.Count; j++)
                {
                    if (szDeleteWall.Contains(szWall[j]))
                    {
                        szDeleteWall.Remove(szWall[j]);
                    }
                }

                for (int i = 0; i < szWall.Count; i++)
                {
                    GalbevelDraw2DWall wall0 = szWall[i];
                    // Only straight walls are tested; the same filter is applied to each candidate
                    // below.
                    if (wall0 == null || wall0.GetWallShape() != DataWall.wallShape.straight)
                    {
                        continue;
                    }
                    Vector2 v0 = wall0.m_pStartPoint.GetPostion();
                    Vector2 v1 = wall0.m_pEndPoint.GetPostion();

                    for (int j = 0; j < szDeleteWall.Count; j++)
                    {
                        GalbevelDraw2DWall wall1 = szDeleteWall[j];
                        if (wall1.GetWallShape() != DataWall.wallShape.straight)
                        {
                            continue;
                        }
                        Vector2 v2 = wall1.m_pStartPoint.GetPostion();
                        Vector2 v3 = wall1.m_pEndPoint.GetPostion();

                        //wall1 起始点重合
                        Vector3 n0 = Vector3.Cross((v0 - v1), (v2 - v1));
                        // Exact zero is required, and IsOnLine then limits the point to the
                        // segment. The identity checks skip a point that is already one of wall0's
                        // ends. The next three blocks do the same for v3 on wall0, and for v0 and
                        // v1 on wall1.
                        if (n0.z == 0 && wall0.m_pStartPoint != wall1.m_pStartPoint && wall0.m_pEndPoint != wall1.m_pStartPoint)
                        {
                            if (Magnet.IsOnLine(v2, v0, v1))
                            { 
                                AddPoint(wall0, wall1.m_pStartPoint);
                            }
                        }
                        //wall1 结束点重合
                        Vector3 n1 = Vector3.Cross((v0 - v1), (v3 - v1));
                        if (n1.z == 0 && wall0.m_pStartPoint != wall1.m_pEndPoint && wall0.m_pEndPoint != wall1.m_pEndPoint)
                        {
                            if (Magnet.IsOnLine(v3, v0, v1))
                            {
                                AddPoint(wall0, wall1.m_pEndPoint);
                            }
                        }
                        //wall0 其始点重合
                        Vector3 n2 = Vector3.Cross((v0 - v2), (v3 - v2));
                        if (n2.z == 0 && wall1.m_pStartPoint != wall0.m_pStartPoint && wall1.m_pEndPoint != wall0.m_pStartPoint)
                        {
                            if (Magnet.IsOnLine(v0, v2, v3))
                            {
                                AddPoint(wall1, wall0.m_pStartPoint);
                            }
                        }
                        //wall0 结束点重合
                        Vector3 n3 = Vector3.Cross((v1 -  v2), (v3 - v2));
                        if (n3.z == 0 && wall1.m_pStartPoint != wall0.m_pEndPoint && wall1.m_pEndPoint != wall0.m_pEndPoint)
                        {
                            if (Magnet.IsOnLine(v1,  v2, v3))
                            {
                                AddPoint(wall1, wall0.m_pEndPoint);
                            }
                        }

                        //判断是否有交点
                        //判断--起始点
                        if ((n0.z > 0 && n1.z < 0) || (n0.z < 0 && n1.z > 0))
                        {
                            //判断--墙体
                            if ((n2.z > 0 && n3.z < 0) || (n2.z < 0 && n3.z > 0))
                            {
                                //有交点
                                //寻找交点
                                Vector2 inter = new Vector2(0, 0);
       
                                Vector2 v4 = v1 - v0;
                                Vector2 v5 = v3 - v2;
                                // Lines are written as y = k(x - x0) + y0. A vertical wall has no
                                // slope, so its x is used directly. Both walls can't be vertical
                                // here, because parallel walls fail the side test above.
                                if (v4.x == 0)
                                {
                                    inter.x = v0.x;
                                    inter.y = v5.y / v5.x * (inter.x - v2.x) + v2.y;
                                }
                                else if (v5.x == 0)
                                {
                                    inter.x = v2.x;
                                    inter.y = v4.y / v4.x * (inter.x - v0.x) + v0.y;
                                }
                                else
                                {
                                    float k1 = v4.y / v4.x;
                                    float k2 = v5.y / v5.x;
                                    // Solved from k1(x - v0.x) + v0.y = k2(x - v2.x) + v2.y.
                                    // Example: wall0 (0,0)-(2,2) has k1 = 1 and wall1 (0,2)-(2,0)
                                    // has k2 = -1, so x = (0 - 0 + 0 + 2) / 2 = 1 and y = 1.
                                    inter.x = (k1 * v0.x - v0.y - k2 * v2.x + v2.y) / (k1 - k2);
                                    inter.y = k1 * (inter.x - v0.x) + v0.y;
                                }

                                // A crossing that float error puts off wall0 is dropped.
                                if (!Magnet.IsOnLine(inter, v0, v1))
                                {
                                    continue;
                                }

                                // A crossing at an existing endpoint reuses that point, tested in
                                // the order v0, v1, v2, v3, so only the other wall gains a point
                                // there.
                                if (Magnet.IsSamePoint(inter, v0))
                                {
                                    AddPoint(wall1, wall0.m_pStartPoint);
                                }
                                else if (Magnet.IsSamePoint(inter, v1))
                                {
                                    AddPoint(wall1, wall0.m_pEndPoint);
                                }
                                else if (Magnet.IsSamePoint(inter, v2))
                                {
                                    AddPoint(wall0, wall1.m_pStartPoint);
                                }
                                else if (Magnet.IsSamePoint(inter, v3))
                                {
                                    AddPoint(wall0, wall1.m_pEndPoint);
                                }
                                else
                                {
                                    // Otherwise one new point is shared by both walls, so both
                                    // split at the same object. Its events are turned on only in
                                    // editor mode.
                                    GalbevelDraw2DWallPoint point = GalbevelDraw2DWallPoint.Create();
                                    point.SetPostion(inter, false);
                                    if (GalbevelDraw2DManage.modeSum == ModeSum.editor)
                                    { point.EnableEvent(true); }

                                    AddPoint(wall0, point);
                                    AddPoint(wall1, point);
                                }
                            }
                        }
                    }
                }

                // Splitting runs once, after all pairs, so a wall crossed by several others is
                // split at all its points together.
                DealWallPoint();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("error: " + e);
            }
            
        }

        /// <summary>
        /// Same tests for one wall against every other registered straight wall. Null or
        /// non-straight input returns before anything is gathered.
        /// </summary>
        public static void CheckWallSegment(GalbevelDraw2DWall wall)
        {
            if (wall == null || wall.GetWallShape() != DataWall.wallShape.straight)
            {
                return;
            }
            try
            {
                Vector2 v0 = wall.m_pStartPoint.GetPostion();
                Vector2 v1 = wall.m_pEndPoint.GetPostion();

                List<GalbevelDraw2DWall> szDeleteWall = new List<GalbevelDraw2DWall>();
                szDeleteWall.AddRange(GalbevelDraw2DManage.s_szGalbevelDraw2DWall);

                if (szDeleteWall.Contains(wall))
                {
                    szDeleteWall.Remove(wall);
                }

                // Each crossing gets a new point; this variable keeps only the latest one.
                GalbevelDraw2DWallPoint insertPoint = null;

                for (int j = 0; j < szDeleteWall.Count; j++)
                {
                    GalbevelDraw2DWall wall1 = szDeleteWall[j];

                    if (wall1.GetWallShape() != DataWall.wallShape.straight)
                    {
                        continue;
                    }
                    Vector2 v2 = wall1.m_pStartPoint.GetPostion();
                    Vector2 v3 = wall1.m_pEndPoint.GetPostion();

                    //wall1 起始点重合
                    Vector3 n0 = Vector3.Cross((v0 - v1), (v2 - v1));
                    if (n0.z == 0 && wall.m_pStartPoint != wall1.m_pStartPoint && wall.m_pEndPoint != wall1.m_pStartPoint)
                    {
                        if (Magnet.IsOnLine(v2, v0, v1))
                        {
                            AddPoint(wall, wall1.m_pStartPoint);
                        }
                    }
                    //wall1 结束点重合
                    Vector3 n1 = Vector3.Cross((v0 - v1), (v3 - v1));
                    if (n1.z == 0 && wall.m_pStartPoint != wall1.m_pEndPoint && wall.m_pEndPoint != wall1.m_pEndPoint)
                    {
                        if (Magnet.IsOnLine(v3, v0, v1))
                        {
                            AddPoint(wall, wall1.m_pEndPoint);
                        }
                    }
                    //wall0 其始点重合
                    Vector3 n2 = Vector3.Cross((v0 - v2), (v3 - v2));
                    if (n2.z == 0 && wall1.m_pStartPoint != wall.m_pStartPoint && wall1.m_pEndPoint != wall.m_pStartPoint)
                    {
                        if (Magnet.IsOnLine(v0, v2, v3))
                        {
                            AddPoint(wall1, wall.m_pStartPoint);
                        }
                    }
                    //wall0 结束点重合
                    Vector3 n3 = Vector3.Cross((v1 - v2), (v3 - v2));
                    if (n3.z == 0 && wall1.m_pStartPoint != wall.m_pEndPoint && wall1.m_pEndPoint != wall.m_pEndPoint)
                    {
                        if (Magnet.IsOnLine(v1, v2, v3))
                        {
                            AddPoint(wall1, wall.m_pEndPoint);
                        }
                    }

                    //判断是否有交点
                    //判断--起始点
                    if ((n0.z > 0 && n1.z < 0) || (n0.z < 0 && n1.z > 0))
                    {
                        //判断--墙体
                        if ((n2.z > 0 && n3.z < 0) || (n2.z < 0 && n3.z > 0))
                        {
                            //有交点
                            //寻找交点
                            Vector2 inter = new Vector2(0, 0);

                            Vector2 v4 = v1 - v0;
                            Vector2 v5 = v3 - v2;
                            if (v4.x == 0)
                            {
                                inter.x = v0.x;
                                inter.y = v5.y / v5.x * (inter.x - v2.x) + v2.y;
                            }
                            else if (v5.x == 0)
                            {
                                inter.x = v2.x;
                                inter.y = v4.y / v4.x * (inter.x - v0.x) + v0.y;
                            }
                            else
                            {
                                float k1 = v4.y / v4.x;
                                float k2 = v5.y / v5.x;
                                inter.x = (k1 * v0.x - v0.y - k2 * v2.x + v2.y) / (k1 - k2);
                                inter.y = k1 * (inter.x - v0.x) + v0.y;
                            }

                            if (Magnet.IsSamePoint(inter, v0))
                            {
                                AddPoint(wall1, wall.m_pStartPoint);
                            }
                            else if (Magnet.IsSamePoint(inter, v1))
                            {
                                AddPoint(wall1, wall.m_pEndPoint);
                            }
                            else if (Magnet.IsSamePoint(inter, v2))
                            {
                                AddPoint(wall, wall1.m_pStartPoint);
                            }
                            else if (Magnet.IsSamePoint(inter, v3))
                            {
                                AddPoint(wall, wall1.m_pEndPoint);
                            }
                            else
                            {
                                insertPoint = GalbevelDraw2DWallPoint.Create();
                                insertPoint.SetPostion(inter, false);
                                if (GalbevelDraw2DManage.modeSum == ModeSum.editor)
                                { insertPoint.EnableEvent(true); }

                                AddPoint(wall, insertPoint);
                                AddPoint(wall1, insertPoint);
                            }
                        }
                    }
                }

                DealWallPoint();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("error: " + e);
            }
        }


        /// <summary>
        /// The list is created on first use. Entries are matched by wall reference, so each wall
        /// has one entry, and an entry ignores a point it already holds.
        /// </summary>
        static void AddPoint(GalbevelDraw2DWall wall, GalbevelDraw2DWallPoint point)
        {
            if(m_szWallInsertPoint == null)
            {
                m_szWallInsertPoint = new List<GalbevelDraw2DWall_InsertPoint>();
            }

            GalbevelDraw2DWall_InsertPoint insertPoint = m_szWallInsertPoint.Find((GalbevelDraw2DWall_InsertPoint p) => { return p.m_pWall == wall; });
            if(insertPoint == null)
            {
                insertPoint = new GalbevelDraw2DWall_InsertPoint();
                insertPoint.m_pWall = wall;
                insertPoint.AddPoint(point);

                m_szWallInsertPoint.Add(insertPoint);
            }
            else
            {
                insertPoint.AddPoint(point);
            }
        }

        static void DealWallPoint()
        {
            if(m_szWallInsertPoint == null)
            {
                return;
            }

            // Adding the wall's own ends lets the sorted list reach both ends, so the pieces cover
            // the whole wall. Suppose the sort puts a wall A–B with one crossing P as A, P, B;
            // DealPoint then builds A–P and P–B.
            for (int i = 0; i < m_szWallInsertPoint.Count; i++)
            {
                m_szWallInsertPoint[i].AddPoint(m_szWallInsertPoint[i].m_pWall.m_pStartPoint);
                m_szWallInsertPoint[i].AddPoint(m_szWallInsertPoint[i].m_pWall.m_pEndPoint);
                m_szWallInsertPoint[i].m_szPoint.Sort(new GalbevelDraw2DBasePoint.SortPoint());
            }

            List<GalbevelDraw2DWall> temp = new List<GalbevelDraw2DWall>();

            // Every listed wall is split before any new piece is redrawn. A null result, which
            // comes from a destroyed wall, adds nothing.
            for (int i = 0; i < m_szWallInsertPoint.Count; i++)
            {
                List<GalbevelDraw2DWall> temp2 = m_szWallInsertPoint[i].DealPoint();
                if (temp2 != null && temp2.Count > 0)
                {
                    temp.AddRange(temp2);
                }
            }

            for (int i = 0; i < temp.Count; i++)
            {
                temp[i].ReDrawWall(false);
            }

            // Clearing leaves the shared list empty for the next check.
            m_szWallInsertPoint.Clear();
        }
    }
}
