/*
 * Polygon winding: none, clockwise or counterclockwise, valued 0 to 2.
 */
namespace RaltaRel.Geometry.PointCloud.Delaunay1.Geo
{
    public enum Winding
    {
        NONE, CLOCKWISE, COUNTERCLOCKWISE
    }/* Winding */
}
