/*
 * Holds a colour as four public double channels, red, green, blue and alpha, each meant to lie
 * between 0 and 1.
 */
using System;

namespace MelviBex.Common
{
    /// <summary>
    /// RGBA colour with channels from 0 to 1.
    /// </summary>
    [Serializable]
    public class Color
    {
        public double r;
        public double g;
        public double b;
        public double a;

        /// <summary>
        /// Builds a new object on every read, so changing the returned colour never alters later
        /// reads of white.
        /// </summary>
        public static Color white { get { return new Color(1, 1, 1, 1); } }

        public Color(double r, double g, double b, double a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
        /// <summary>
        /// Channels from 0 to 255.
        /// </summary>
        public Color(byte r, byte g, byte b, byte a) : this(r / 255.0, g / 255.0, b / 255.0, a / 255.0)
        {
        }
    }
}
