/*
 * Holds a mutable 2D point or vector of doubles that can be serialized.
 */
using System;

namespace MelviBex.Common
{
    [Serializable]
    public class Vector2d
    {
        public double x;
        public double y;
        /// <summary>
        /// These properties read and write the same fields as x and y; they add no extra state.
        /// </summary>
        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }

        public Vector2d()
        {
        }
        public Vector2d(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
