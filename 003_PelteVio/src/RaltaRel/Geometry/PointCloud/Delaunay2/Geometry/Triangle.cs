namespace RaltaRel.Geometry.PointCloud.Delaunay2.Geometry
{
    /// <summary>
    /// Triangle of Delauney.Triangulate, as three indices into its input list.
    /// </summary>
    public class Triangle
    {
        public int p1;
        public int p2;
        public int p3;

        public Triangle(int p1, int p2, int p3)
        {
            this.p1 = p1;
            this.p2 = p2;
            this.p3 = p3;
        }
    }
}
