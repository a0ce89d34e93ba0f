/*
 * Extension methods on SingleWall that test whether a window or door sits on the wall, and find or
 * make the wallpaper and skirting line for one face of it. The placement test takes the midpoint
 * of the opening's Left and Right points, sets its Y to zero and checks that point against the
 * segment from the wall's Left to its Right. Lookups scan the wall's RootDocument lists, matching
 * on the wall's two end points and a face normal. The get-or-create methods run the lookup first,
 * so they only build a new object when no match is found.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using EvteRex.Elements.Hard;

namespace EvteRex.Elements.Hard {

    public static class WallTooklit
    {

        /// <summary>
        /// 检查窗户是否在本墙体上  如果在的话返回true
        /// </summary>
        /// <param name="window"></param>
        public static bool IsInSingleWall(this SingleWall wall, Window window)
        {
            var l = wall.Left;
            var r = wall.Right;

            // The midpoint of the window's two side points stands for the whole window. For
            // example, Left (1, 0.9, 0) and Right (2, 0.9, 0) give (1.5, 0.9, 0), which is tested
            // as (1.5, 0, 0).
            var center = ((Vector3d)window.Left + (Vector3d)window.Right) / 2;
            //清除Y
            center.Y = 0;
            
            var line = new LineSegment3d(wall.Left, wall.Right);
            var res = line.IsPointOn((Point3d)center, 2e-05);

            return res;
        }

        /// <summary>
        /// 检查门是否在本墙体上  如果在的话返回true
        /// </summary>
        /// <param name="door"></param>
        public static bool IsInSingleWall(this SingleWall wall, Door door)
        {
            var l = wall.Left;
            var r = wall.Right;

            // This is the same midpoint-on-segment test as the window overload, applied to the
            // door's Left and Right points.
            var center = ((Vector3d)door.Left + (Vector3d)door.Right) / 2;
            //清除Y
            center.Y = 0;

            var line = new LineSegment3d(wall.Left, wall.Right);
            var res = line.IsPointOn((Point3d)center, 2e-05);

            return res;
        }

        /// <summary>
        /// 墙纸
        /// </summary>
        public static Wallpaper CreateWallpaper(this SingleWall wall, Vector3d normal)
        {
            Wallpaper wallpaper = new Wallpaper(wall, normal);
            return wallpaper;
        }

        /// <summary>
        /// 踢脚线
        /// </summary>
        public static SkirtingLine CreateSkirtingline(this SingleWall wall, Vector3d normal, double thickness = 0.01, double height = 0.2)
        {
            SkirtingLine skirtingLine = new SkirtingLine(wall, normal, thickness, height);
            return skirtingLine;
        }


        /// <summary>
        /// 获取墙面的墙纸
        /// </summary>
        public static Wallpaper GetWallpaper(this SingleWall wall, Vector3d normal)
        {
            // Returns the first entry whose end points equal this wall's and whose normal points a
            // similar way, or null if none does. The normal is what tells the two faces of one
            // wall apart.
            foreach (var wp in wall.RootDocument.listWallpaper)
            {
                if (wp.WallLeft == wall.Left && wp.WallRight == wall.Right && Vector3d.IsSimilarDirection(wp.Normal, normal))
                {
                    return wp;
                }
            }
            return null;
        }



        /// <summary>
        /// 获取墙面的踢脚线
        /// </summary>
        public static SkirtingLine GetSkirtingline(this SingleWall wall, Vector3d normal)
        {
            foreach (var wp in wall.RootDocument.listSkirtingLine)
            {
                if (wp.WallLeft == wall.Left && wp.WallRight == wall.Right && Vector3d.IsSimilarDirection(wp.Normal, normal))
                {
                    return wp;
                }
            }
            return null;
        }



        /// <summary>
        /// 创建或获取墙面的墙纸
        /// </summary>
        public static Wallpaper GetOrCreateWallpaper(this SingleWall wall, Vector3d normal)
        {
            // The lookup runs first, so repeated calls with the same wall and normal reuse a
            // wallpaper that is found instead of building another.
            Wallpaper wp = wall.GetWallpaper(normal);
            if (wp == null)
            {
                wp = wall.CreateWallpaper(normal);
            }
            return wp;
        }




        /// <summary>
        /// 创建或获取墙面的踢脚线
        /// </summary>
        public static SkirtingLine GetOrCreateSkirtingline(this SingleWall wall, Vector3d normal)
        {
            SkirtingLine wp = wall.GetSkirtingline(normal);
            if (wp == null)
            {
                // No size is passed here, so a new skirting line gets the defaults of thickness
                // 0.01 and height 0.2.
                wp = wall.CreateSkirtingline(normal);
            }
            return wp;
        }





    }
}
