/*
 * Models a skirting board on one face of a single wall, storing its dimensions and the host wall's
 * endpoints as element values. The wall is found again through those endpoints. The side is chosen
 * by comparing Normal with the wall's left and right normals, which gives this board's centre
 * line. For joins, the centre lines of every skirting line in the document are flattened into 2D
 * WallLine entries and handed to WallLineToolkit.CalculationWallLine with this board's index. The
 * hole-aware path splits the centre line where nearby wall holes cross it, builds join data for
 * each remaining piece, and meshes each piece with the same eight face groups.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using RaltaRel.ToolkitExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvteRex.Elements.Hard
{
    /// <summary>
    /// 踢脚线
    /// </summary>
    
    [Serializable]
    public class SkirtingLine : HardElement
    {
        /// <summary>
        /// Defaults are a thickness of 0.01 and a height of 0.2. No wall data is set, so WallLeft
        /// and WallRight must be assigned before any geometry call.
        /// </summary>
        public SkirtingLine() { Thickness = 0.01; Height = 0.2; }



        public URL SkirtingLineModelUrl 
        {
            get => GetValue<URL>();
            set => SetValue(value );
        }

        /// <summary>
        /// Copies the wall's endpoints, height and thickness instead of keeping the wall object.
        /// Later lookups go through FindSingleWall using WallLeft and WallRight.
        /// </summary>
        public SkirtingLine(SingleWall wall, Vector3d normal, double thickness = 0.01, double height = 0.2)
        {
            Thickness = thickness;
            Height = height;
            Label = "SkirtingLine";


            Normal = normal;

            Height = height;

            WallHeight = wall.Height;
            WallLeft = wall.Left;
            WallRight = wall.Right;
            WallThickness = wall.Thickness;
        }

        /// <summary>
        /// Together with WallRight, this is the key FindSingleWall uses to find the host wall in
        /// the document.
        /// </summary>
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

        public double Thickness { get => GetValue<double >(); set => SetValue(value ); }
        public double Height { get => GetValue<double >(); set => SetValue(value ); }

        /// <summary>
        /// Compared with the wall's left and right normals in GetLineCenter to decide which face
        /// the board sits on.
        /// </summary>
        public Vector3d Normal 
        {
            get => GetValue<Vector3d >();
            set => SetValue(value );
        }

        



        /// <summary>
        /// These four fields cache the lookups made by GetLineCenter and are never reset. Changing
        /// Normal or the wall after the first call does not change the face that was chosen.
        /// </summary>
        SingleWall __wall;
        WallLineInfo __wallLineInfo;
        /// <summary>
        /// A null value means the side test has not run yet; otherwise it holds the result of the
        /// first comparison.
        /// </summary>
        bool? __isOnLeft;
        bool? __isOnRight;

        public SingleWall FindSingleWall()
        {
            SingleWall wall = SampleHouseDocumentToolkit.FindSingleWall(RootDocument, WallLeft, WallRight);
            return wall;
        }

        /// <summary>
        /// Fills the caches on first use, then returns the left face line if Normal is similar to
        /// the wall's left normal, otherwise the right face line. If neither matches it returns
        /// null. The left side is tested first, so it wins when both tests pass.
        /// </summary>
        public LineSegment3d GetLineCenter()
        {
            if (__wall == null)
            {
                __wall = FindSingleWall();
            }
            if (__wallLineInfo == null)
            {
                __wallLineInfo = __wall.GetLineInfos();
            }
            if (__isOnLeft == null)
            {
                __isOnLeft = Vector3d.IsSimilarDirection(Normal, __wall.GetLeftNomel());
            }
            if (__isOnRight == null)
            {
                __isOnRight = Vector3d.IsSimilarDirection(Normal, __wall.GetRightNomel());
            }
            SingleWall wall = __wall;
            WallLineInfo info = __wallLineInfo;
            if (__isOnLeft.Value)
            {
                Point3d start = info.p_left_s;
                Point3d end = info.p_left_e;
                // The endpoints pass through ConvertYZ here before the segment is built. Callers
                // such as GetLineInfos apply ConvertYZ again to the returned points.
                start.ConvertYZ();
                end.ConvertYZ();
                return new LineSegment3d(start, end);
            }
            else if (__isOnRight.Value)
            {
                Point3d start = info.p_right_s;
                Point3d end = info.p_right_e;
                start.ConvertYZ();
                end.ConvertYZ();
                return new LineSegment3d(start, end);
            }

            return null;
        }

        /// <summary>
        /// Builds one WallLine for every skirting line in the document, in list order, and asks the
        /// toolkit for the joined line data at this board's position. The neighbours are passed so
        /// their lines can shape this board's ends.
        /// </summary>
        public WallLineInfo GetLineInfos()
        {
            List<SkirtingLine> lists = RootDocument.listSkirtingLine;
            List<WallLine> wallLines = new List<WallLine>();
            // Remains 0 if this instance is not found in the list, in which case the data for the
            // first entry is returned.
            int index = 0;
            for (int i = 0; i < lists.Count; i++)
            {
                SkirtingLine temp = lists[i];
                LineSegment3d tempCenter = temp.GetLineCenter();
                if (temp == this)
                {
                    index = i;
                }
                Point3d start = tempCenter.Start;
                Point3d end = tempCenter.End;
                start.ConvertYZ();
                end.ConvertYZ();
                // Flattens each 3D point into 2D through Vector3d and then Vector2d casts. The
                // entry carries the owning board's thickness.
                WallLine wallLine = new WallLine
                {
                    line = new LineSegment2d((Vector2d)(Vector3d)start, (Vector2d)(Vector3d)end),
                    thickness = temp.Thickness
                };

                wallLines.Add(wallLine);
            }

            WallLineInfo info = WallLineToolkit.CalculationWallLine(wallLines.ToArray(), index);
            return info;
        }

        /// <summary>
        /// Splits the centre line around wall holes. It gathers where each hole face crosses the
        /// line, sorts those points together with both ends by distance from the start, and pairs
        /// them up. A pair is then dropped if its midpoint lies inside a hole.
        /// </summary>
        public LineSegment3d[] GetCutLineCenters()
        {
            SingleWall wall = FindSingleWall();
            // Only holes within four wall thicknesses of the wall are considered.
            WallHole[] walls = SampleHouseDocumentToolkit.FindAllWallHole(RootDocument, wall, wall.Thickness * 4);

            LineSegment3d wallLineCetner = GetLineCenter();

            // A set, so a crossing point found on several faces, or equal to an endpoint, is kept
            // only once.
            HashSet<Point3d> temps = new HashSet<Point3d>();

            foreach (var item in walls)
            {
                // Each hole prism is shifted by (0, -0.1, 0) before intersecting. The same shift
                // is applied again in the midpoint test below so both steps use the same prism.
                var offset = new Vector3d(0, -0.1, 0);
                Prism prism = item.HoleShape;
                Prism px =  PrismToolkit.CreateOffset(prism, offset);
                Polygon3d[] faces = px.CreateAllFaces_SingleSurface();

                foreach (var item2 in faces)
                {
                    
                    Polygon3d temp = item2;
                    Point3d? dsas = Polygon3dToolkit.LineSegmentIntersection(temp, wallLineCetner);
                    if (dsas != null)
                    {
                        Point3d p = dsas.Value;
                        temps.Add(p);
                    }
                }
            }
            temps.Add(wallLineCetner.Start);
            temps.Add(wallLineCetner.End);

            // Ordering by distance from the start gives the points their order along the line.
            Point3d[] tempList = temps.OrderBy(item => Point3d.DistanceOf(wallLineCetner.Start,item)).ToArray();

            var lines = new List<LineSegment3d>();
            // The flag starts true and flips on every point, so segments form only at odd i from
            // points (i-1, i). Example: start, a, b, end give the segments start–a and b–end, and
            // the gap a–b is skipped. With an odd count the last point is left unpaired.
            bool isFlag = true;
            for (int i = 0; i < tempList.Length; i++)
            {
                isFlag = !isFlag;
                if (isFlag)
                {
                    // Pieces between two crossings of the same hole can still appear. Those whose
                    // centre lies in or on a shifted hole prism are removed just below.
                    LineSegment3d line = new LineSegment3d(tempList[i - 1], tempList[i]);
                    bool isAdd = true;
                    foreach (var item in walls)
                    {
                        var offset = new Vector3d(0, -0.1, 0);
                        Prism tempp = PrismToolkit.CreateOffset(item.HoleShape, offset);

                        if(tempp.IsPointInOrOn(line.Center))
                        {
                            isAdd = false;
                            break;
                        }
                    }
                    if (isAdd)
                    {
                        lines.Add(line);
                    }
                }
            }
            return lines.ToArray();
        }

        /// <summary>
        /// Collects the cut pieces of every skirting line into one flat list with a running index.
        /// It records the indexes whose piece matches one of this board's own pieces, then calls
        /// the toolkit once per recorded index with the full array.
        /// </summary>
        public WallLineInfo[] GetCutLineInfos()
        {
            LineSegment3d[] cutLines = GetCutLineCenters();

            List<SkirtingLine> lists = RootDocument.listSkirtingLine;
            List<WallLine> wallLines = new List<WallLine>();
            List<int> indexs = new List<int>();
            int index = 0;
            for (int i = 0; i < lists.Count; i++)
            {
                SkirtingLine temp = lists[i];
                // This also recomputes the cut pieces for this board itself, so the same pieces as
                // cutLines are appended and matched through Contains.
                LineSegment3d[] tempCenters = temp.GetCutLineCenters();
                foreach (var tempCenter in tempCenters)
                {
                    Point3d start = tempCenter.Start;
                    Point3d end = tempCenter.End;
                    start.ConvertYZ();
                    end.ConvertYZ();
                    WallLine wallLine = new WallLine
                    {
                        line = new LineSegment2d((Vector2d)(Vector3d)start, (Vector2d)(Vector3d)end),
                        thickness = temp.Thickness
                    };

                    wallLines.Add(wallLine);
                    if (cutLines.Contains(tempCenter))
                    {
                        indexs.Add(index);
                    }
                    index++;
                }
            }

            List<WallLineInfo> results = new List<WallLineInfo>();
            foreach (var item in indexs)
            {
                WallLineInfo info = WallLineToolkit.CalculationWallLine(wallLines.ToArray(), item);
                results.Add(info);
            }

            return results.ToArray();
        }

        /// <summary>
        /// A cheaper variant of GetCutLineInfos. The other boards contribute their whole, uncut
        /// centre lines and this board is skipped. Each of this board's cut pieces is then solved
        /// separately against those neighbours.
        /// </summary>
        public WallLineInfo[] GetCutLineInfos_Quick()
        {
            LineSegment3d[] cutLines = GetCutLineCenters();

            List<SkirtingLine> lists = RootDocument.listSkirtingLine;
            List<WallLine> wallLines = new List<WallLine>();
            foreach (var temp in lists)
            {
                if (temp == this)
                {
                    continue;
                }
                LineSegment3d tempCenter = temp.GetLineCenter();
                Point3d start = tempCenter.Start;
                Point3d end = tempCenter.End;
                start.ConvertYZ();
                end.ConvertYZ();
                WallLine wallLine = new WallLine
                {
                    line = new LineSegment2d((Vector2d)(Vector3d)start, (Vector2d)(Vector3d)end),
                    thickness = temp.Thickness
                };

                wallLines.Add(wallLine);
            }

            List<WallLineInfo> results = new List<WallLineInfo>();
                foreach (LineSegment3d tempCenter in cutLines)
                {
                    Point3d start = tempCenter.Start;
                    Point3d end = tempCenter.End;
                    start.ConvertYZ();
                    end.ConvertYZ();
                    WallLine wallLine = new WallLine
                    {
                        line = new LineSegment2d((Vector2d)(Vector3d)start, (Vector2d)(Vector3d)end),
                        thickness = Thickness
                    };
                    // The count is taken before the piece is added, so it points at the appended
                    // entry. For example, with three other boards the index is 3.
                    int index = wallLines.Count;

                // A fresh copy for each piece, so this board's pieces do not see one another as
                // neighbours.
                List<WallLine> wallLinesTemp = new List<WallLine>(wallLines);
                wallLinesTemp.Add(wallLine);
                WallLineInfo info = WallLineToolkit.CalculationWallLine(wallLinesTemp.ToArray(), index);
                    results.Add(info);
                }

            return results.ToArray();
        }
            /// <summary>
            /// 获得网格几何体
            /// </summary>
            /// <returns></returns>
        public override PolygonGeometry3d GetMeshGeometry3d()
        {
            PolygonGeometry3d geometry3D = new PolygonGeometry3d();
            // Joined data for the full, uncut centre line. The eight face groups below are the
            // left and right faces with their start and end caps, plus the top and bottom, all
            // built at Height. The direction vectors returned through out are not used.
            var info = GetLineInfos();

            Vector3d forword;
            Vector3d right;
            Vector3d up;


            geometry3D.AddPolygonFaces(info.GetLeftFace_DoubleSurface(Height, out forword, out right, out up));
            geometry3D.AddPolygonFaces(info.GetLeftFace_End_DoubleSurface(Height, out forword, out right, out up));
            geometry3D.AddPolygonFaces(info.GetLeftFace_Start_DoubleSurface(Height, out forword, out right, out up));

            geometry3D.AddPolygonFaces(info.GetRightFace_DoubleSurface(Height, out forword, out right, out up));
            geometry3D.AddPolygonFaces(info.GetRightFace_End_DoubleSurface(Height, out forword, out right, out up));
            geometry3D.AddPolygonFaces(info.GetRightFace_Start_DoubleSurface(Height, out forword, out right, out up));

            geometry3D.AddPolygonFaces(info.GetUpFace_DoubleSurface(Height, out forword, out right, out up));
            geometry3D.AddPolygonFaces(info.GetDownFace_DoubleSurface(Height, out forword, out right, out up));
            return geometry3D;
        }

        /// <summary>
        /// Same eight face groups as GetMeshGeometry3d, but built for each cut piece from
        /// GetCutLineInfos_Quick. If no pieces survive, the geometry is empty.
        /// </summary>
        public PolygonGeometry3d GetMeshGeometry3d_HoleCutRemove()
        {
            PolygonGeometry3d geometry3D = new PolygonGeometry3d();
            var infos   =  GetCutLineInfos_Quick();

             

            Vector3d forword;
            Vector3d right;
            Vector3d up;
            foreach (var item in infos)
            {
                var info = item;

                geometry3D.AddPolygonFaces(info.GetLeftFace_DoubleSurface(Height, out forword, out right, out up));
                geometry3D.AddPolygonFaces(info.GetLeftFace_End_DoubleSurface(Height, out forword, out right, out up));
                geometry3D.AddPolygonFaces(info.GetLeftFace_Start_DoubleSurface(Height, out forword, out right, out up));

                geometry3D.AddPolygonFaces(info.GetRightFace_DoubleSurface(Height, out forword, out right, out up));
                geometry3D.AddPolygonFaces(info.GetRightFace_End_DoubleSurface(Height, out forword, out right, out up));
                geometry3D.AddPolygonFaces(info.GetRightFace_Start_DoubleSurface(Height, out forword, out right, out up));

                geometry3D.AddPolygonFaces(info.GetUpFace_DoubleSurface(Height, out forword, out right, out up));
                geometry3D.AddPolygonFaces(info.GetDownFace_DoubleSurface(Height, out forword, out right, out up));
            }
            return geometry3D;
        }




    }
}
