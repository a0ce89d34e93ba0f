using System;

namespace RaltaRel.Common
{
    /// <summary>
    /// 4x4 transform acting on column vectors: p' = M * (x, y, z, 1).
    /// </summary>
    [Serializable]
    public struct Matrix4x4
    {
        public double m00, m01, m02, m03;
        public double m10, m11, m12, m13;
        public double m20, m21, m22, m23;
        public double m30, m31, m32, m33;

        /// <summary>
        /// Right-handed view matrix (as System.Numerics.Matrix4x4.CreateLookAt): the camera sits at
        /// eye and looks toward target along its -z; up fixes its y. A point on the plane through
        /// target square to the view gets its in-plane coordinates in x and y, and z = -distance.
        /// </summary>
        public static Matrix4x4 CreateLookAt(Point3d eye, Point3d target, Vector3d up)
        {
            Vector3d zaxis = (eye - target).normalized;
            Vector3d xaxis = Vector3d.Cross(up, zaxis).normalized;
            Vector3d yaxis = Vector3d.Cross(zaxis, xaxis);
            Vector3d e = eye;
            return new Matrix4x4
            {
                m00 = xaxis.x, m01 = xaxis.y, m02 = xaxis.z, m03 = -Vector3d.Dot(xaxis, e),
                m10 = yaxis.x, m11 = yaxis.y, m12 = yaxis.z, m13 = -Vector3d.Dot(yaxis, e),
                m20 = zaxis.x, m21 = zaxis.y, m22 = zaxis.z, m23 = -Vector3d.Dot(zaxis, e),
                m33 = 1
            };
        }

        /// <summary>
        /// Transforms a point (w = 1), dividing by the resulting w when it is not 1.
        /// </summary>
        public Point3d Multiply(Point3d p)
        {
            double x = m00 * p.x + m01 * p.y + m02 * p.z + m03;
            double y = m10 * p.x + m11 * p.y + m12 * p.z + m13;
            double z = m20 * p.x + m21 * p.y + m22 * p.z + m23;
            double w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
            if (w != 1 && w != 0)
                return new Point3d(x / w, y / w, z / w);
            return new Point3d(x, y, z);
        }
    }
}
