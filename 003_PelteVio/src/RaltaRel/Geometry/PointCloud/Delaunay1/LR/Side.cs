namespace RaltaRel.Geometry.PointCloud.Delaunay1.LR
{
    /*
     * This is the only way to make a LELeftRightEnd point to a data structure which contains either a 
     * HalfEdgePolygon or a LEEdge.  It indicates to the user which of those two data structures the
     * LELeftRightEnd points to.
     */
    public enum Side
    {
        /// <summary>
        /// LEFT is the zero value, so a default Side reads as LEFT.
        /// </summary>
        LEFT, RIGHT
    }/* Side */
}
