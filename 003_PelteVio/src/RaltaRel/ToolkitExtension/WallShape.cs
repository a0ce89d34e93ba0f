/*
 * Abstract wall outline that reports a direction from a given origin and a thickness; WallCurve
 * and WallLine derive from it.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;

namespace RaltaRel.ToolkitExtension
{
    public abstract class WallShape
    {
        public abstract Vector2d GetDirection(Vector2d origin);

        public abstract double GetThickness();

        protected WallShape() { }
    }
}
