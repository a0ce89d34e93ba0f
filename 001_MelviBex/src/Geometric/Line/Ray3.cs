/*
 * Pairs an origin with a direction to describe a ray; the constructor only stores the two values
 * it is given.
 */
using MelviBex.Common;

namespace MelviBex.Geometric.Line
{
    public class Ray3
    {
        public Point3d origin;
        public Vector3d direction;

        public Ray3(Point3d origin, Vector3d direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }
}
