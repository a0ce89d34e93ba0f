// Stand-in for the Vectrosity plugin's VectorLine, written from its callers (GarlaRia) and the plugin's public
// docs: a line made from a list of screen points (points2) or world points (points3) that a script fills; with
// the default discrete line type each pair of points is one segment. It keeps the points, colour, width and
// active flag a script sets; Draw() draws nothing. VectorLine.Destroy(ref line) nulls the caller's reference.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public class VectorLine
    {
        public string name { get; set; }
        /// <summary>The points of a 2D (screen-space) line; null for a 3D line.</summary>
        public List<Vector2> points2 { get; private set; }
        /// <summary>The points of a 3D (world-space) line; null for a 2D line.</summary>
        public List<Vector3> points3 { get; private set; }
        public Texture texture { get; set; }
        public float lineWidth { get; set; }
        public Color32 color { get; set; } = new Color32(255, 255, 255, 255);
        public bool active { get; set; } = true;

        public VectorLine(string name, List<Vector2> points, float width) : this(name, points, null, width) { }
        public VectorLine(string name, List<Vector2> points, Texture texture, float width)
        {
            this.name = name; points2 = points; this.texture = texture; lineWidth = width;
        }
        public VectorLine(string name, List<Vector3> points, float width)
        {
            this.name = name; points3 = points; lineWidth = width;
        }

        /// <summary>Sets the width of every segment.</summary>
        public void SetWidth(float width) { lineWidth = width; }
        /// <summary>Sets the colour of every segment.</summary>
        public void SetColor(Color32 color) { this.color = color; }
        /// <summary>Draws the line with its current points (nothing is drawn here).</summary>
        public void Draw() { }

        /// <summary>Removes the line and sets the reference to null.</summary>
        public static void Destroy(ref VectorLine line) { line = null; }
    }
}
