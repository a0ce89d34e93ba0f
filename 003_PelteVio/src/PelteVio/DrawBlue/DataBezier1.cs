/*
 * Plain holder for three 2D points, start, middle and end, with no behaviour of its own.
 */
namespace PelteVio.DrawBlue
{
    using UnityEngine;

    public class DataBezier1
    {

        public UnityEngine.Vector2 m_vStartPoint;
        public UnityEngine.Vector2 m_vMiddlePoint;
        public UnityEngine.Vector2 m_vEndPoint;
    }
}
