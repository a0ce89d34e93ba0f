/*
 * Draws on-screen distance measurements from an object to nearby walls. MeasureGameObject takes
 * the top four corners of a target's child-inclusive bounds, mapped through the target's
 * transform. For each wall of the sample house, MeasurePolygon3d picks the corner, or edge
 * midpoint, nearest that wall and spawns a ReferenceLine from it to its projection on the wall.
 * Spawned lines are kept in a static list, so the next measurement destroys the previous set
 * first. Every frame, each ReferenceLine snaps its end to the first collider along its direction,
 * redraws itself as a dashed Vectrosity line with arrowheads in screen space, and labels its
 * length through OnGUI.
 */
using Vectrosity;
using System.Collections.Generic;
using System.Linq;
using RaltaRel.Geometry;
using RaltaRel.Common;
using EvteRex;

using UnityEngine;
namespace GarlaRia
{
    public class ReferenceLine : MonoBehaviour
    {

        /// <summary>
        /// Lines created by the last MeasurePolygon3d pass. Clear only disables them; the array
        /// overload of MeasurePolygon3d destroys them and empties the list.
        /// </summary>
        private static List<ReferenceLine> measureReferenceLine = new List<ReferenceLine>();
        /// <summary>
        /// Creates a new GameObject carrying a ReferenceLine. The points are set right after
        /// AddComponent, before that component's Start and Update run, so its first drawn frame
        /// already uses them.
        /// </summary>
        public static ReferenceLine CreateNew(Vector3 start, Vector3 end, string name = "")
        {
            var go = new GameObject(name);
            var rl = go.AddComponent<ReferenceLine>();
            rl.PointStart = start;
            rl.PointEnd = end;
            return rl;
        }
        /// <summary>
        /// Same as the Vector3 overload, narrowing the double coordinates of Point3d to float.
        /// </summary>
        public static ReferenceLine CreateNew(Point3d start, Point3d end, string name = "")
        {
            var go = new GameObject(name);
            var rl = go.AddComponent<ReferenceLine>();
            rl.PointStart = new Vector3((float)start.x, (float)start.y, (float)start.z);
            rl.PointEnd = new Vector3((float)end.x, (float)end.y, (float)end.z);
            return rl;
        }
        /// <summary>
        /// Replaces the whole measurement set. Existing lines are destroyed; entries already
        /// destroyed elsewhere compare equal to null and are only logged. The list is then emptied
        /// and each wall is measured on its own, so every wall adds at most one line.
        /// </summary>
        public static void MeasurePolygon3d(Polygon3d pol,LineSegment3d[] wallLines, float maxDistance = 0.2f)
        {
           
            foreach(var i in measureReferenceLine)
            {
                if (i != null)
                    Destroy(i.gameObject);
                else
                    Debug.Log("measureReferenceLine .item is null!");
            }
            measureReferenceLine.Clear();
            foreach (var wl in wallLines)
            {
                MeasurePolygon3d(pol, wl, maxDistance);
            }
        }
        /// <summary>
        /// Adds at most one line from the polygon to one wall. The wall's ends are lifted to the
        /// heights of the polygon's first and second points, so Points must hold at least two
        /// entries. Each polygon point is then paired with its distance to the resulting segment's
        /// Line, and the pairs are sorted nearest first.
        /// </summary>
        public static void MeasurePolygon3d(Polygon3d pol,LineSegment3d wallLine, float maxDistance = 0.2f)
        {
            var ls0 = (Vector3d)wallLine.Start;
            var ls1 = (Vector3d)wallLine.End;

            ls0.Y = pol.Points[0].y;
            ls1.Y = pol.Points[1].y;
            var lseg = new LineSegment3d((Point3d)ls0, (Point3d)ls1);
            List<KeyValuePair<Point3d, double>> plst = new List<KeyValuePair<Point3d, double>>();
            foreach (var p in pol.Points)
            {
                plst.Add(new KeyValuePair<Point3d, double>(p, lseg.Line.DistanceOfPoint(p)));
            }

            var t = plst.OrderBy(u => u.Value).ToArray();
            if (t.Length == 1)
            {
                var p = t[0];
                if (p.Value > maxDistance)
                {
                    return;
                }
                if (lseg.IsPointInLeftOrRight(p.Key))
                {
                    measureReferenceLine.Add(CreateNew(p.Key, lseg.ProjectPointOnLineSegment(p.Key)));
                }

            }
            // Nothing is added unless the nearest point lies within maxDistance. When the two
            // nearest distances differ by under 0.001, the polygon edge runs parallel to the wall
            // and the line starts at their midpoint. For example, corners at 0.1 and 0.1004 give a
            // line from the middle of that edge, while 0.1 and 0.3 give a line from the nearer
            // corner alone.
            if (t.Length >= 2)
            {
                var p1 = t[0];
                var p2 = t[1];
                if (p1.Value > maxDistance)
                {
                    return;
                }
                if (global::System.Math.Abs(p1.Value - p2.Value) < 0.001)
                {
                    var p = ((Vector3d)p1.Key + (Vector3d)p2.Key) / 2;
                    if (lseg.IsPointInLeftOrRight(p))
                    {
                        measureReferenceLine.Add(CreateNew(p, lseg.ProjectPointOnLineSegment(p)));
                    }

                }
                else
                {
                    if (lseg.IsPointInLeftOrRight(p1.Key))
                    {
                        measureReferenceLine.Add(CreateNew(p1.Key, lseg.ProjectPointOnLineSegment(p1.Key)));
                    }
                }

            }



        }
        /// <summary>
        /// Measures target against every wall of samplehouse, each wall taken from its Left to
        /// Right point. With autoRefush, the target is registered with ReferenceLineHelper, whose
        /// Update repeats this call whenever the target moves, rotates or rescales. The default
        /// maxDistance of 0.8 is wider than the 0.2 default of MeasurePolygon3d.
        /// </summary>
        public static void MeasureGameObject(GameObject target,SampleHouseDocument samplehouse, bool autoRefush = true, float maxDistance = 0.8f)
        {
            if (autoRefush)
            {
                ReferenceLineHelper.SetAutoRefaule(target, samplehouse);
            }

            var bounder = target.GetBoundsIncludeChildren();
            List<LineSegment3d> wallLines = new List<LineSegment3d>();
            foreach (var wall in samplehouse.GetAllSingleWall())
            {
                wallLines.Add(new LineSegment3d(wall.Left, wall.Right));
            }
            var go = target;

            // Corners p1 to p4 form the bottom face and p5 to p8 the top face of the bounds box.
            // Each corner is mapped through the target's transform, and only the top four build
            // the polygon, in order around the face; p5 and p6 set the wall heights in
            // MeasurePolygon3d.
            var center = bounder.center;
            var yadd = bounder.size.y / 2;
            var xadd = bounder.size.x / 2;
            var zadd = bounder.size.z / 2;
            var p1 = center;
            var p2 = center;
            var p3 = center;
            var p4 = center;
            var p5 = center;
            var p6 = center;
            var p7 = center;
            var p8 = center;
            p1.x -= xadd;
            p1.z -= zadd;
            p1.y -= yadd;

            p2.x += xadd;
            p2.z -= zadd;
            p2.y -= yadd;
            p3.x += xadd;
            p3.z += zadd;
            p3.y -= yadd;
            p4.x -= xadd;
            p4.z += zadd;
            p4.y -= yadd;

            p5.x -= xadd;
            p5.z -= zadd;
            p5.y += yadd;
            p6.x += xadd;
            p6.z -= zadd;
            p6.y += yadd;
            p7.x += xadd;
            p7.z += zadd;
            p7.y += yadd;
            p8.x -= xadd;
            p8.z += zadd;
            p8.y += yadd;
            var p1_t = go.transform.TransformPoint(p1);
            var p2_t = go.transform.TransformPoint(p2);
            var p3_t = go.transform.TransformPoint(p3);
            var p4_t = go.transform.TransformPoint(p4);
            var p5_t = go.transform.TransformPoint(p5);
            var p6_t = go.transform.TransformPoint(p6);
            var p7_t = go.transform.TransformPoint(p7);
            var p8_t = go.transform.TransformPoint(p8);
            Polygon3d targetPolygon3 = new Polygon3d(new Point3d[] { p5_t.tom3d(), p6_t.tom3d(), p7_t.tom3d(), p8_t.tom3d() });
            MeasurePolygon3d(targetPolygon3, wallLines.ToArray(), maxDistance);
        }

        /// <summary>
        /// Stops automatic re-measurement and hides the helper's outline. Current lines are only
        /// disabled, which hides their Vectrosity lines through OnDisable and stops their Update
        /// and OnGUI. They stay in the list until the next MeasurePolygon3d destroys them.
        /// </summary>
        public static void Clear()
        {
            ReferenceLineHelper.SetAutoRefaule(null, null);
            foreach(var i in measureReferenceLine)
            {
                if (i != null)
                    i.enabled = false;
            }
            ReferenceLineHelper.Clear();
        }

        /// <summary>
        /// Public fields are serialized and editable in the inspector; Update overwrites pointEnd
        /// with any raycast hit.
        /// </summary>
        public Vector3 pointStart;
        public Vector3 pointEnd;

        private VectorLine _line;
        private VectorLine _lineArrow;

        VectorLine Line
        {
            get
            {
                return _line;
            }
        }
        VectorLine LineArrow
        {
            get
            {
                return _lineArrow;
            }
        }
        public Vector3 PointStart
        {
            get
            {
                return pointStart;
            }
            set
            {
                pointStart = value;
            }
        }
        public Vector3 PointEnd
        {
            get
            {
                return pointEnd;
            }
            set
            {
                pointEnd = value;
            }
        }
        /// <summary>
        /// Builds the Vectrosity lines. OnEnable can run before Start, which is why it and
        /// OnDisable check for null. The two placeholder points of _line are cleared by Update
        /// before anything is drawn.
        /// </summary>
        void Start()
        {
            var lst = new List<Vector2>();

            lst.Add(new Vector2());
            lst.Add(new Vector2());
            if (_line == null)
                _line = new VectorLine(string.Empty, lst, null, 2f);
            if (_lineArrow == null)
                _lineArrow = new VectorLine(string.Empty, new List<Vector2>(), 2);
        }

        void OnGUI()
        {
            // The label sits at the line's midpoint on screen. A z above zero means that point is
            // in front of the camera. The y value is flipped because GUI coordinates grow downward
            // while screen coordinates grow upward.
            var pm = (pointStart + pointEnd) / 2;
            var p = Camera.main.WorldToScreenPoint(pm);
            if (p.z > 0)
            {
                var h = Screen.height;
                p.y = h - p.y;
                var rect = new Rect(p, new Vector2(100, 50));

                // Length in world units with two decimals; for example, a magnitude of 1.237
                // prints as 1.24m and 0.5 prints as 0.50m.
                var mg = (pointEnd - pointStart).magnitude;
                var str = string.Format("{0:##0.00}", mg);

                var sty = new GUIStyle();
                sty.normal.background = null;
                sty.normal.textColor = new Color32(234, 119, 7, 255);
                sty.fontSize = 40;

                GUI.Label(rect,  str + "m", sty);
            }

        }

        /// <summary>
        /// The raycast has no length limit here, so each frame PointEnd moves to the first collider
        /// anywhere along the start-to-end direction, while the direction itself stays the same.
        /// </summary>
        void Update()
        {
            RaycastHit hit;
            var dir = pointEnd - pointStart;
            if (Physics.Raycast(pointStart, dir, out hit))
            {
                PointEnd = hit.point;
            }
            Line.points2.Clear();
            LineArrow.points2.Clear();
            var d0 = (Vector2)Camera.main.WorldToScreenPoint(pointStart);
            var d1 = (Vector2)Camera.main.WorldToScreenPoint(pointEnd);
            var dis2d = Vector2.Distance(d0, d1);
            // Dash layout in pixels: a dash starts every f=8 px and covers half a step. Arrowhead
            // bases sit ro=12 px inside each end, with a half-width of r=6 px. For example, a 50
            // px line gives acount 6, with dashes at 0–4, 8–12 and so on up to 40–44 px.
            var f = 8f;
            var ro = 12f;
            var r = 6;
            var dir2d = (d1 - d0);
            var ndir = dir2d.normalized * f;
            var acount = (int)(dis2d / f);

            for (int i = 0; i < acount; i++)
            {
                Vector2 tp0 = d0 + ndir * i;
                Vector2 tp1 = d0 + ndir * (i + 0.5f);

                Line.points2.Add(tp0);
                Line.points2.Add(tp1);
            }
            // Crossing the screen direction with the z axis gives its perpendicular in the screen
            // plane, which sets the two sides of each arrowhead.
            Vector3 dir3 = (d1 - d0);
            var parrDir = Vector3.Cross(dir3, new Vector3(0, 0, 1));
            var narrDir = -parrDir;
            var ap0 = d0 + ((Vector2)dir3).normalized * ro;
            var ap0p = ap0 + ((Vector2)parrDir).normalized * r;
            var ap0n = ap0 + ((Vector2)narrDir).normalized * r;
            var ap1 = d1 - ((Vector2)dir3).normalized * ro;
            var ap1p = ap1 + ((Vector2)parrDir).normalized * r;
            var ap1n = ap1 + ((Vector2)narrDir).normalized * r;
            // Each arrowhead is filled by a fan of segments from the tip to points one pixel apart
            // along its base; a 12 px base yields about 12 segments per head.
            var nndd = Vector2.Distance(ap0p, ap0n);
            var dirDir = (ap0n - ap0p).normalized;
            for (int i = 0; i < nndd; i++)
            {
                LineArrow.points2.Add(d0);
                LineArrow.points2.Add(ap0p + dirDir * i);
            }
            var dd2 = Vector2.Distance(ap1p, ap1n);
            var dirdir2 = (ap1n - ap1p).normalized;
            for (int i = 0; i < dd2; i++)
            {
                LineArrow.points2.Add(d1);
                LineArrow.points2.Add(ap1p + dirdir2 * i);
            }
            // Any exception thrown while styling or drawing is swallowed, and the remaining draw
            // calls of that frame are skipped.
            try
            {
                Line.SetWidth(4f);
                Line.SetColor(new Color32(234, 119, 7, 255));
                Line.Draw();
                LineArrow.SetColor(new Color32(234, 119, 7, 255));
                LineArrow.SetWidth(4);
                LineArrow.Draw();
            }
            catch (System.Exception)
            {

            }
        }

        void OnEnable()
        {

            if (_line != null)
            {
                _line.active = true;
            }
            if (_lineArrow != null)
            {
                _lineArrow.active = true;
            }
        }
        void OnDisable()
        {
            if (_line != null)
            {
                _line.active = false;
            }
            if (_lineArrow != null)
            {
                _lineArrow.active = false;
            }
        }
        /// <summary>
        /// Frees both Vectrosity lines along with the component, which happens when
        /// MeasurePolygon3d destroys the GameObject.
        /// </summary>
        void OnDestroy()
        {
            if (_line != null)
            {
                VectorLine.Destroy(ref _line);
            }
            if (_lineArrow != null)
            {
                VectorLine.Destroy(ref _lineArrow);
            }
        }

    }
}
