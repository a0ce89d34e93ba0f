/*
 * Tells a vertex from a site, with VERTEX 0 and SITE 1.
 */
namespace RaltaRel.Geometry.PointCloud.Delaunay1
{
    public enum VertexOrSite
    {
        VERTEX, SITE
    }/* VertexOrSite */
}
