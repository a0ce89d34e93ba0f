/*
 * Models one wall segment in the 2D plan, drawn between two wall points. Create loads and
 * instantiates the prefab, applies default size, type and thickness, registers the wall with the
 * manager and makes it current. SetLinkWithPoint followed by DrawLineWithPoint then binds the wall
 * to its end points and lays out its transform. Points keep back-links to walls, and length edits
 * move only an end that is joined to this wall alone. Doors and windows are child components that
 * can be read back as data. MergeWall and InsertPoint build new walls and then Delete the old
 * ones, which unlinks the points, removes the wall from the manager and destroys its object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using PelteVio.DrawBlue.UI;
using PelteVio;
using PelteVio.Math;
using Newtonsoft.Json;
using System;
using PelteVio.Manager.Update;
using PelteVio.DrawBlue.Wall.State;
namespace PelteVio.DrawBlue
{

    public class GalbevelDraw2DWall : FrameWorkBoxUpdateBase
    {
        [SerializeField]
        private Graphic m_pRawImage;

        /// <summary>
        /// End points of the wall. SetLinkWithPoint also registers this wall on each point, and
        /// Delete removes it from them.
        /// </summary>
        public GalbevelDraw2DWallPoint m_pStartPoint;
        public GalbevelDraw2DWallPoint m_pEndPoint;
        /// <summary>
        /// Drawing state of the wall: position, size, draw, select and polygon redraw all go
        /// through it.
        /// </summary>
        public GalbevelDraw2DWallState m_pWallState;
        public Button m_pLineButton;

        

        /// <summary>
        /// Held clamped to 0.01–0.5 and rounded by ExPrecision3 in SetThickness.
        /// </summary>
        private float m_fThickness;
        /// <summary>
        /// Stored only for walls that are not main walls. For a main wall, GetHight overwrites it
        /// with the house height.
        /// </summary>
        private float m_fHight;

        // 线段ui关系
        [SerializeField]
        private Text m_pNameText;
        private string m_sName;
        [SerializeField]
        private UIGalbevelDraw2DShowLengthPlane m_pShowLen;


        private DataWall.wallType m_vType;

        private DataWall.wallShape m_vShape;

        /// <summary>
        /// Control point of the quadratic curve, used while the shape is bezier1.
        /// </summary>
        private Vector2 m_vBezier1Point;
        private int m_nIndexID;

        [SerializeField]
        private GalbevelImagePolygon m_pPolygon;
        /// <summary>
        /// Creation counter shared by all walls. It supplies the name and index of each new wall,
        /// rises by one per Create, and returns to zero only through ResetIndex.
        /// </summary>
        private static int s_nIndex = 0;



        /// <summary>
        /// Most recently created or assigned wall. The getter logs an error and returns null when
        /// it is empty, and Delete clears it if it refers to the deleted wall.
        /// </summary>
        private static GalbevelDraw2DWall s_current = null;
        public static GalbevelDraw2DWall current
        {
            get
            {
                if (!s_current)
                {
                    Debuger.LogError("error: s_current is null");
                    return null;
                }
                return s_current;
            }
            set
            {
                s_current = value;
            }
        }

        public static void ResetIndex()
        {
            s_nIndex = 0;
        }
        public static GalbevelDraw2DWall Create()
        {
            GameObject prefabs = Resources.Load("Prefabs/2D/Wall_2D", typeof(GameObject)) as GameObject;
            prefabs = GameObject.Instantiate(prefabs);
            prefabs.name = "Wall_2D_" + s_nIndex;
            // current is set first because each configuration call below goes through it.
            current = prefabs.GetComponent<GalbevelDraw2DWall>();
            prefabs.transform.SetParent(MiaoDraw2DPlane_Wall.instance.transform);
            prefabs.transform.localScale = Vector3.one; 
            // No end points are linked yet, so size and thickness here are placeholders.
            // SetThickness sees a length of 0 and sets size (0, thickness), and DrawLineWithPoint
            // later gives the real length.
            current.SetSize(new Vector2(MiaoDraw2DConfig.s_wallDefThickness, MiaoDraw2DConfig.s_wallDefThickness));
            current.SetWallType(DataWall.wallType.mainWall);
            // The type is already mainWall, so SetHight returns at once. The height of a new wall
            // therefore comes from the house height in GetHight.
            current.SetHight(1.2f);
            current.SetName(s_nIndex.ToString());
            current.SetIndex(s_nIndex);
            current.SetThickness(MiaoDraw2DConfig.s_wallDefThickness);
            GalbevelDraw2DManage.Add(current);
            s_nIndex++;
            
            return current;

        }
        /// <summary>
        /// True when both walls use the same two point objects, in either order. For example, A–B
        /// equals B–A. Positions are not compared.
        /// </summary>
        public static bool Equal(GalbevelDraw2DWall wall1, GalbevelDraw2DWall wall2)
        {
            if ((wall1.m_pStartPoint == wall2.m_pStartPoint
                && wall1.m_pEndPoint == wall2.m_pEndPoint)
                || (wall1.m_pStartPoint == wall2.m_pEndPoint
                && wall1.m_pEndPoint == wall2.m_pStartPoint)
                )
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Joins two walls that share linkPt into one wall between their far ends. For example,
        /// wall1 A–B and wall2 B–C with linkPt B give a new wall A–C. If linkPt is not an end of
        /// both walls, the method logs an error and changes nothing. The new wall keeps Create's
        /// defaults rather than the old walls' thickness or type.
        /// </summary>
        public static void MergeWall(GalbevelDraw2DWall wall1, GalbevelDraw2DWall wall2, GalbevelDraw2DWallPoint linkPt)
        {
            GalbevelDraw2DWallPoint relPt1;

            if (linkPt == wall1.m_pStartPoint)
            {
                relPt1 = wall1.m_pEndPoint;
            }
            else if (linkPt == wall1.m_pEndPoint)
            {
                relPt1 = wall1.m_pStartPoint;
            }
            else
            {
                Debuger.LogError("不能合并");
                return;
            }
         
            GalbevelDraw2DWallPoint relPt2;
            if (linkPt == wall2.m_pStartPoint)
            {
                relPt2 = wall2.m_pEndPoint;
            }
            else if (linkPt == wall2.m_pEndPoint)
            {
                relPt2 = wall2.m_pStartPoint;
            }
            else
            {
                Debuger.LogError("不能合并");
                return;
            }
            // The new wall is linked before the old walls are deleted, so the far points keep a
            // link to the new wall when Delete unlinks them from the old ones.
            GalbevelDraw2DWall newWall = Create();
            newWall.SetLinkWithPoint(relPt1, relPt2);
            newWall.DrawLineWithPoint();
            wall1.Delete();
            wall2.Delete();
        }


        public void DrawLine(GalbevelDraw2DWallPoint p1, GalbevelDraw2DWallPoint p2)
        {
            SetLinkWithPoint(p1, p2);
            DrawLineWithPoint();
        }

        public void SetName(string name)
        {
            m_pNameText.text = name;
            m_sName = name;

        }
        public void SetIndex(int index)
        {
            m_nIndexID = index;
        }

        public int GetIndex()
        {
            return m_nIndexID;
        }

       
        /// <summary>
        /// Changes the length only when IsCanModify allows it. If both ends belong to this wall
        /// alone, MiaoMathVector.GetVector supplies both new end positions. Otherwise the free end
        /// moves along the wall from the fixed end. An end joined to other walls is never moved.
        /// </summary>
        public void SetLength(float len)
        {   //  判断是否可以修改
            if (!IsCanModify())
                return;
            Debug.Log("Len: " + len);
            //判断是否为单独的线段
            if (m_pStartPoint.GetLinkWallCount() == 1 && m_pEndPoint.GetLinkWallCount() == 1)
            {
                Vector2[] temp = MiaoMathVector.GetVector(m_pStartPoint.GetPostion(), m_pEndPoint.GetPostion(), len);
                Debug.Log(temp[0] +"  "+ temp[1]);
                m_pStartPoint.SetPostion(temp[0],false);
                m_pEndPoint.SetPostion(temp[1],false);
                return;
            }
            if (m_pStartPoint.GetLinkWallCount() == 1)
            {
                m_pStartPoint.SetPostion(MiaoMathVector.GetToVector(m_pEndPoint.GetPostion(), m_pStartPoint.GetPostion(), len),false);
                return;
            }
            if (m_pEndPoint.GetLinkWallCount() == 1)
            {
                m_pEndPoint.SetPostion(MiaoMathVector.GetToVector(m_pStartPoint.GetPostion(), m_pEndPoint.GetPostion(), len), false);
                return;
            }   
        }
        public bool IsCanModify()
        {
          
            // True when at least one end is joined to this wall only. A wall with both ends shared
            // cannot change length.
            if (m_pStartPoint.GetLinkWallCount() == 1 || m_pEndPoint.GetLinkWallCount()==1)
            {
                return true;
            }
            return false;
        }

        public string GetName()
        {
            return m_pNameText.text;
        }


        public void SetWallType(DataWall.wallType type)
        {   
            if( m_vType == type ) return;
            m_vType = type;
        }

        public DataWall.wallType GetWallType()
        {
            return m_vType;
        }

        public void SetSize(Vector2 size)
        {

            m_pWallState.SetSize(size);
        }

        // 设置厚度
        public void SetThickness(float thickness)
        {   
            // Out-of-range values are pulled in: 0.8 becomes 0.5 and 0.005 becomes 0.01. The drawn
            // size uses the clamped value, while m_fThickness keeps it rounded by ExPrecision3.
            thickness = Mathf.Clamp(thickness,0.010f,0.5f);

            m_fThickness = thickness.ExPrecision3();
            Vector2 size = new Vector2(GetLength(), thickness);
            SetSize(size);

            GalbevelDraw2DBaseWindDoor[] windDoors = GetComponentsInChildren<GalbevelDraw2DBaseWindDoor>();

            // Doors and windows are children of the wall and are refit to the new thickness.
            for (int i = 0; i < windDoors.Length; i++)
            {
                windDoors[i].FitWallThickness();
            }
        }

        /// <summary>
        /// Creates one child window per entry; a null list does nothing.
        /// </summary>
        public void SetDataWindow(List<DataWindow> szWindow)
        {
            if (szWindow == null)
                return;
            
            for (int i = 0; i < szWindow.Count; i++)
            {
                GalbevelDraw2DWindow.Create(szWindow[i] , this);
            }
               
        }

        /// <summary>
        /// Creates one child door per entry; a null list does nothing.
        /// </summary>
        public void SetDataDoor(List<DataDoor> szDoor)
        {
            if (szDoor == null)
                return;
            for (int i = 0; i < szDoor.Count; i++)
            {
                GalbevelDraw2DDoor.Create(szDoor[i], this);
            }
        }


        /// <summary>
        /// Returns null rather than an empty list when the wall has no windows, so callers must
        /// check for null. InsertPoint does this with ??.
        /// </summary>
        public List<DataWindow> GetDataWindow()
        {
            GalbevelDraw2DWindow[] windows = GetComponentsInChildren<GalbevelDraw2DWindow>();


            if (windows.Length <= 0)
                return null;
            List<DataWindow> datas = new List<DataWindow>();
            for (int i = 0; i < windows.Length; i++)
            {
                datas.Add(windows[i].GetData());
            }
            return datas;
        }


        /// <summary>
        /// Returns null rather than an empty list when the wall has no doors.
        /// </summary>
        public List<DataDoor> GetDataDoor()
        {
            GalbevelDraw2DDoor[] doors = GetComponentsInChildren<GalbevelDraw2DDoor>();

            if (doors.Length <= 0)
                return null;
            List<DataDoor> datas = new List<DataDoor>();
            for (int i = 0; i < doors.Length; i++)
            {
                datas.Add(doors[i].GetData());
            }
            return datas;
        }
      

        // 设置高度
        public void SetHight(float hight)
        {

            // Main walls keep no height of their own; GetHight returns the house height for them
            // and also stores it. Only a low wall (parapet) takes a height.
            if (m_vType == DataWall.wallType.mainWall)
                return;
            // Non-main walls take heights from 0.8 to 1.5. For example, 2.0 becomes 1.5.
            m_fHight = Mathf.Clamp(hight,0.8f,1.5f);

         }

        public float GetHight()
        {

            if (m_vType == DataWall.wallType.mainWall)
            {
                // Assigns and returns the house height, so m_fHight follows it for main walls.
                return m_fHight = GalbevelDraw2DManage.s_fHouseHeight;
            }
            return m_fHight;
        }

        public float GetThickness()
        {
            return m_fThickness;
        }

        /// <summary>
        /// Centres the wall at the midpoint of its ends, sizes it to length by thickness, and
        /// rotates it by atan(dy/dx) in degrees. For example, ends (0,0) and (3,4) give centre
        /// (1.5,2), length 5 and about 53.13°. Atan returns only -90..90, so (1,1) and (-1,-1) both
        /// give 45°. With dx 0 and dy not 0, float division gives ±infinity and a ±90° angle.
        /// </summary>
        public void DrawLineWithPoint()
        {
            Vector2 pos1 = m_pStartPoint.GetPostion();
            Vector2 pos2 = m_pEndPoint.GetPostion();
            Vector3 pos = (Vector3)(pos1 + pos2) * 0.5f;

            m_pWallState.SetPostion(pos);
            m_pWallState.SetSize(new Vector2((pos2 - pos1).magnitude, GetThickness()));

            pos = (Vector3)(pos2 - pos1);
            if (pos.y == 0)
                transform.rotation =  Quaternion.Euler(0 , 0 , 0);
            else 
            transform.rotation =  Quaternion.Euler(0, 0, Mathf.Atan(pos.y / pos.x) / Mathf.PI * 180f);

            RefSize();
        }

        /// <summary>
        /// Sets both ends and adds this wall to each point. Earlier ends are not unlinked here; the
        /// code calls it on walls fresh from Create.
        /// </summary>
        public void SetLinkWithPoint(GalbevelDraw2DWallPoint p1, GalbevelDraw2DWallPoint p2)
        {
            m_pStartPoint = p1;
            m_pEndPoint = p2;
            p1.SetLinkWithWall(this);
            p2.SetLinkWithWall(this);
        }

        /// <summary>
        /// Swaps whichever end is old for newp and moves the point back-link. It does not redraw
        /// the wall.
        /// </summary>
        public void ChagLinkWithPoint(GalbevelDraw2DWallPoint old, GalbevelDraw2DWallPoint newp)
        {
            if (m_pStartPoint == old)
                m_pStartPoint = newp;
            else if (m_pEndPoint == old)
                m_pEndPoint = newp;
            old.RemoveLinkWithWall(this);
            newp.SetLinkWithWall(this);
        }

        /// <summary>
        /// Splits this wall at pt into two new walls and deletes this one. Both new walls take
        /// its thickness, type and height, and each door and window goes to the half that holds
        /// its middle. Both new walls are queued for redraw, and any exception from the manager
        /// cleanup is logged and swallowed.
        /// </summary>
        public void InsertPoint(GalbevelDraw2DWallPoint pt)
        {
            // onFirst sends an opening to the first half when its midpoint is closer to the start
            // than pt is. For example, with start (0,0) and pt (4,0), a door from (1,0) to (2,0)
            // has its midpoint at 1.5 < 4 and goes to wall1. One at (5,0)–(6,0) has 5.5 and goes
            // to wall2.
            Vector2 from = m_pStartPoint.GetPostion();
            Func<DataPoint, DataPoint, bool> onFirst = (l, r) => ((l.GetVerctorPoint() + r.GetVerctorPoint()) * 0.5f - from).magnitude < (pt.GetPostion() - from).magnitude;
            // Door and window data are read now, while this wall's children still exist; Delete
            // below destroys them.
            List<DataDoor> doors = GetDataDoor() ?? new List<DataDoor>();
            List<DataWindow> windows = GetDataWindow() ?? new List<DataWindow>();
            GalbevelDraw2DWall wall1 = Create();
            // Copies settings to the new half. SetHight has no effect when the type is a main
            // wall.
            wall1.SetThickness(m_fThickness); wall1.SetWallType(m_vType); wall1.SetHight(m_fHight);
            wall1.SetLinkWithPoint(m_pStartPoint, pt);
            // The half is laid out before openings are added, so the openings are created on a
            // wall that already has its position and size.
            wall1.DrawLineWithPoint();
            wall1.SetDataDoor(doors.FindAll(d => onFirst(d.m_vLeftPoint, d.m_vRightPoint)));
            wall1.SetDataWindow(windows.FindAll(w => onFirst(w.m_vLeftPoint, w.m_vRightPoint)));
            GalbevelDraw2DManage.AddNeedReDraw(wall1);
            GalbevelDraw2DWall wall2 = Create();
            wall2.SetThickness(m_fThickness); wall2.SetWallType(m_vType); wall2.SetHight(m_fHight);
            wall2.SetLinkWithPoint(pt, m_pEndPoint);
            wall2.DrawLineWithPoint();
            wall2.SetDataDoor(doors.FindAll(d => !onFirst(d.m_vLeftPoint, d.m_vRightPoint)));
            wall2.SetDataWindow(windows.FindAll(w => !onFirst(w.m_vLeftPoint, w.m_vRightPoint)));
            GalbevelDraw2DManage.AddNeedReDraw(wall2);
            // Deleting after both halves are linked leaves pt and the old ends linked to the new
            // walls only.
            Delete();
            try
            {
                GalbevelDraw2DManage.ClearWall();
            }
            catch
            {
                Debug.LogError("error");
            }
        }


        public Vector2[] GetPoint()
        {
            Vector2[] vl = new Vector2[2];
            vl[0] = m_pStartPoint.GetPostion();
            vl[1] = m_pEndPoint.GetPostion();
            return vl;
        }

        /// <summary>
        /// Midpoint of the two ends, with z 0.
        /// </summary>
        public Vector3 GetPostion()
        {
            return (Vector3)(m_pStartPoint.GetPostion() + m_pEndPoint.GetPostion()) * 0.5f;
        }

        public GalbevelDraw2DBasePoint[] GetPointO()
        {
            GalbevelDraw2DBasePoint[] vl = new GalbevelDraw2DBasePoint[2];
            vl[0] = m_pStartPoint;
            vl[1] = m_pEndPoint;
            return vl;
        }

        /// <summary>
        /// Turns raycasting on the wall graphic and on every child door and window on or off
        /// together.
        /// </summary>
        public void EnableEvent(bool enable)
        {   
            m_pRawImage.raycastTarget = enable;
            GalbevelDraw2DDoor[] doors = GetComponentsInChildren<GalbevelDraw2DDoor>();

            for (int i = 0; i < doors.Length; i++)
            {
                doors[i].EnableEvent(enable);
            }

            GalbevelDraw2DWindow[] windows = GetComponentsInChildren<GalbevelDraw2DWindow>();

            for (int i = 0; i < windows.Length; i++)
            {
                windows[i].EnableEvent(enable);
            }


        }

        public void Delete()
        {
            // The unlinking is guarded so that a missing end point still lets the wall leave the
            // manager and be destroyed.
            try
            {
                m_pStartPoint.RemoveLinkWithWall(this);
                m_pEndPoint.RemoveLinkWithWall(this);

            }
            catch (Exception ex)
            {
                Debug.LogError("error: " + ex);
            }
            GalbevelDraw2DManage.Remove(this);

            if (s_current == this)
                s_current = null;


            if (gameObject != null)
            {
                // Unity destroys the object at the end of the frame, so the component can still be
                // reached until then.
                Destroy(gameObject);
            }
        }



        /////////////////////////
        /// 处理邻接点数据
        public class SortPoint : IComparer<Vector2>
        {
            public int Compare(Vector2 t1 , Vector2 t2)
            {
                if(t1.x == t2.x)
                {
                    if(t1.y == t2.y)
                    {
                        return 0;
                    }
                    if(t1.y < t2.y)
                    {
                        return -1;
                    }
                    return 1;
                }
                if( t1.x <  t2.x)
                {
                    return -1;
                }
                return 1;
            }
        }

        public List<GalbevelDraw2DBasePoint> GetListPoint()
        {
            // Includes inactive children and sorts them with the base point's own comparer.
            GalbevelDraw2DBasePoint[] points = GetComponentsInChildren<GalbevelDraw2DBasePoint>(true);
            List<GalbevelDraw2DBasePoint> datas = new List<GalbevelDraw2DBasePoint>();
            datas.AddRange(points);
            datas.Sort(new GalbevelDraw2DBasePoint.SortPoint());

            Vector2 p1 = m_pStartPoint.GetPostion();
            Vector2 p2 = m_pEndPoint.GetPostion();
            // Adds the end points first and last in ascending x, or ascending y when x is equal.
            // If both ends are identical, it logs an error and adds neither.
            if (p1.x == p2.x)
            {
                if(p1.y == p2.y)
                {
                    Debug.LogError("error:数据错误");
                }
                else  if (p1.y < p2.y)
                {
                    datas.Insert(0, m_pStartPoint);
                    datas.Add(m_pEndPoint);
                }
                else if (p1.y > p2.y)
                {
                    datas.Insert(0, m_pEndPoint);
                    datas.Add(m_pStartPoint);
                }
               
            }
            else if (p1.x < p2.x)
            {
                datas.Insert(0, m_pStartPoint);
                datas.Add(m_pEndPoint);
            }
            else if (p1.x > p2.x)
            {
                datas.Insert(0, m_pEndPoint);
                datas.Add(m_pStartPoint);

            }

           
            return datas;
        }


        /// <summary>
        /// Collects both ends and the two points of each active child door and window, then sorts
        /// them all by x, then y.
        /// </summary>
        public List<Vector2> GetAllPoint()
        {
            List<Vector2> vector = new List<Vector2>();
            vector.Add(m_pStartPoint.GetPostion());
            vector.Add(m_pEndPoint.GetPostion());
            GalbevelDraw2DDoor[] doors = GetComponentsInChildren<GalbevelDraw2DDoor>();
            GalbevelDraw2DDoor door;
            Vector2[] p;
            for (int i = 0; i < doors.Length; i++)
            {
                door = doors[i];
                p = door.GetPoint();
                vector.Add(p[0]);
                vector.Add(p[1]);

            }
            GalbevelDraw2DWindow[] windows = GetComponentsInChildren<GalbevelDraw2DWindow>();
            GalbevelDraw2DWindow window;
            for (int i = 0; i < windows.Length; i++)
            {
                window = windows[i];
                p = window.GetPoint();
                vector.Add(p[0]);
                vector.Add(p[1]);
            }
            vector.Sort(new SortPoint());
            return vector;
        }
        /// <summary>
        /// Switches the wall to bezier1 with the given control point and stores the Magnet result
        /// in the shared config. If the snap mode is P2L, the shape goes back to straight while the
        /// control point is kept. The wall is redrawn in either case.
        /// </summary>
        public void SetBeszier1Point(Vector2 ver)
        {
            m_vShape = DataWall.wallShape.bezier1;
            m_vBezier1Point = ver;
            MiaoDraw2DConfig.s_mag = Magnet.GetMag(ver, this);
            if(MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2L)
            {
                m_vShape = DataWall.wallShape.straight;
            }
           
            ReDrawWall();
        }


        public DataWall.wallShape GetWallShape()
        {
            return m_vShape;
        }


        /// <summary>
        /// Returns start, middle and end. For a straight wall the middle is the midpoint, so
        /// (0,0),(4,0) gives (2,0). For bezier1 the middle is the control point. Any other shape
        /// returns only the two ends.
        /// </summary>
        public List<Vector2> GetBezier1Point()
        {   
            List<Vector2> datalist = new List<Vector2>();
            datalist.Add(m_pStartPoint.GetPostion());
            datalist.Add(m_pEndPoint.GetPostion());
            if (m_vShape == DataWall.wallShape.straight)
            {
                datalist.Insert(1, (datalist[0] + datalist[1]) * 0.5f);
                return datalist;
            }
            if (m_vShape == DataWall.wallShape.bezier1)
            {
                datalist.Insert(1, m_vBezier1Point);
                return datalist;
            }
            return datalist;
        }

        public float GetLength()
        {   if( m_pStartPoint == null || m_pEndPoint == null)
                return 0f;

            return (m_pStartPoint.GetPostion() - m_pEndPoint.GetPostion()).magnitude;
        }

       
        public Vector2 GetSecondPos(GalbevelDraw2DWallPoint from)
        {
            // For a curve, returns the curve point at t 0.1 from `from`, which gives the direction
            // in which the wall leaves that point.
            if( m_vShape == DataWall.wallShape.bezier1)
            {
                return GalbevelMathBezier.BezierCurve(from.GetPostion(), m_vBezier1Point, GetOtherPoint(from).GetPostion(), 0.1f);
            }
            return GetOtherPoint(from).GetPostion();
        }


        /// <summary>
        /// Returns null when `from` is not an end. A straight wall yields just the far end. A
        /// bezier1 wall yields curve samples from t 0.1 in 0.1f steps below 1, then the far end.
        /// </summary>
        public List<Vector2> GetOtherPostion(GalbevelDraw2DWallPoint from)
        {
            GalbevelDraw2DWallPoint other = null;
            if (m_pStartPoint == from)
            {
                other = m_pEndPoint;
            }
            else if (m_pEndPoint == from)
            {
                other = m_pStartPoint;
            }
            else
            {   
                Debuger.LogError("error:获取端点错误: " + from.GetName() +" " +  gameObject.name);
                return null;
            }
           
            List<Vector2> datalist = new List<Vector2>();

            Vector2 p1 = from.GetPostion();
            Vector2 p2 = other.GetPostion();
            if( m_vShape == DataWall.wallShape.straight)
            {
                datalist.Add(p2);
                return datalist;
            }
            if (m_vShape == DataWall.wallShape.bezier1)
            {
                
                for (float i = 0.1f; i < 1.0f; i+=0.1f)
                {
                    datalist.Add(GalbevelMathBezier.BezierCurve(p1 , m_vBezier1Point , p2 , i));
                }
                datalist.Add(p2);
                return datalist;
            }
            return datalist;
        }


        public GalbevelDraw2DWallPoint GetOtherPoint(GalbevelDraw2DWallPoint from)
        {
            if (m_pStartPoint == from)
            {
                return m_pEndPoint;
            }
            else if (m_pEndPoint == from)
            {
                return m_pStartPoint;
            }
            Debuger.LogError("error:获取端点错误: " + from.GetName() + " " + gameObject.name);
            // Returns null when `from` is not an end of this wall.
            return null;
        }

        /// <summary>
        /// Returns the end with the lower y, breaking ties by lower x. Identical ends are logged
        /// and the start is returned.
        /// </summary>
        public GalbevelDraw2DWallPoint GetMinYPoint()
        {
            if (m_pStartPoint.GetPostion().y < m_pEndPoint.GetPostion().y)
            {
                return m_pStartPoint;
            }
            else if (m_pStartPoint.GetPostion().y > m_pEndPoint.GetPostion().y)
            {
                return m_pEndPoint;
            }
            if (m_pStartPoint.GetPostion().x < m_pEndPoint.GetPostion().x)
            {
                return m_pStartPoint;
            }
            else if (m_pStartPoint.GetPostion().x > m_pEndPoint.GetPostion().x)
            {
                return m_pEndPoint;
            }

            Debuger.LogError("error:这两个点相同？" + m_pStartPoint.name + "  " + m_pEndPoint.name);
            return m_pStartPoint;
        }

        /// <summary>
        /// Returns the vector from `from` to the other end, or zero with an error log when `from`
        /// is not an end.
        /// </summary>
        public Vector2 GetVector(GalbevelDraw2DWallPoint from)
        {
            if (m_pEndPoint == from)
            {
                return m_pStartPoint.GetPostion() - from.GetPostion();
            }
            else if (m_pStartPoint == from)
            {
                return m_pEndPoint.GetPostion() - from.GetPostion();
            }
            Debuger.LogError("error: form 不是线段的终点");
            return Vector2.zero;
        }


        public void RefSize()
        {   
            // Updates the length label only while it is shown (see ShowSize and HideSize).
            if (m_pShowLen.gameObject.activeInHierarchy)
            {   
                m_pShowLen.Show(GetLength());
            }   

        }

        

        public void ShowSize()
        {
            m_pShowLen.gameObject.SetActive(true);
        }

        public void HideSize()
        {
            m_pShowLen.gameObject.SetActive(false);
        }

        public void SetStateDraw()
        {   
            m_pWallState.SetStateDraw();
        }

        public void SetStateDrawOk()
        {   
            m_pWallState.SetStateDrawOk();
        }

        public void ReDrawWall(bool impact = false)
        {
            m_pWallState.ReDrawPolygon( impact );
        }

        public void SetStateSelect()
        {
            m_pWallState.SetStateSelect();
        }

        /// <summary>
        /// Checks on each managed update that both ends still exist. Unity's ! check treats
        /// destroyed points as missing.
        /// </summary>
        public override void ManagedUpdate()
        {
            if (!m_pStartPoint)
            {
                Debug.LogError("error:no find wall start point " + gameObject.name);
            }

            if (!m_pEndPoint)
            {
                Debug.LogError("error:no find wall end point " + gameObject.name);
            }
        }

    }
}
