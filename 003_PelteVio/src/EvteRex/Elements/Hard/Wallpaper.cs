/*
 * Models wallpaper laid on one face of a single wall. It stores the wall's endpoints so the wall
 * can be found again in the document, takes that wall's faces that match Normal, and pushes them
 * outward along the unit normal by Offset. The hole-aware path then cuts every nearby wall-hole
 * prism out of that mesh. The debug variant builds the same mesh and also writes lookup progress
 * to the console.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using System;
namespace EvteRex.Elements.Hard
{
    /// <summary>
/// 壁纸
/// </summary>
    [Serializable]
    public class Wallpaper : HardElement
    {
        /// <summary>
        /// An Offset of 0.001 lifts the paper just off the wall face.
        /// </summary>
        public Wallpaper() { Offset = 0.001; Label = "Wallpaper"; }

        /// <summary>
        /// Copies the wall's endpoints, height and thickness rather than holding the wall. WallLeft
        /// and WallRight later serve as the lookup key for FindSingleWall.
        /// </summary>
        public Wallpaper(SingleWall wall, Vector3d normal)
        {
            Offset = 0.001;
            Label = "Wallpaper";
            Normal = normal;
            
            WallHeight = wall.Height;
            WallLeft = wall.Left;
            WallRight = wall.Right;
            WallThickness = wall.Thickness;
        }
        public Point3d WallLeft
        {
            get => GetValue<Point3d>();
            set => SetValue(value );
        }
        public Point3d WallRight
        {
            get => GetValue<Point3d>();
            set => SetValue(value );
        }

        public double WallThickness
        {
            get => GetValue<double>();
            set => SetValue(value );
        }

        public double WallHeight
        {
            get => GetValue<double >();
            set => SetValue(value );
        }

        /// <summary>
        /// The distance the faces are moved along the normalised Normal, 0.001 by default.
        /// </summary>
        public double Offset { get => GetValue<double >(); set => SetValue(value ); }

        /// <summary>
        /// Selects which wall faces are used and also gives the direction of the offset.
        /// </summary>
        public Vector3d Normal 
        {
            get => GetValue<Vector3d >();
            set => SetValue(value );
        }


        /// <summary>
        /// Follows the same steps as GetMeshGeometry3d, with console output after the lookup and
        /// for each face found.
        /// </summary>
        public PolygonGeometry3d GetMeshGeometry3d_debug()
        {
            SingleWall wall = SampleHouseDocumentToolkit.FindSingleWall(RootDocument, WallLeft, WallRight);

            Console.WriteLine("FindSingleWall");
            if (wall != null)
            {
                Console.WriteLine("FindSingleWall=======>" + wall);
            }

            Console.WriteLine("FindSingleWall  GetFaceByNormal");
            if (wall == null)
            {
                return new PolygonGeometry3d();
            }
            // Takes the wall face whose normal matches Normal; an empty geometry is returned
            // above when the lookup finds no wall.
            Polygon3d[] pols = wall.GetFaceByNormal(Normal, out Vector3d forword, out Vector3d right, out Vector3d up);
            foreach (var item in pols)
            {
                Console.WriteLine("pol =======>" + item);
            }

            PolygonGeometry3d geometry3D = new PolygonGeometry3d();
            geometry3D.AddPolygonFaces(pols);
            // The offset vector always has length Offset whatever Normal's magnitude is. For
            // example, a Normal of (0, 0, 5) normalises to (0, 0, 1), giving a shift of (0, 0,
            // 0.001).
            return GeometryToolkit.CreateOffset(geometry3D, Normal.normalized * Offset);
        }
        public override PolygonGeometry3d GetMeshGeometry3d()
        {
            // Returns an empty geometry when no wall has these endpoints.
            SingleWall wall = SampleHouseDocumentToolkit.FindSingleWall(RootDocument, WallLeft, WallRight);

            Console.WriteLine("FindSingleWall=======>" + wall);
            if (wall == null)
            {
                return new PolygonGeometry3d();
            }
            Polygon3d[] pols = wall.GetFaceByNormal(Normal, out Vector3d forword, out Vector3d right, out Vector3d up);

            PolygonGeometry3d geometry3D = new PolygonGeometry3d();
            geometry3D.AddPolygonFaces(pols);
            return GeometryToolkit.CreateOffset(geometry3D, Normal.normalized * Offset);
        }
        /// <summary>
        /// Builds the offset face mesh first, then removes each nearby hole prism from it in turn.
        /// Each cut's result feeds the next one.
        /// </summary>
        public PolygonGeometry3d GetMeshGeometry3d_HoleCutRemove()
        {
            PolygonGeometry3d geometry3D = GetMeshGeometry3d();

            // Looks the wall up again because GetMeshGeometry3d does not return it. If none is
            // found, the uncut mesh is returned.
            SingleWall wall = SampleHouseDocumentToolkit.FindSingleWall(this.RootDocument, WallLeft, WallRight);
            if (wall == null)
            {
                return geometry3D;
            }

            // The search distance is twice the wall thickness plus 0.2. For example, a thickness
            // of 0.24 gives 0.68.
            WallHole[] holes = SampleHouseDocumentToolkit.FindAllWallHole(wall.RootDocument, wall, wall.Thickness * 2 + 0.2);
            foreach (var item in holes)
            {


                Prism prism = item.HoleShape;
                geometry3D = geometry3D.Cut_Remove(prism);
            }
            return geometry3D;
        }



    }
}
