/*
 * Plain data holders. Mag records a position before and after a change together with a MagMode,
 * and the two classes pair a Mag with the wall, points, door or window it concerns. Beyond
 * comparing and printing a Mag, they have no behaviour.
 */
using UnityEngine;


namespace PelteVio.DrawBlue
{
    public class MagGalbevelWallPoint
    {
        public Mag mag;
        public GalbevelDraw2DWall wall;
        public GalbevelDraw2DWallPoint point;
        public GalbevelDraw2DWallPoint xPoint;
        public GalbevelDraw2DWallPoint yPoint;
        public GalbevelDraw2DWall moveWall;
        public GalbevelDraw2DWallPoint movePoint;

    }
    public class MagGalbevelDoor
    {
        public Mag mag;
        public GalbevelDraw2DDoor movedoor;
        public GalbevelDraw2DWindow moveWindow;
        public GalbevelDraw2DWall wall;
    }




    public struct Mag
    {
        /// <summary>
        /// 点修改前
        /// </summary>
        public Vector2 Old;
        /// <summary>
        /// 点修改后
        /// </summary>
        public Vector2 New;
        /// <summary>
        /// 模式
        /// </summary>
        public MagMode Mode;

        public bool Equal(Mag mag)
        {
            // Vector2 == in Unity is approximate, so nearly equal positions count as equal; the
            // mode must match exactly.
            if (Old == mag.Old && New == mag.New && Mode == mag.Mode) { return true; }
            return false;
        }
        public string Print()
        {
            return "Mode: " + Mode + " , Old: " + Old + " ,New: " + New;
        }
    }

}
