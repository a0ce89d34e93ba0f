/*
 * Ray hit result that holds a hit point and a surface normal.
 */
using MelviBex.Common;

namespace MelviBex.Physics
{
    public struct Ray3castHit
    {
        public Point3d hitPoint;
        public Vector3d hitNormal;
    }
}
