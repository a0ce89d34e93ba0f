/*
 * A special element describing one light through public fields: a type, an origin, and the
 * direction, radius and angle values for each kind of light. The colour defaults to white and the
 * luminance to 1.
 */
using System;
using RaltaRel.Common;
namespace EvteRex.Elements.Special
{
    [Serializable]
    public class LightSource:SpecialElement
    {
        public LightSource()
        {
            this.Label = "LightSource";
        }
        public LightType type;
        public Point3d origin;
        public Vector3d distant_direction;
        public double point_radius;
        public double spotlight_radius;
        public Vector3d spotlight_direction;
        public double spotlight_angle;
        public Color lightColor = Color.white;
        public double luminance = 1; //default 1
    }
}
