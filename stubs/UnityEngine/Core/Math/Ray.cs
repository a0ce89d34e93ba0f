// Stand-in for UnityEngine.Ray (engine math), written from the scripting docs.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Ray : IEquatable<Ray>
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

        public Vector3 origin { get => m_Origin; set => m_Origin = value; }
        public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }

        public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;

        public bool Equals(Ray other) => m_Origin.Equals(other.m_Origin) && m_Direction.Equals(other.m_Direction);
        public override bool Equals(object other) => other is Ray r && Equals(r);
        public override int GetHashCode() => HashCode.Combine(m_Origin, m_Direction);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "Origin: {0}, Dir: {1}", m_Origin, m_Direction);
    }
}
