/*
 * Builds the 3D outline of straight walls in two stages. CalculationWallLine takes one wall from
 * an array and intersects its left and right side lines with the sides of the walls joined at its
 * start and end. For each of the four corners it keeps the candidate nearest the wall's centre
 * point, or else the side line's own endpoint. The eight 2D points go into a WallLineInfo, whose
 * face methods lift them to 3D with ConvertYZ and put the height into y. Each face method returns
 * a two-element polygon array with a centre and two unit vectors across the surface.
 */
using System;
using System.Collections.Generic;
using RaltaRel.Common;
using RaltaRel.Geometry;

namespace RaltaRel.ToolkitExtension
{
    /// <summary>
    /// 墙体半边数据
    /// </summary>
    public class WallLineInfo : WallInfo
    {
        //p_xx_yy   p_级别_类型  ( 中心"_"2点  / 左右2边"_"2点 / 墙厚方向的中心)

        public Point2d p_center_s;                      //墙 起点
        public Point2d p_center_e;                      //墙 终点
        public Point2d p_left_s;                        //墙 左起点
        public Point2d p_left_e;                        //墙 左终点
        public Point2d p_right_s;                       //墙 右起点
        public Point2d p_right_e;                       //墙 右终点
        public Point2d p_left_c;                        //墙 左中心点
        public Point2d p_right_c;                       //墙 右中心点

        /// <summary>
        /// CalculationWallLine creates instances through this constructor and sets all eight points
        /// in an object initializer.
        /// </summary>
        public WallLineInfo()
        {

        }

        /// <summary>
        /// 获取墙体左立面
        /// </summary>
        public Polygon3d[] GetLeftFace_DoubleSurface(double height, out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            // p0 and p1 are the bottom corners at the left side's start and end. p2 and p3 start
            // as copies of the same two points and become the top corners once their y is set to
            // height.
            Point3d p0 = (Point3d)this.p_left_s;
            Point3d p1 = (Point3d)this.p_left_e;
            Point3d p2 = (Point3d)this.p_left_s;
            Point3d p3 = (Point3d)this.p_left_e;

            // After ConvertYZ the code treats y as the vertical axis, so only y is overwritten
            // with height below. The bottom corners keep whatever y the conversion gives them.
            p0.ConvertYZ();
            p1.ConvertYZ();
            p2.ConvertYZ();
            p3.ConvertYZ();

            p2.y = p3.y = height;

            // The vertex order is bottom-start, bottom-end, top-end, top-start, which walks around
            // the rectangle without crossing; listing p2 before p3 would give a bow-tie. The array
            // pairs this polygon with what its CreateBack returns.
            Polygon3d polygon = new Polygon3d(p0, p1, p3, p2);
            Polygon3d[] faces = new Polygon3d[2] { polygon, polygon.CreateBack() };

            center = (Vector3d)polygon.GetCentreOfGravity();
            // vs runs along the wall from start to end and vt runs from bottom to top, both at
            // unit length. For a wall 4 long and 3 high, the corners are 4 apart along vs and 3
            // apart along vt.
            vs = (p1 - p0).normalized;
            vt = (p2 - p0).normalized;

            return faces;
        }

        public Polygon3d[] GetLeftFace_Start_DoubleSurface(double height, out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            // The start cap spans only half the thickness, between the centre line and the left
            // side. p0 and p1 are the centre start at the bottom and top; p2 and p3 are the left
            // start at the bottom and top.
            Point3d p0 = (Point3d)this.p_center_s;
            Point3d p1 = (Point3d)this.p_center_s;
            Point3d p2 = (Point3d)this.p_left_s;
            Point3d p3 = (Point3d)this.p_left_s;

            p0.ConvertYZ();
            p1.ConvertYZ();
            p2.ConvertYZ();
            p3.ConvertYZ();

            p1.y = p3.y = height;

            // The order is centre-bottom, left-bottom, left-top, centre-top. vs then points from
            // the centre line towards the left side, and vt points upward along the left edge.
            Polygon3d polygon = new Polygon3d(p0, p2, p3, p1);
            Polygon3d[] faces = new Polygon3d[2] { polygon, polygon.CreateBack() };

            center = (Vector3d)polygon.GetCentreOfGravity();
            vs = (p2 - p0).normalized;
            vt = (p3 - p2).normalized;

            return faces;
        }

        public Polygon3d[] GetLeftFace_End_DoubleSurface(double height, out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            Point3d p0 = (Point3d)this.p_center_e;
            Point3d p1 = (Point3d)this.p_center_e;
            Point3d p2 = (Point3d)this.p_left_e;
            Point3d p3 = (Point3d)this.p_left_e;

            p0.ConvertYZ();
            p1.ConvertYZ();
            p2.ConvertYZ();
            p3.ConvertYZ();

            p1.y = p3.y = height;

            // The corners are the same kind as the start cap's but taken at the end points, and
            // the list starts from the left-bottom corner. The vertex order therefore runs the
            // opposite way round to GetLeftFace_Start_DoubleSurface, while vs and vt are computed
            // the same way.
            Polygon3d polygon = new Polygon3d(p2, p0, p1, p3);
            Polygon3d[] faces = new Polygon3d[2] { polygon, polygon.CreateBack() };

            center = (Vector3d)polygon.GetCentreOfGravity();
            vs = (p2 - p0).normalized;
            vt = (p3 - p2).normalized;

            return faces;
        }

        /// <summary>
        /// 获取墙体右立面
        /// </summary>
        public Polygon3d[] GetRightFace_DoubleSurface(double height, out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            // This mirrors GetLeftFace_DoubleSurface on the right side line, with the same vertex
            // order and vector construction, so only the side points differ.
            Point3d p0 = (Point3d)this.p_right_s;
            Point3d p1 = (Point3d)this.p_right_e;
            Point3d p2 = (Point3d)this.p_right_s;
            Point3d p3 = (Point3d)this.p_right_e;

            p0.ConvertYZ();
            p1.ConvertYZ();
            p2.ConvertYZ();
            p3.ConvertYZ();

            p2.y = p3.y = height;

            Polygon3d polygon = new Polygon3d(p0, p1, p3, p2);
            Polygon3d[] faces = new Polygon3d[2] { polygon, polygon.CreateBack() };

            center = (Vector3d)polygon.GetCentreOfGravity();
            vs = (p1 - p0).normalized;
            vt = (p2 - p0).normalized;

            return faces;
        }

        public Polygon3d[] GetRightFace_Start_DoubleSurface(double height, out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            // This mirrors the left start cap, covering the half of the wall's start between the
            // centre line and the right side, with the same vertex order.
            Point3d p0 = (Point3d)this.p_center_s;
            Point3d p1 = (Point3d)this.p_center_s;
            Point3d p2 = (Point3d)this.p_right_s;
            Point3d p3 = (Point3d)this.p_right_s;

            p0.ConvertYZ();
            p1.ConvertYZ();
            p2.ConvertYZ();
            p3.ConvertYZ();

            p1.y = p3.y = height;

            Polygon3d polygon = new Polygon3d(p0, p2, p3, p1);
            Polygon3d[] faces = new Polygon3d[2] { polygon, polygon.CreateBack() };

            center = (Vector3d)polygon.GetCentreOfGravity();
            vs = (p2 - p0).normalized;
            vt = (p3 - p2).normalized;

            return faces;
        }

        public Polygon3d[] GetRightFace_End_DoubleSurface(double height, out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            Point3d p0 = (Point3d)this.p_center_e;
            Point3d p1 = (Point3d)this.p_center_e;
            Point3d p2 = (Point3d)this.p_right_e;
            Point3d p3 = (Point3d)this.p_right_e;

            p0.ConvertYZ();
            p1.ConvertYZ();
            p2.ConvertYZ();
            p3.ConvertYZ();

            p1.y = p3.y = height;

            // The vertex order is reversed relative to the right start cap, as it is for the left
            // caps.
            Polygon3d polygon = new Polygon3d(p2, p0, p1, p3);
            Polygon3d[] faces = new Polygon3d[2] { polygon, polygon.CreateBack() };

            center = (Vector3d)polygon.GetCentreOfGravity();
            vs = (p2 - p0).normalized;
            // Here vt is taken along the centre edge (p1 - p0), not along the side edge that the
            // other caps use. Both are vertical edges of this cap, so the directions agree when
            // the two base points share the same converted y.
            vt = (p1 - p0).normalized;

            return faces;
        }

        /// <summary>
        /// 获取墙体上地面
        /// </summary>
        public Polygon3d[] GetUpFace_DoubleSurface(double height, out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            // The top face is a hexagon through both centre-line ends and all four side corners.
            // Its order (centre start, left start, left end, centre end, right end, right start)
            // walks around the outline once. da and db, the left and right centre points, serve
            // only to build vt.
            Point3d p0 = (Point3d)this.p_center_s;
            Point3d p1 = (Point3d)this.p_center_e;
            Point3d p2 = (Point3d)this.p_left_s;
            Point3d p3 = (Point3d)this.p_left_e;
            Point3d p4 = (Point3d)this.p_right_s;
            Point3d p5 = (Point3d)this.p_right_e;
            Point3d da = (Point3d)this.p_left_c;
            Point3d db = (Point3d)this.p_right_c;

            p0.ConvertYZ();
            p1.ConvertYZ();
            p2.ConvertYZ();
            p3.ConvertYZ();
            p4.ConvertYZ();
            p5.ConvertYZ();
            da.ConvertYZ();
            db.ConvertYZ();

            // All six outline vertices are raised to height. da and db keep their converted y, so
            // vt depends only on their difference.
            p0.y = p1.y = p2.y = p3.y = p4.y = p5.y = height;

            Polygon3d polygon = new Polygon3d(p0, p2, p3, p1, p5, p4);
            Polygon3d[] faces = new Polygon3d[2] { polygon, polygon.CreateBack() };

            center = (Vector3d)polygon.GetCentreOfGravity();
            vs = (p1 - p0).normalized;
            // vt points from the right centre point to the left one, across the wall's thickness,
            // while vs follows the centre line from start to end.
            vt = (da - db).normalized;

            return faces;
        }

        /// <summary>
        /// 获取墙体下地面
        /// </summary>
        public Polygon3d[] GetDownFace_DoubleSurface(double height, out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            // This uses the same hexagon and order as the top face, but every vertex stays at the
            // y produced by ConvertYZ.
            Point3d p0 = (Point3d)this.p_center_s;
            Point3d p1 = (Point3d)this.p_center_e;
            Point3d p2 = (Point3d)this.p_left_s;
            Point3d p3 = (Point3d)this.p_left_e;
            Point3d p4 = (Point3d)this.p_right_s;
            Point3d p5 = (Point3d)this.p_right_e;
            Point3d da = (Point3d)this.p_left_c;
            Point3d db = (Point3d)this.p_right_c;

            p0.ConvertYZ();
            p1.ConvertYZ();
            p2.ConvertYZ();
            p3.ConvertYZ();
            p4.ConvertYZ();
            p5.ConvertYZ();
            da.ConvertYZ();
            db.ConvertYZ();


            // da and db are levelled to the start centre point's y, so vt = da - db has a y
            // component of zero.
            da.y = p0.y;
            db.y = p0.y;

            Polygon3d polygon = new Polygon3d(p0, p2, p3, p1, p5, p4);
            Polygon3d[] faces = new Polygon3d[2] { polygon, polygon.CreateBack() };

            center = (Vector3d)polygon.GetCentreOfGravity();
            vs = (p1 - p0).normalized;
            vt = (da - db).normalized;

            return faces;
        }
    }

    /// <summary>
    /// 墙体计算工具类
    /// </summary>
    public static class WallLineToolkit
    {
        /// <summary>
        /// This works out where the four side corners of wallLines[index] meet neighbouring walls.
        /// index must be a valid position in wallLines, or the first line throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static WallLineInfo CalculationWallLine(WallLine[] wallLines, int index)
        {
            WallLine self = wallLines[index];                               //第几个
            // The neighbours come in four groups: the first two feed the start corners, and the
            // other two feed the end corners.
            WallLine[] left_start = WallLine.SearchAllStartExceptStart(wallLines, index);       //左边(开始连接开始)
            WallLine[] left_end = WallLine.SearchAllStartExceptEnd(wallLines, index);           //左边(开始连接结束)
            WallLine[] right_start = WallLine.SearchAllEndExceptStart(wallLines, index);        //右边(结束连接开始)
            WallLine[] right_end = WallLine.SearchAllEndExceptEnd(wallLines, index);            //右边(结束连接结束)

            // There is one candidate list per corner. A list can collect several points when more
            // than one wall meets the same end, or none when no wall does.
            List<Point2d> temp_left_start = new List<Point2d>();
            List<Point2d> temp_right_start = new List<Point2d>();
            List<Point2d> temp_left_end = new List<Point2d>();
            List<Point2d> temp_right_end = new List<Point2d>();

            #region 计算点

            #region 起点

            foreach (var lw in left_start)
            {
                // In this group the sides are crossed: this wall's left line is intersected with
                // the neighbour's right line, and vice versa. A null intersection adds nothing.
                Point2d? p1 = self.line_left.GetIntersectionWith(lw.line_right);
                if (p1 != null)
                {
                    temp_left_start.Add(p1.Value);
                }

                Point2d? p2 = self.line_right.GetIntersectionWith(lw.line_left);
                if (p2 != null)
                {
                    temp_right_start.Add(p2.Value);
                }

                // v0 and v1 run across each wall's thickness. When they are parallel the walls are
                // parallel, and their side lines may not meet at the joint, so the side lines' own
                // start points P0 are added as candidates instead.
                Vector2d v0 = lw.point_center_right - lw.point_center_left;
                Vector2d v1 = self.point_center_right - self.point_center_left;
                if (Vector3d.IsParallel((Vector3d)v0, (Vector3d)v1))
                {
                    temp_left_start.Add(self.line_left.P0);
                    temp_right_start.Add(self.line_right.P0);
                }
            }

            // Neighbours in this group are paired like with like: left line with left line and
            // right line with right line.
            foreach (var lw in left_end)
            {
                Point2d? p1 = self.line_left.GetIntersectionWith(lw.line_left);
                if (p1 != null)
                {
                    temp_left_start.Add(p1.Value);
                }

                Point2d? p2 = self.line_right.GetIntersectionWith(lw.line_right);
                if (p2 != null)
                {
                    temp_right_start.Add(p2.Value);
                }

                Vector2d v0 = lw.point_center_right - lw.point_center_left;
                Vector2d v1 = self.point_center_right - self.point_center_left;
                if (Vector3d.IsParallel((Vector3d)v0, (Vector3d)v1))
                {
                    temp_left_start.Add(self.line_left.P0);
                    temp_right_start.Add(self.line_right.P0);
                }
            }

            #endregion

            #region 终点

            // End corners mirror the start. right_end pairs the sides crosswise, right_start pairs
            // them like with like, and the parallel case adds the side lines' end points P1.
            foreach (var rw in right_end)
            {
                Point2d? p1 = self.line_left.GetIntersectionWith(rw.line_right);
                if (p1 != null)
                {
                    temp_left_end.Add(p1.Value);
                }

                Point2d? p2 = self.line_right.GetIntersectionWith(rw.line_left);
                if (p2 != null)
                {
                    temp_right_end.Add(p2.Value);
                }

                Vector2d v0 = rw.point_center_right - rw.point_center_left;
                Vector2d v1 = self.point_center_right - self.point_center_left;
                if (Vector3d.IsParallel((Vector3d)v0, (Vector3d)v1))
                {
                    temp_left_end.Add(self.line_left.P1);
                    temp_right_end.Add(self.line_right.P1);
                }
            }

            foreach (var rw in right_start)
            {
                Point2d? p1 = self.line_left.GetIntersectionWith(rw.line_left);
                if (p1 != null)
                {
                    temp_left_end.Add(p1.Value);
                }

                Point2d? p2 = self.line_right.GetIntersectionWith(rw.line_right);
                if (p2 != null)
                {
                    temp_right_end.Add(p2.Value);
                }

                Vector2d v0 = rw.point_center_right - rw.point_center_left;
                Vector2d v1 = self.point_center_right - self.point_center_left;
                if (Vector3d.IsParallel((Vector3d)v0, (Vector3d)v1))
                {
                    temp_left_end.Add(self.line_left.P1);
                    temp_right_end.Add(self.line_right.P1);
                }
            }
            #endregion

            // When no neighbour gives a candidate, a free wall end keeps the side line's own
            // endpoint.
            Point2d p_left_start = self.line_left.P0;
            Point2d p_left_end = self.line_left.P1;
            Point2d p_right_start = self.line_right.P0;
            Point2d p_right_end = self.line_right.P1;

            // When candidates exist, the search starts from the first one instead of the default.
            // The result is then always the nearest candidate, even if every candidate lies
            // farther from the centre than the side endpoint.
            if (temp_left_start.Count > 0)
            {
                p_left_start = temp_left_start[0];
            }

            if (temp_left_end.Count > 0)
            {
                p_left_end = temp_left_end[0];
            }

            if (temp_right_start.Count > 0)
            {
                p_right_start = temp_right_start[0];
            }

            if (temp_right_end.Count > 0)
            {
                p_right_end = temp_right_end[0];
            }



            // This keeps the candidate nearest the wall's centre point, and only a strictly
            // smaller distance replaces it, so on a tie the earlier candidate stays. For example,
            // candidates 2.7 and 2.4 from the centre give the 2.4 point, which cuts the side at
            // the joint closest to the wall's middle.
            foreach (var item in temp_left_start)
            {
                if (Point2d.DistanceOf(item, self.point_center) < Point3d.DistanceOf((Point3d)p_left_start, (Point3d)self.point_center))
                {
                    p_left_start = item;
                }
            }

            foreach (var item in temp_left_end)
            {
                if (Point3d.DistanceOf((Point3d)item, (Point3d)self.point_center) < Point3d.DistanceOf((Point3d)p_left_end, (Point3d)self.point_center))
                {
                    p_left_end = item;
                }
            }

            foreach (var item in temp_right_start)
            {
                if (Point2d.DistanceOf(item, self.point_center) < Point3d.DistanceOf((Point3d)p_right_start, (Point3d)self.point_center))
                {
                    p_right_start = item;
                }
            }

            foreach (var item in temp_right_end)
            {
                if (Point3d.DistanceOf((Point3d)item, (Point3d)self.point_center) < Point3d.DistanceOf((Point3d)p_right_end, (Point3d)self.point_center))
                {
                    p_right_end = item;
                }
            }

            #endregion

            // The centre start and end come straight from the wall's line, and the left and right
            // centre points from the wall itself; only the four side corners depend on the
            // neighbours.
            WallLineInfo wallInfo = new WallLineInfo()
            {
                p_center_s = self.line.Start,
                p_center_e = self.line.End,
                p_left_s = p_left_start,
                p_left_e = p_left_end,
                p_right_s = p_right_start,
                p_right_e = p_right_end,
                p_left_c = self.point_center_left,
                p_right_c = self.point_center_right
            };

            return wallInfo;
        }


        public static WallInfo CalculationWallShape(WallShape self, WallShape[] left, WallShape[] right)
        {
            if (self is WallLine)
            {
                //获取直线的墙体
                throw new NotImplementedException("获取直线的墙体");
            }
            else if (self is WallCurve)
            {
                //获取曲线的墙体
                throw new NotImplementedException("获取曲线的墙体");
            }
            else
            {
                throw new NotImplementedException("新的情况");
            }
        }
    }
}
