/*
 * Stores a plan point as two mutable floats and converts it to and from Unity's Vector2. It also
 * applies in-place mirrors and quarter turns, which DataDoor's transforms call on both of its end
 * points.
 */
using UnityEngine;

namespace PelteVio.DrawBlue
{
    public class DataPoint
    {

        public float x;
        public float y;

        public DataPoint() { }

        public static DataPoint GetDataPoint(Vector2 ver)
        {
            DataPoint point = new DataPoint();
            point.x = ver.x;
            point.y = ver.y;
            return point;
        }

        public Vector2 GetVerctorPoint()
        {
            return new Vector2(x, y);
        }


        public void SetPoint(Vector2 point)
        {
            x = point.x;
            y = point.y;
        }

        public void ReversalUpDown()
        {
            y = -y;
        }


        public void ReversalLeftRight()
        {
            x = -x;
        }

        /// <summary>
        /// Turns the point a quarter turn clockwise about the origin, so (1,2) becomes (2,-1). The
        /// old x is saved first because x is overwritten before y is set.
        /// </summary>
        public void ReversalRightAngle()
        {
            float xx = x;
            x = y;
            y = -xx;

        }
    }
}
