/*
 * Extension methods on SampleHouseDocument that find walls and the door and window openings in
 * them. FindAllWallHole builds one WallHole for each door and window that WallTooklit places in a
 * given wall. The FindSingleWall and FindNearSingleWall overloads scan all walls and return the
 * first match, or null.
 */
using System;
using System.Collections.Generic;
using RaltaRel.Common;
using RaltaRel.Geometry;
using EvteRex.Elements.Hard;
namespace EvteRex
{
    public static class SampleHouseDocumentToolkit
    {
        /// <summary>
        /// 得到墙壁上的洞面多边形集合
        /// </summary>
        /// <param name="shdom"></param>
        /// <param name="wall"></param>
        /// <param name="thickness">窗户洞的厚度</param>
        /// <returns></returns>
        public static WallHole[] FindAllWallHole(this SampleHouseDocument shdom, SingleWall wall, double? thickness=null)
        {
            // Doors come before windows in the result. The thickness is passed on unchanged, so
            // null lets each element use its own.
            List<WallHole> lphds = new List<WallHole>();
            foreach (var door in shdom.listDoor)
            {
                if (WallTooklit.IsInSingleWall(wall, door))
                {
                    lphds.Add(door.GetHole_Wall(thickness));
                }
            }
            foreach (var window in shdom.listWindow)
            {
                if (WallTooklit.IsInSingleWall(wall, window))
                {
                    lphds.Add(window.GetHole_Wall(thickness));
                }
            }
            return lphds.ToArray();
        }

        /// <summary>
        /// Returns the first wall whose centre line contains both points within 2e-05; the points
        /// can be any two points on the wall, not only its ends.
        /// </summary>
        public static SingleWall FindSingleWall(this SampleHouseDocument shdom,Point3d left, Point3d right)
        {
            SingleWall[] sws = shdom.GetAllSingleWall();
            foreach (var sw in sws)
            {
                if(sw.Linesegment_Center.IsPointOn(left, 2e-05)&& sw.Linesegment_Center.IsPointOn(right, 2e-05))
                {
                    return sw;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns sw only when some wall in the document equals it by Equals, and null otherwise;
        /// it never returns a different wall.
        /// </summary>
        public static SingleWall FindNearSingleWall(this SampleHouseDocument shdom, SingleWall sw)
        {
            SingleWall[] sws = shdom.GetAllSingleWall();
            foreach (var item in sws)
            {
                if (item.Equals(sw))
                {
                    return sw;
                }
            }
            return null;
        }
        /// <summary>
        /// Tests only the door's midpoint, with y set to 0, against each wall's centre line. For
        /// Left (1,1,3) and Right (3,1,3) the tested point is (2,0,3), so a wall whose line lies at
        /// another height is not matched.
        /// </summary>
        public static SingleWall FindNearSingleWall(this SampleHouseDocument shdom, Door sd)
        {
            Vector3d left = new Vector3d(sd.Left.x, 0, sd.Left.z);
            Vector3d right = new Vector3d(sd.Right.x, 0, sd.Right.z);
            SingleWall[] sws = shdom.GetAllSingleWall();
            foreach (var item in sws)
            {
                if (item.Linesegment_Center.IsPointOn((Point3d)((left + right) / 2), 2e-05))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 在所有的墙体里面查找符合坐标位置的
        /// </summary>
        /// <param name="shdom"></param>
        /// <param name="sw"></param>
        /// <returns></returns>
        public static SingleWall FindNearSingleWall(this SampleHouseDocument shdom, Window sw)
        {
            // The same midpoint test as the door overload, with y set to 0.
            Vector3d left = new Vector3d(sw.Left.x, 0, sw.Left.z);
            Vector3d right = new Vector3d(sw.Right.x, 0, sw.Right.z);
            SingleWall[] sws = shdom.GetAllSingleWall();
            foreach (var item in sws)
            {
                if (item.Linesegment_Center.IsPointOn((Point3d)((left + right) / 2), 2e-05))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
