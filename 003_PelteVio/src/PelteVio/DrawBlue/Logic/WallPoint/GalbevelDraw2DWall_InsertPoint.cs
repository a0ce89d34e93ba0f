/*
 * Entries are built by MiaoDraw2DWall_Point.AddPoint and used by its DealWallPoint, which adds the
 * wall's two ends and sorts m_szPoint before calling DealPoint. DealPoint depends on that order:
 * it pairs each point with the next one and deletes the original wall at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelteVio.DrawBlue.Logic.WallPoint
{
    /// <summary>
    /// Gathers all points that lie on one wall, and then replaces that wall with one new wall for
    /// each pair of neighbouring points, each with its thickness, type and height.
    /// </summary>
    public class GalbevelDraw2DWall_InsertPoint
    {
        public GalbevelDraw2DWall m_pWall;
        /// <summary>
        /// Typed as base points, but AddPoint only accepts wall points, and the casts in DealPoint
        /// rely on that.
        /// </summary>
        public List<GalbevelDraw2DBasePoint> m_szPoint = new List<GalbevelDraw2DBasePoint>();

        public void AddPoint(GalbevelDraw2DWallPoint point)
        {
            if(!m_szPoint.Contains(point))
            {
                m_szPoint.Add(point);
            }
        }

        public List<GalbevelDraw2DWall> DealPoint()
        {
            GalbevelDraw2DWall wall;
            List<GalbevelDraw2DWall> szWall;

            List<GalbevelDraw2DWall> result = new List<GalbevelDraw2DWall>();

            // Unity's bool test on a destroyed object; returning null tells the caller there is
            // nothing to redraw.
            if(!m_pWall)
            {
                Debug.LogError("error: 墙体被销毁");
                
                return null;
            }

            bool same;
            List<DataDoor> doors = m_pWall.GetDataDoor() ?? new List<DataDoor>();
            List<DataWindow> windows = m_pWall.GetDataWindow() ?? new List<DataWindow>();

            // With fewer than two points no piece is made, but the original wall is still deleted
            // below.
            for (int i = 0; i < m_szPoint.Count-1; i++)
            {
                szWall = ((GalbevelDraw2DWallPoint)m_szPoint[i]).GetLinkWall();
                same = false;
                if (szWall != null)
                {
                    for (int j = 0; j < szWall.Count; j++)
                    {
                        // A pair already joined by a wall is skipped, so no duplicate wall is
                        // made.
                        if (szWall[j].GetOtherPoint((GalbevelDraw2DWallPoint)m_szPoint[i]) == m_szPoint[i + 1])
                        {
                            same = true;
                            break;
                        }
                    }
                }

                if(same)
                {
                    continue;
                }

                // Points closer than 0.1 are only logged; the piece is still built.
                if((m_szPoint[i].GetPostion()-m_szPoint[i+1].GetPostion()).magnitude<0.1f)
                {
                    Debug.LogError("error:代码逻辑错误，存入的点不应该有这种情况");
                }

                wall = GalbevelDraw2DWall.Create();
                wall.SetThickness(m_pWall.GetThickness()); wall.SetWallType(m_pWall.GetWallType()); wall.SetHight(m_pWall.GetHight());
                wall.SetLinkWithPoint((GalbevelDraw2DWallPoint)m_szPoint[i], (GalbevelDraw2DWallPoint)m_szPoint[i + 1]);
                wall.DrawLineWithPoint();
                // Each piece takes the doors and windows whose middle lies between its two points.
                float from = (m_szPoint[i].GetPostion() - m_szPoint[0].GetPostion()).magnitude, to = (m_szPoint[i + 1].GetPostion() - m_szPoint[0].GetPostion()).magnitude;
                Func<DataPoint, DataPoint, bool> onPiece = (l, r) => { float d = ((l.GetVerctorPoint() + r.GetVerctorPoint()) * 0.5f - m_szPoint[0].GetPostion()).magnitude; return from <= d && d < to; };
                wall.SetDataDoor(doors.FindAll(d => onPiece(d.m_vLeftPoint, d.m_vRightPoint)));
                wall.SetDataWindow(windows.FindAll(w => onPiece(w.m_vLeftPoint, w.m_vRightPoint)));

                result.Add(wall);
            }

            // Deleted only after every piece has read its thickness, type, height, doors and
            // windows.
            m_pWall.Delete();

            return result;
        }
    }
}
