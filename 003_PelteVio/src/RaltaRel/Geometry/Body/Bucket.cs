/*
 * Models a bucket as the sides swept by moving a bottom polygon along a direction vector, with no
 * top or bottom face. It builds its edges as line segments and its side walls as quads. Each wall
 * is emitted twice with opposite winding, so its normal points both ways. GetAllAroundFaces and
 * CreateAllFaces give the same result.
 */
using System;
using System.Collections.Generic;
using RaltaRel.Common;
using System.Linq;

namespace RaltaRel.Geometry.Body
{
    /// <summary>
    /// 简单桶,底面由多个共面的点通过顺时针方向确定的,指向桶的体的方向由矢量确定
    /// </summary>
    [Serializable]
    public class Bucket:Geometry3d
    {
        /// <summary>
        /// 底面,顶点之间按顺序排列
        /// </summary>
        public Polygon3d BottomSurface;
        /// <summary>
        /// 从桶的底面上的每一个点,经过这个矢量,可以找到一条桶侧面的线
        /// </summary>
        public Vector3d Direction;
        public Bucket(Polygon3d faceBottom, Vector3d direction)
        {
            this.BottomSurface = faceBottom;
            this.Direction = direction;
        }
        /// <summary>
        /// 取得用线段描述的边线
        /// </summary>
        public LineSegment3d[] GetAllSide()
        {
            // One edge runs from each bottom point to that point plus Direction, followed by the
            // bottom outline from Polygon3dToolkit; no top outline is added.
            List<LineSegment3d> sides = new List<LineSegment3d>();

            for (int i = 0; i < BottomSurface.Points.Count; i++)
            {
                sides.Add(new LineSegment3d(BottomSurface.Points[i], BottomSurface.Points[i] + this.Direction));
            }

            sides.AddRange(Polygon3dToolkit.GetAllSide(BottomSurface));
            return sides.ToArray();
        }
        /// <summary>
        /// 取得用多边形描述的面,注意各面的法向量的设置
        /// </summary>
        /// <returns>Polygon3d[]</returns>
        public Polygon3d[] GetAllAroundFaces()
        {
            List<Polygon3d> faces = new List<Polygon3d>();
            // Starting i at the last index makes the first pair close the loop: with 4 points the
            // pairs are (3,0), (0,1), (1,2), (2,3).
            int i = BottomSurface.Points.Count - 1;
            for (int j = 0; j < BottomSurface.Points.Count; j++)
            {
                Point3d p1 = BottomSurface.Points[i];
                Point3d p1_1 = BottomSurface.Points[i] + Direction;

                Point3d p2 = BottomSurface.Points[j];
                Point3d p2_2 = BottomSurface.Points[j] + Direction;

                // The two quads share corners in reverse order, giving 2n faces for n bottom
                // points.
                faces.Add(new Polygon3d(p1, p1_1, p2_2, p2));
                faces.Add(new Polygon3d(p2, p2_2, p1_1, p1));
                i = j;
            }
            return faces.ToArray();
        }
        /// <summary>
        /// 取得用多边形描述的面,注意各面的法向量的设置
        /// </summary>
        /// <returns>Polygon3d[]</returns>
        public Polygon3d[] CreateAllFaces()
        {
            // Builds the same 2n double-wound side faces as GetAllAroundFaces and adds no bottom
            // face.
            List<Polygon3d> faces = new List<Polygon3d>();
            int i = BottomSurface.Points.Count - 1;
            for (int j = 0; j < BottomSurface.Points.Count; j++)
            {
                Point3d p1 = BottomSurface.Points[i];
                Point3d p1_1 = BottomSurface.Points[i] + Direction;

                Point3d p2 = BottomSurface.Points[j];
                Point3d p2_2 = BottomSurface.Points[j] + Direction;

                faces.Add(new Polygon3d(p1, p1_1, p2_2, p2));
                faces.Add(new Polygon3d(p2, p2_2, p1_1, p1));
                i = j;
            }
            
            return faces.ToArray();
        }
    }
}
