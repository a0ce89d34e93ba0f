/*
 * Anything with a read-only 2D Vector2d position exposed as Coord.
 */
using RaltaRel.Common;
namespace RaltaRel.Geometry.PointCloud.Delaunay1
{
    public interface ICoord
    {
        Vector2d Coord
        {
            get;
        }
    }//ICoord
}
