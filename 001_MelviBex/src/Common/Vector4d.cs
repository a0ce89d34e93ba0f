/*
 * Holds four public doubles, X, Y, Z and W, that can be serialized and are set together by the
 * constructor.
 */
using System;

namespace MelviBex.Common
{
    [Serializable]
    public class Vector4d
    {
        public double X;
        public double Y;
        public double Z;
        public double W;

        public Vector4d(double x, double y, double z, double w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }
    }
}
