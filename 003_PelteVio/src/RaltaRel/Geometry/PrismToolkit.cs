/*
 * Extension methods that derive new prisms from an existing one, an enlarged bounding prism and a
 * translated copy, each built as a new Prism from a bottom polygon and an extrusion direction.
 */
using RaltaRel.Common;
using System.Collections.Generic;
using System.Linq;

namespace RaltaRel.Geometry
{
    public static class PrismToolkit
    {
        /// <summary>
        /// 创建一个包围体
        /// </summary>
        /// <param name="prism"></param>
        /// <param name="extend"></param>
        /// <returns></returns>
        public static Prism CreateBoundingBox(this Prism prism, double extend = 0.01)
        {
            Polygon3d BottomSurface = prism.BottomSurface;
            Point3d centre = prism.GetCentreOfGravity();
            List<Point3d> BottomPoints = new List<Point3d>();
            foreach (var item in BottomSurface.Points)
            {
                Vector3d temp = item - centre;
                // Each bottom vertex moves away from the prism's centre by the factor 1 + extend.
                // With the default 0.01, a vertex 10 units from the centre ends up 10.1 away, and
                // the extrusion grows by 1 + 2*extend, so length 3 becomes 3.06.
                temp *= (1 + extend);
                Point3d newOne = (Point3d)(temp + centre);
                BottomPoints.Add(newOne);
            }
            Vector3d height = prism.Direction * (1 + extend * 2);
            return new Prism(new Polygon3d(BottomPoints.ToArray()), height);
        }

        public static Prism CreateOffset(this Prism prism, Vector3d direction)
        {
            // The object initializer replaces the bottom surface given to the constructor with a
            // translated copy and keeps the same direction.
            return new Prism(prism.BottomSurface, prism.Direction) { BottomSurface = prism.BottomSurface.CreateOffset(direction) };
        }
    }
}
