/*
 * Turns a 2D wall polyline with a thickness into a 3D outline and side faces.
 * GetBottomSurfacePoints must run first: it offsets each centre point by half the thickness to
 * both sides, orders the results as one closed loop, swaps Y and Z, and stores them in
 * szBottomPoint. GetSideFace then lifts that loop by a height along Y and describes one vertical
 * side face.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using RaltaRel.ToolkitExtension;
using System.Collections.Generic;

namespace RaltaRel.ToolkitExtension
{
    public class WallCurveInfo : WallInfo
    {
        public List<Point2d> szPoint;
        public double thickness;
        public List<Point3d> szBottomPoint;

        public WallCurveInfo()
        {

        }

        #region 添加曲线数据，为简化又2d线段转换到3d线段 20160314
        /// <summary>
        /// For n centre points the loop has 2n points: start, inner points and end on one side
        /// going forward, then end, inner points and start on the other side going back.
        /// Consecutive points must differ, since each offset divides by the segment length.
        /// </summary>
        public List<Point3d> GetBottomSurfacePoints()
        {
            szBottomPoint = new List<Point3d>();
            List<Point3d> bottomPoints = new List<Point3d>();
            Vector2d veTemp = Vector2d.zero;
            Vector3d veT01 = Vector3d.zero, veT02 = Vector3d.zero;
            Vector3d norm3d = new Vector3d(0, 0, 1);
            Vector3d unitVector3d;
            Vector3d start = (Vector3d)szPoint[0];
            Vector3d end = (Vector3d)szPoint[szPoint.Count - 1];
            Vector3d offset, newPoint;
            //计算最底层表面的点,顺时针
            Vector2d vecTemp = (Vector2d)(szPoint[1] - szPoint[0]);
            // Crossing the segment with +Z gives a perpendicular in the XY plane. Dividing by the
            // segment length and scaling by thickness*0.5 makes it half a thickness long, for
            // example 1 for thickness 2, whatever the segment length.
            unitVector3d = Vector3d.CrossProduct((Vector3d)vecTemp, norm3d) * thickness * 0.5 / vecTemp.Norm; //拐点向量
            offset = start + unitVector3d;
            bottomPoints.Add(offset);
            for (int i = 1; i <= szPoint.Count - 2; i++)
            {
                //计算点的左侧位置
                veTemp = (Vector2d)(szPoint[i + 1] - szPoint[i]);
                // Inner points on this side are offset along the segment that leaves them, while
                // the return pass uses the segment that arrives, so the two sides of a bend are
                // offset along different segments.
                veT01 = Vector3d.CrossProduct((Vector3d)veTemp, norm3d) * thickness * 0.5 / veTemp.Norm;
                bottomPoints.Add((Point3d)szPoint[i] + veT01);

            }
            //计算尾部左侧点
            Vector2d vecTemp1 = (Vector2d)(szPoint[szPoint.Count - 1] - szPoint[szPoint.Count - 2]);
            unitVector3d = Vector3d.CrossProduct((Vector3d)vecTemp1, norm3d) * thickness * 0.5 / vecTemp1.Norm;
            Vector3d endLeft = end + unitVector3d;
            bottomPoints.Add(endLeft);
            //计算尾部右侧点
            Vector3d unitVector3d1 = -unitVector3d;
            Vector3d endRight = end + unitVector3d1;
            bottomPoints.Add(endRight);
            for (int i = szPoint.Count - 2; i >= 1; i--)
            {
                //计算点的右侧位置
                veTemp = (Vector2d)(szPoint[i] - szPoint[i - 1]);
                // Crossing with -Z instead of +Z flips the perpendicular to the other side.
                veT02 = Vector3d.CrossProduct((Vector3d)veTemp, new Vector3d(0, 0, -1)) * thickness * 0.5 / veTemp.Norm;
                bottomPoints.Add((Point3d)szPoint[i] + veT02);
            }
            //计算起始点的右侧位置
            offset = -unitVector3d;
            newPoint = start + offset;
            bottomPoints.Add(newPoint);

            //y和z对换坐标，以供转换
            foreach (var item in bottomPoints)
            {
                item.ConvertYZ();
                szBottomPoint.Add(item);
            }

            return szBottomPoint;
        }

        public List<Point3d> GetSideFace(double height, int index, out Point3d center, out Vector3d vs, out Vector3d vt)
        {
            //获取顶部点
            List<Point3d> topPoints = new List<Point3d>();
            // Reads szBottomPoint, so GetBottomSurfacePoints must already have been called. Each
            // top point sits height above its bottom point along Y, which after the Y/Z swap is
            // the vertical axis.
            for (int i = 0; i < szBottomPoint.Count; i++)
            {
                topPoints.Add(szBottomPoint[i] + new Vector3d(0, height, 0));
            }

            center = Point3d.zero;
            vs = Vector3d.zero;
            vt = new Vector3d(0, 1, 0);

            // index is 1-based: index k selects the face between bottom points k-1 and k, so valid
            // values run from 1 to 2n-1 for n centre points. Any other index leaves center and vs
            // at zero, and the face closing the loop from the last point back to the first cannot
            // be selected.
            for (int i = 0; i < szPoint.Count * 2 - 1; i++)
            {
                if (i + 1 == index)
                {
                    var rect1 = new Polygon3d(new Point3d[] { szBottomPoint[i], szBottomPoint[i + 1], topPoints[i + 1], topPoints[i] });
                    center = rect1.GetCentreOfGravity();
                    Vector3d tempVec = szBottomPoint[i + 1] - szBottomPoint[i];
                    // vs is the unit direction along the bottom edge and vt stays straight up;
                    // together they give the face's two in-plane axes.
                    vs = tempVec / tempVec.Norm;
                    break;
                }
            }

            return topPoints;
        }
        #endregion
    }
}
