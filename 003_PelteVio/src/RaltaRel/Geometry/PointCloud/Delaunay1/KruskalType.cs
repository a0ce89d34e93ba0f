namespace RaltaRel.Geometry.PointCloud.Delaunay1
{
    /**************
     * KruskalType is used in MinSpanningTree.kruskal(Vector of ICoord, KruskalType).
     * The type determines if the MST will find the minimum distance between each Site, or the maximum.
     */
    public enum KruskalType
    {
        /// <summary>
        /// MINIMUM is the zero value, so an unset type reads as MINIMUM.
        /// </summary>
        MINIMUM, MAXIMUM
    }/* KruskalType */
}
