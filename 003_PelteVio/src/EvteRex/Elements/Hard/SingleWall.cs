/*
 * Models a straight wall between two points with a height and thickness, and turns it into faceted
 * 3D geometry. GetLineInfos gathers the plan lines of every wall in the root document, passes them
 * with this wall's position to WallLineToolkit, and caches the result. Every face getter reads
 * that cached info, so a wall's faces depend on its neighbouring walls. OnPropertyChanged clears
 * the cache on all walls of the document. The mesh methods build eight face groups, may cut the
 * two side faces with the hole prisms of the doors and windows that WallTooklit places in this
 * wall, and merge the groups.
 */
using System;
using System.Collections.Generic;
using EvteRex.Interface;
using RaltaRel.Common;
using RaltaRel.Geometry;
using RaltaRel.ToolkitExtension;
namespace EvteRex.Elements.Hard
{
    [Serializable]
    public class SingleWall:Wall
    {
        /// <summary>
        /// The defaults are float literals widened to the double properties, so a default thickness
        /// reads back as the double nearest 0.2f (about 0.20000000298), not exactly 0.2.
        /// </summary>
        public SingleWall(Point3d left, Point3d right, float height = 2.7f, float thickness = 0.2f)
        {
            this.Label = "SingleWall";
            this.Left = left;
            this.Right = right;
            this.Height = height;
            this.Thickness = thickness;
        }

        #region 属性
        /// <summary>
        /// Left and Right are the ends of the wall's centre line; the side normals are derived from
        /// the direction Left to Right, so swapping the two points swaps which face counts as left.
        /// </summary>
        public Point3d Left
        {
            get { return GetValue<Point3d>(); }
            set { this.SetValue(value); }
        }
        public Point3d Right
        {
            get { return GetValue<Point3d>(); }
            set { this.SetValue(value); }
        }
        /// <summary>
        /// Used as the width of the plan line given to WallLineToolkit, and doubled as the hole
        /// depth when cutting openings.
        /// </summary>
        public double Thickness
        {
            get { return GetValue<double>(); }
            set { this.SetValue(value); }
        }
        /// <summary>
        /// Passed to every face getter of the line info as the vertical extent of the faces.
        /// </summary>
        public double Height
        {
            get { return GetValue<double>(); }
            set { this.SetValue(value); }
        }
        public Color Color
        {
            get { return GetValue<Color>(); }
            set { this.SetValue(value); }
        }
        public bool IsNomelLeftInHouse
        {
            get { return GetValue<bool>(); }
            set { this.SetValue(value); }
        }
        public bool IsNomelRightInHouse
        {
            get { return GetValue<bool>(); }
            set { this.SetValue(value); }
        }
        /// <summary>
        /// True only when both side flags are true; a wall with just one side flagged counts as
        /// false.
        /// </summary>
        public bool IsInHouse
        {
            get { return this.IsNomelLeftInHouse && this.IsNomelRightInHouse; }
        }
        /// <summary>
        /// Cached on first use; cleared for every wall of the document when any wall changes.
        /// </summary>
        WallLineInfo __wallLineInfo;
        #endregion

        /// <summary>
        /// A wall's joins depend on its neighbours, so a change to one wall clears the line info of
        /// all walls in its document.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            // This wall's own cache is cleared first, so it is reset even when the wall has no
            // document.
            this.__wallLineInfo = null;
            // Without a document there are no neighbours to reset; with one, the loop also reaches
            // this wall again.
            if (this.RootDocument != null)
                foreach (var item in this.RootDocument.GetAllSingleWall()) item.__wallLineInfo = null;
            // The base implementation runs last, after every cache in the document is already
            // null.
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Computed lazily: the first call after a reset builds a plan line for every wall in the
        /// document and passes them, with this wall's index, to
        /// WallLineToolkit.CalculationWallLine. Later calls return the cached object until a
        /// property change on any wall of the document clears it. RootDocument must be set.
        /// </summary>
        public WallLineInfo GetLineInfos()
        {
            if (this.__wallLineInfo == null)
            {
                // Each wall's line is added at the same position as in this array, so index picks
                // this wall out among its neighbours.
                SingleWall[] ps = RootDocument.GetAllSingleWall();
                List<WallLine> wls = new List<WallLine>();
                // Stays 0 if this wall is not found in the array, and the calculation is then made
                // for the first wall.
                int index = 0;
                for (int i = 0; i < ps.Length; i++)
                {
                    var item = ps[i];
                    // The cast to object forces a reference comparison, so only this very instance
                    // matches, whatever equality the wall type defines.
                    if((object)item==this)
                    {
                        index = i;    
                    }
                    var point1 = item.Left;
                    var point2 = item.Right;
                    // The same conversion and cast chain appear in GetShape; the two must stay
                    // identical so a wall's shape matches its line here.
                    point1.ConvertYZ();
                    point2.ConvertYZ();
                    var wl = new WallLine()
                    {
                        line = new LineSegment2d((Point2d)(Vector2d)(Vector3d)point1, (Point2d)(Vector2d)(Vector3d)point2),
                        thickness = item.Thickness
                    };
                    wls.Add(wl);
                }
                // Every face getter below reads its polygons from this one object.
                this.__wallLineInfo = WallLineToolkit.CalculationWallLine(wls.ToArray(), index);
            }
            return this.__wallLineInfo;
        }
        /// <summary>
        /// This wall as a plan line (floor plane in 2D x and y) with its thickness, built as
        /// GetLineInfos builds each wall's line.
        /// </summary>
        public override WallShape GetShape()
        {
            var point1 = this.Left;
            var point2 = this.Right;
            // The line built here is not passed through WallLineToolkit, so neighbouring walls
            // have no effect on it.
            point1.ConvertYZ();
            point2.ConvertYZ();
            return new WallLine()
            {
                line = new LineSegment2d((Point2d)(Vector2d)(Vector3d)point1, (Point2d)(Vector2d)(Vector3d)point2),
                thickness = this.Thickness
            };
        }
        /// <summary>
        /// Built from Right to Left, the reverse of the wall's own direction, and a new segment is
        /// made on each read. The document's FindSingleWall and FindNearSingleWall use it for their
        /// point-on tests.
        /// </summary>
        public LineSegment3d Linesegment_Center
        {
            get
            {
                return new LineSegment3d(this.Right, this.Left);
            }
        }
        /// <summary>
        /// Each face getter fetches the cached line info, computing it if needed, and asks it for
        /// one face at the current Height; center, vs and vt come back from that same call.
        /// </summary>
        public virtual Polygon3d[] GetUpFace(out Vector3d center,out Vector3d vs,out Vector3d vt)
        {
            WallLineInfo wli = this.GetLineInfos();
            return wli.GetUpFace_DoubleSurface(this.Height, out center, out vs, out vt);
        }
        public Polygon3d[] GetDownFace(out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            WallLineInfo wli = this.GetLineInfos();
            return wli.GetDownFace_DoubleSurface(this.Height, out center, out vs, out vt);
        }
        public Polygon3d[] GetLeftFace(out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            WallLineInfo wli = this.GetLineInfos();
            return wli.GetLeftFace_DoubleSurface(this.Height, out center, out vs, out vt);
        }
        public Polygon3d[] GetRightFace(out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            WallLineInfo wli = this.GetLineInfos();
            return wli.GetRightFace_DoubleSurface(this.Height, out center, out vs, out vt);
        }
        public Polygon3d[] GetLeftFace_Start(out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            WallLineInfo wli = this.GetLineInfos();
            return wli.GetLeftFace_Start_DoubleSurface(this.Height, out center, out vs, out vt);
        }
        public Polygon3d[] GetRightFace_Start(out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            WallLineInfo wli = this.GetLineInfos();
            return wli.GetRightFace_Start_DoubleSurface(this.Height, out center, out vs, out vt);
        }
        public Polygon3d[] GetLeftFace_End(out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            WallLineInfo wli = this.GetLineInfos();
            return wli.GetLeftFace_End_DoubleSurface(this.Height, out center, out vs, out vt);
        }
        public Polygon3d[] GetRightFace_End(out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            WallLineInfo wli = this.GetLineInfos();
            return wli.GetRightFace_End_DoubleSurface(this.Height, out center, out vs, out vt);
        }
        /// <summary>
        /// Fixed world vectors: y is treated as vertical, matching the Y1 vector used for the side
        /// normals.
        /// </summary>
        public Vector3d GetUpNomel()
        {
            return new Vector3d(0, 1, 0);
        }
        public Vector3d GetDownNomel()
        {
            return new Vector3d(0, -1, 0);
        }
        /// <summary>
        /// Horizontal unit normal from the cross product of the vertical axis and the Left-to-Right
        /// direction. For Left (0,0,0) and Right (1,0,0) the usual cross-product formula gives
        /// (0,0,-1). A zero-length wall, or one running straight up, gives a zero cross product
        /// before normalizing.
        /// </summary>
        public Vector3d GetLeftNomel()
        {
            Vector3d X = this.Right - this.Left;
            Vector3d Y1 = new Vector3d(0, 1, 0);
            Vector3d Z = Vector3d.Cross(Y1, X).normalized;
            return Z;
        }
        /// <summary>
        /// The exact negation of the left normal, built the same way.
        /// </summary>
        public Vector3d GetRightNomel()
        {
            Vector3d X = this.Right - this.Left;
            Vector3d Y1 = new Vector3d(0, 1, 0);
            Vector3d Z = Vector3d.Cross(Y1, X).normalized;
            return -Z;
        }
        /// <summary>
        /// Matches the given normal only against the two side normals with IsSimilarDirection, left
        /// first. Up, down and end directions fall through to a console message, zeroed outputs and
        /// a null result.
        /// </summary>
        public virtual Polygon3d[] GetFaceByNormal(Vector3d normal, out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            if (Vector3d.IsSimilarDirection(normal, this.GetLeftNomel()))
            {
                return this.GetLeftFace(out center, out vs, out vt);
            }
            else if (Vector3d.IsSimilarDirection(normal, this.GetRightNomel()))
            {
                return this.GetRightFace(out center, out vs, out vt);
            }
            Console.WriteLine("GetFaceByNormal=======没有对应墙面");
            center = default(Vector3d);
            vs = new Vector3d();
            vt = new Vector3d();
            return null;
        }
        /// <summary>
        /// Same matching as GetFaceByNormal, but it first prints both side normals and their angles
        /// to the given normal, to trace why a match fails.
        /// </summary>
        public virtual Polygon3d[] GetFaceByNormal_debug(Vector3d normal, out Vector3d center, out Vector3d vs, out Vector3d vt)
        {
            Console.WriteLine("GetFaceByNormal=======>" + normal);
            Console.WriteLine("left=======>" + this.GetLeftNomel());
            Console.WriteLine("right=======>" + this.GetRightNomel());
            double angleL = Vector3d.Angle(normal, GetLeftNomel());
            double angleR = Vector3d.Angle(normal, GetRightNomel());
            Console.WriteLine("angleL=======>" + angleL);
            Console.WriteLine("angleR=======>" + angleR);
            if (Vector3d.IsSimilarDirection(normal, this.GetLeftNomel()))
            {
                Console.WriteLine("Left");
                return this.GetLeftFace(out center, out vs, out vt);
            }
            else if (Vector3d.IsSimilarDirection(normal, this.GetRightNomel()))
            {
                Console.WriteLine("Right");
                return this.GetRightFace(out center, out vs, out vt);
            }
            Console.WriteLine("GetFaceByNormal=======没有对应墙面");
            center = default(Vector3d);
            vs = new Vector3d();
            vt = new Vector3d();
            return null;
        }
        /// <summary>
        /// Builds each of the eight face groups separately and merges them; the centre and frame
        /// outputs of the getters are discarded, and no holes are cut.
        /// </summary>
        public override PolygonGeometry3d GetMeshGeometry3d()
        {
            PolygonGeometry3d pg3dUp = new PolygonGeometry3d();
            PolygonGeometry3d pg3dDown = new PolygonGeometry3d();
            PolygonGeometry3d pg3dLeft = new PolygonGeometry3d();
            PolygonGeometry3d pg3dRight = new PolygonGeometry3d();
            PolygonGeometry3d pg3dLeftStart = new PolygonGeometry3d();
            PolygonGeometry3d pg3dLeftEnd = new PolygonGeometry3d();
            PolygonGeometry3d pg3dRightStart = new PolygonGeometry3d();
            PolygonGeometry3d pg3dRightEnd = new PolygonGeometry3d();

            pg3dUp.AddPolygonFaces(this.GetUpFace(out Vector3d upcetner, out Vector3d v2, out Vector3d v3));
            pg3dDown.AddPolygonFaces(this.GetDownFace(out Vector3d downcetner, out Vector3d v5, out Vector3d v6));
            pg3dLeft.AddPolygonFaces(this.GetLeftFace(out Vector3d leftcetner, out Vector3d v8, out Vector3d v9));
            pg3dRight.AddPolygonFaces(this.GetRightFace(out Vector3d rightcetner, out Vector3d v11, out Vector3d v12));
            pg3dLeftStart.AddPolygonFaces(this.GetLeftFace_Start(out Vector3d leftstartcetner, out Vector3d v14, out Vector3d v15));
            pg3dLeftEnd.AddPolygonFaces(this.GetLeftFace_End(out Vector3d leftendcetner, out Vector3d v17, out Vector3d v18));
            pg3dRightStart.AddPolygonFaces(this.GetRightFace_Start(out Vector3d rightstarttcetner, out Vector3d v20, out Vector3d v21));
            pg3dRightEnd.AddPolygonFaces(this.GetRightFace_End(out Vector3d leftendcetner23, out Vector3d v23, out Vector3d v24));

            PolygonGeometry3d pg3dResult = PolygonGeometry3d.Merge(new PolygonGeometry3d[] { pg3dUp, pg3dDown, pg3dLeft, pg3dRight, pg3dLeftStart, pg3dLeftEnd, pg3dRightStart, pg3dRightEnd });

            return pg3dResult;
        }
        /// <summary>
        /// 根据实际情况得到切割后的几何体
        /// </summary>
        /// <returns></returns>
        public PolygonGeometry3d GetMeshGeometry3d_HoleCutting()
        {
            PolygonGeometry3d pg3dUp = new PolygonGeometry3d();
            PolygonGeometry3d pg3dDown = new PolygonGeometry3d();
            PolygonGeometry3d pg3dLeft = new PolygonGeometry3d();
            PolygonGeometry3d pg3dRight = new PolygonGeometry3d();
            PolygonGeometry3d pg3dLeftStart = new PolygonGeometry3d();
            PolygonGeometry3d pg3dLeftEnd = new PolygonGeometry3d();
            PolygonGeometry3d pg3dRightStart = new PolygonGeometry3d();
            PolygonGeometry3d pg3dRightEnd = new PolygonGeometry3d();

            pg3dUp.AddPolygonFaces(this.GetUpFace(out Vector3d upcetner, out Vector3d v2, out Vector3d v3));
            pg3dDown.AddPolygonFaces(this.GetDownFace(out Vector3d downcetner, out Vector3d v5, out Vector3d v6));
            pg3dLeft.AddPolygonFaces(this.GetLeftFace(out Vector3d leftcetner, out Vector3d v8, out Vector3d v9));
            pg3dRight.AddPolygonFaces(this.GetRightFace(out Vector3d rightcetner, out Vector3d v11, out Vector3d v12));

            pg3dLeftStart.AddPolygonFaces(this.GetLeftFace_Start(out Vector3d leftstartcetner, out Vector3d v14, out Vector3d v15));
            pg3dLeftEnd.AddPolygonFaces(this.GetLeftFace_End(out Vector3d leftendcetner, out Vector3d v17, out Vector3d v18));
            pg3dRightStart.AddPolygonFaces(this.GetRightFace_Start(out Vector3d rightstarttcetner, out Vector3d v20, out Vector3d v21));
            pg3dRightEnd.AddPolygonFaces(this.GetRightFace_End(out Vector3d leftendcetner23, out Vector3d v23, out Vector3d v24));
            // Hole depth is twice the wall thickness, about 0.4 for the default wall. The holes
            // are the doors and windows that WallTooklit.IsInSingleWall places in this wall.
            WallHole[] holes = RootDocument.FindAllWallHole(this, this.Thickness * 2);
            // Each hole prism is applied to the already cut side faces, so several holes add up;
            // top, bottom and end faces are never cut.
            foreach (var hole in holes)
            {
                Prism cuttingPrism = hole.HoleShape;
                // The cut goes through CutToolkit.GetCuttingPolygonGeometry3d, while
                // GetMeshGeometry3d_HoleCutRemove uses Cut_Remove.
                pg3dLeft = CutToolkit.GetCuttingPolygonGeometry3d(pg3dLeft, cuttingPrism);
                pg3dRight = CutToolkit.GetCuttingPolygonGeometry3d(pg3dRight, cuttingPrism);
            }
            PolygonGeometry3d pg3dResult = PolygonGeometry3d.Merge(new PolygonGeometry3d[] { pg3dUp, pg3dDown, pg3dLeft, pg3dRight, pg3dLeftStart, pg3dLeftEnd, pg3dRightStart, pg3dRightEnd });

            return pg3dResult;
        }
        /// <summary>
        /// 切割操作，墙体几何体版本
        /// </summary>
        /// <returns></returns>
        public PolygonGeometry3d GetMeshGeometry3d_HoleCutRemove()
        {
            PolygonGeometry3d pg3dUp = new PolygonGeometry3d();
            PolygonGeometry3d pg3dDown = new PolygonGeometry3d();
            PolygonGeometry3d pg3dLeft = new PolygonGeometry3d();
            PolygonGeometry3d pg3dRight = new PolygonGeometry3d();
            PolygonGeometry3d pg3dLeftStart = new PolygonGeometry3d();
            PolygonGeometry3d pg3dLeftEnd = new PolygonGeometry3d();
            PolygonGeometry3d pg3dRightStart = new PolygonGeometry3d();
            PolygonGeometry3d pg3dRightEnd = new PolygonGeometry3d();

            pg3dUp.AddPolygonFaces(this.GetUpFace(out Vector3d upcetner, out Vector3d v2, out Vector3d v3));
            pg3dDown.AddPolygonFaces(this.GetDownFace(out Vector3d downcetner, out Vector3d v5, out Vector3d v6));
            pg3dLeft.AddPolygonFaces(this.GetLeftFace(out Vector3d leftcetner, out Vector3d v8, out Vector3d v9));
            pg3dRight.AddPolygonFaces(this.GetRightFace(out Vector3d rightcetner, out Vector3d v11, out Vector3d v12));

            pg3dLeftStart.AddPolygonFaces(this.GetLeftFace_Start(out Vector3d leftstartcetner, out Vector3d v14, out Vector3d v15));
            pg3dLeftEnd.AddPolygonFaces(this.GetLeftFace_End(out Vector3d leftendcetner, out Vector3d v17, out Vector3d v18));
            pg3dRightStart.AddPolygonFaces(this.GetRightFace_Start(out Vector3d rightstarttcetner, out Vector3d v20, out Vector3d v21));
            pg3dRightEnd.AddPolygonFaces(this.GetRightFace_End(out Vector3d leftendcetner23, out Vector3d v23, out Vector3d v24));
            // For the default thickness this depth is 0.2×2 + 0.1, about 0.5; the 0.1f is widened
            // to double.
            WallHole[] holes = RootDocument.FindAllWallHole(this, this.Thickness * 2+0.1f);//修改为2倍墙体加10cm厚度
            foreach (var hole in holes)
            {
                Prism cuttingPrism = hole.HoleShape;
                // The result of each cut replaces the face group before the next hole is applied.
                pg3dLeft = CutToolkit.Cut_Remove(pg3dLeft, cuttingPrism);
                pg3dRight = CutToolkit.Cut_Remove(pg3dRight, cuttingPrism);
            }
            PolygonGeometry3d pg3dResult = PolygonGeometry3d.Merge(new PolygonGeometry3d[] { pg3dUp, pg3dDown, pg3dLeft, pg3dRight, pg3dLeftStart, pg3dLeftEnd, pg3dRightStart, pg3dRightEnd });

            return pg3dResult;
        }
        /// <summary>
        /// Returns the wall mesh with its openings removed, merged with the mesh of each door and
        /// window found in this wall.
        /// </summary>
        public PolygonGeometry3d GetMeshGeometry3d_HoleCutRemoveFixFace()
        {
            PolygonGeometry3d pg3dResult = this.GetMeshGeometry3d_HoleCutRemove();

            //补充上窗洞的洞的那两个带洞的面用的==========================承前启后=========================

            Console.WriteLine("共生成了面：" + pg3dResult.ListPolygon3d.Count);
            List<PolygonGeometry3d> allMeshs = new List<PolygonGeometry3d>();
            // The holes are looked up a second time, here with no thickness, so each window falls
            // back to its own Thickness instead of the cutting depth used above.
            WallHole[] holes = RootDocument.FindAllWallHole(this);
            foreach (var hole in holes)
            {
                allMeshs.Add(hole.GetMeshGeometry3d());
            }
            // The wall mesh is merged after the hole meshes.
            allMeshs.Add(pg3dResult);
            return PolygonGeometry3d.Merge(allMeshs.ToArray());
        }
        #region AR应用
        /// <summary>
        /// Filters the document's window list with WallTooklit.IsInSingleWall; the result keeps the
        /// list order.
        /// </summary>
        public Window[] GetMyWindows()
        {
            List<Window> wis = new List<Window>();
            foreach (var item in RootDocument.listWindow)
            {
                if (WallTooklit.IsInSingleWall(this, item))
                {
                    wis.Add(item);
                }
            }
            return wis.ToArray();
        }
        /// <summary>
        /// The same filter, applied to the document's door list.
        /// </summary>
        public Door[] GetMyDoors()
        {
            List<Door> wis = new List<Door>();
            foreach (var item in RootDocument.listDoor)
            {
                if (WallTooklit.IsInSingleWall(this, item))
                {
                    wis.Add(item);
                }
            }
            return wis.ToArray();
        }
        #endregion
    }
}
