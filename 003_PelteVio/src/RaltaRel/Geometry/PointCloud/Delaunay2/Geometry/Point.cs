namespace RaltaRel.Geometry.PointCloud.Delaunay2.Geometry
{
    /// <summary>
    /// Input point of Delauney.Triangulate.
    /// </summary>
    public class Point
    {
        public double X;
        public double Y;

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
