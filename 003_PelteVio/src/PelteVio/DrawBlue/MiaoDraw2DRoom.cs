/*
 * Finds, builds and manages rooms of a 2D wall plan. MiaoDraw2DRoomCreate copies the registered
 * walls and points into static working lists, prunes walls that cannot close a loop, and traces
 * each loop from the lowest remaining point into a MiaoDraw2DRoomData. Each data object turns its
 * ordered walls into a vertex polygon. MiaoDraw2DRoom.Create uses that polygon to build a floor,
 * take the room component found on it, register the room and create its info label. The room
 * component then keeps floor and label in step through redraws, renames and deletion.
 */
using UnityEngine;
using PelteVio.DrawBlue.Room.Info;
using System.Collections.Generic;
using PelteVio.Math;
using System.Linq;
using PelteVio;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// Holds one room as a list of walls plus its name, floor data, and the floor and label built
    /// for it. GetListPostion and GetListPoint expect m_szWall to be ordered around the room, so
    /// that each wall shares a point with the next and the last wall shares one with the first.
    /// </summary>
    public class MiaoDraw2DRoomData
    {
        public MiaoDraw2DRoomData()
        { }

        /// <summary>
        /// Compares rooms by the indices of their walls regardless of order. Both index lists are
        /// sorted and compared pairwise, so walls with indices 3,1,2 and 2,3,1 both become 1,2,3
        /// and match. Different wall counts return false before any sorting.
        /// </summary>
        public bool Equal( MiaoDraw2DRoomData room2 )
        {
            if ( this.m_szWall.Count != room2.m_szWall.Count )
            {
                return false;
            }

            List<int> szHaveSame1 = this.GetWallIndex();
            szHaveSame1.Sort();
            List<int> szHaveSame2 = room2.GetWallIndex();
            szHaveSame2.Sort();
            for ( int i = 0 ; i < szHaveSame1.Count ; i++ )
            {
                if ( szHaveSame1[i] != szHaveSame2[i] )
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the scene objects for this data; MiaoDraw2DRoom.Create fills m_pFloor and
        /// m_pRoomInfo on this object in return.
        /// </summary>
        public void CreateRoom()
        {
            MiaoDraw2DRoom.Create( this );
        }

        private List<int> GetWallIndex()
        {
            List<int> szIndex= new List<int>();
            for ( int i = 0 ; i < this.m_szWall.Count ; i++ )
            {
                szIndex.Add( this.m_szWall[i].GetIndex() );
            }
            return szIndex;
        }

        /// <summary>
        /// Walks the walls in list order and concatenates the positions each wall reports when
        /// entered from the current point, which gives the room outline. The walk starts at the
        /// point the first wall shares with the last wall, so the outline closes on itself. An
        /// empty wall list or any missing point logs an error and returns null.
        /// </summary>
        public List<Vector2> GetListPostion()
        {
            if ( this.m_szWall == null || this.m_szWall.Count == 0 )
            {
                Debug.LogError( "error: 房间数据错误" );
                return null;
            }
            List<Vector2> szPoly = new List<Vector2>();
            GalbevelDraw2DWallPoint minPoint = this.m_szWall[0].m_pStartPoint;
            if ( minPoint == null )
            {
                Debug.LogError( "error: 墙体数据错误" );
                return null;
            }

            // If the first wall's start point is not linked to the last wall, the shared corner
            // must be the first wall's end point.
            if ( !minPoint.GetLinkWall().Contains( this.m_szWall[this.m_szWall.Count - 1] ) )
            {
                minPoint = this.m_szWall[0].m_pEndPoint;
            }

            if ( minPoint == null )
            {
                Debug.LogError( "error: 墙体数据错误" );
                return null;
            }

            List<Vector2> szTemp;
            for ( int i = 0 ; i < this.m_szWall.Count ; i++ )
            {
                // Positions are read before minPoint advances, because GetOtherPostion needs the
                // point the wall is entered from.
                szTemp = this.m_szWall[i].GetOtherPostion( minPoint );

                minPoint = this.m_szWall[i].GetOtherPoint( minPoint );
                if ( minPoint == null )
                {
                    Debug.LogError( "error: 墙体数据错误" );
                    return null;
                }

                szPoly.AddRange( szTemp );
            }

            if ( minPoint == null )
            {
                Debug.LogError( "error: 墙体数据错误" );
                return null;
            }

            return szPoly;
        }

        /// <summary>
        /// Returns the corner points instead of positions: the shared start corner, then the far
        /// point of every wall but the last, so n walls give n points and the start is not
        /// repeated. Example: walls AB, BC, CA yield A, B, C.
        /// </summary>
        public List<GalbevelDraw2DWallPoint> GetListPoint()
        {
            if ( this.m_szWall == null || this.m_szWall.Count == 0 )
            {
                Debug.LogError( "error: 房间数据错误" );
                return null;
            }
            List<GalbevelDraw2DWallPoint> szPolyPoint = new List<GalbevelDraw2DWallPoint>();
            GalbevelDraw2DWallPoint minPoint = this.m_szWall[0].m_pStartPoint;
            if ( minPoint == null )
            {
                Debug.LogError( "error: 墙体数据错误" );
                return null;
            }

            if ( !minPoint.GetLinkWall().Contains( this.m_szWall[this.m_szWall.Count - 1] ) )
            {
                minPoint = this.m_szWall[0].m_pEndPoint;
            }

            if ( minPoint == null )
            {
                Debug.LogError( "error: 墙体数据错误" );
                return null;
            }
            szPolyPoint.Add( minPoint );
            // Stops one wall short, since the last wall only leads back to the start corner that
            // is already in the list.
            for ( int i = 0 ; i < this.m_szWall.Count-1 ; i++ )
            {
                minPoint = this.m_szWall[i].GetOtherPoint( minPoint );
                if ( minPoint == null )
                {
                    Debug.LogError( "error: 墙体数据错误" );
                    return null;
                }
                szPolyPoint.Add( minPoint );
            }

            return szPolyPoint;
        }

        /// <summary>
        /// Same result as GetListPostion; the room component calls this whenever it needs the
        /// polygon for floor, label or area.
        /// </summary>
        public List<Vector2> GetListPointPostion()
        {
            List<Vector2> szRes = this.GetListPostion();
            return szRes;

        }

        /// <summary>
        /// Refuses a wall that is already in the room and reports it with false. The tracer in
        /// MiaoDraw2DRoomCreate uses that false as the sign that its walk has come back onto a
        /// wall.
        /// </summary>
        public bool AddWall(GalbevelDraw2DWall wall)
        {
            if (m_szWall.Contains(wall))
                return false;
            m_szWall.Add(wall);
            return true;
        }

        public void RemoveWall(GalbevelDraw2DWall wall)
        {
            m_szWall.Remove(wall);
        }

        public string m_sName;
        public DataFloor m_vFloorData;
        /// <summary>
        /// Set by MiaoDraw2DRoom.Create; the room component lives on this floor's game object.
        /// </summary>
        public MiaoDraw2DFloor m_pFloor = null;
        /// <summary>
        /// Order matters: this is the walking order used to build the polygon.
        /// </summary>
        public List<GalbevelDraw2DWall> m_szWall = new List<GalbevelDraw2DWall>();
        /// <summary>
        /// Label created by MiaoDraw2DRoom.Create and cleared by MiaoDraw2DRoom.Delete.
        /// </summary>
        public MiaoDraw2DRoomInfo m_pRoomInfo = null;
    }

    /// <summary>
    /// Component on a room's floor object. Nearly all members go through m_vRoomData, so
    /// SetRoomData must run before them, as Create does.
    /// </summary>
    public class MiaoDraw2DRoom : MonoBehaviour
    {
        public MiaoDraw2DRoom()
        { }

        /// <summary>
        /// Last created room. The getter logs an error and returns null while none is set, and
        /// Unity's overloaded truth test also treats a destroyed room as unset.
        /// </summary>
        public static MiaoDraw2DRoom current
        {
            get
            {
                if ( s_current )
                {
                    return s_current;
                }
                else
                {
                    Debuger.LogError( "error: s_current is null" );
                     return null;
                }
            }

            set
            {
                MiaoDraw2DRoom.s_current = value;
            }
        }




        /// <summary>
        /// Needs at least three vertices; otherwise it logs and returns null. The floor is built
        /// from the polygon and given the stored floor data, and the room component is then taken
        /// from the floor's own game object, so the floor object must carry one. SetRoomData runs
        /// before the label is created because the label's first ReDraw asks this room for its area
        /// and RefInfo reads the name from the room data.
        /// </summary>
        public static MiaoDraw2DRoom Create( MiaoDraw2DRoomData roomData)
        {
            List<Vector2> szVerts = roomData.GetListPointPostion();
            if ( szVerts == null || szVerts.Count <= 2 )
            {
                Debug.LogError( "error: 获取的端点数据错误" );
                return null;
            }

            roomData.m_pFloor = MiaoDraw2DFloor.Create( szVerts );
            roomData.m_pFloor.SetFloorData( roomData.m_vFloorData );
            current = roomData.m_pFloor.gameObject.GetComponent<MiaoDraw2DRoom>();
            current.SetRoomData( roomData );
            GalbevelDraw2DManage.Add( current );
            roomData.m_pRoomInfo = MiaoDraw2DRoomInfo.Create( roomData.GetListPointPostion(),current );
            return current;
        }

        /// <summary>
        /// Area of the current wall polygon as computed by MiaoMathVector.GetArea; it is walked and
        /// recomputed on every call.
        /// </summary>
        public float GetArea()
        {
            return MiaoMathVector.GetArea( this.m_vRoomData.GetListPointPostion() );
        }

        public void EnableRoomEvent( bool enable )
        {

        }

        /// <summary>
        /// Call this after walls move. Floor and label are both redrawn from a freshly walked
        /// polygon, and the label's ReDraw also refreshes the area text.
        /// </summary>
        public void RefRoom()
        {
            this.m_vRoomData.m_pFloor.ReDraw( this.m_vRoomData.GetListPointPostion() );
            this.m_vRoomData.m_pRoomInfo.ReDraw( this.m_vRoomData.GetListPointPostion() );
        }

        public void SetRoomData(MiaoDraw2DRoomData roomData)
        {
            this.m_vRoomData = roomData;
        }

        /// <summary>
        /// The name is trimmed first, so it must not be null, and a name that is unchanged after
        /// trimming returns early without touching the label, the floor texture or the history.
        /// Otherwise the label text, the floor texture chosen by name and a history snapshot are
        /// updated in that order.
        /// </summary>
        public void SetRoomName( string name )
        {
            name = name.Trim();
            if ( this.m_vRoomData.m_sName == name )
            {
                return;
            }

            this.m_vRoomData.m_sName = name;
            this.m_vRoomData.m_pRoomInfo.RefInfo();
            this.m_vRoomData.m_pFloor.SetTexeture( name );
            HistoryManager.Instance.SaveCurrent();
        }

        #region Info UI


        /// <summary>
        /// The label performs both the toggling and the popup event.
        /// </summary>
        public void ChangeDisplayState()
        {
            this.m_vRoomData.m_pRoomInfo.ChangeDisplayState();
        }


        public string GetRoomName()
        {
            return this.m_vRoomData.m_sName;
        }

        public MiaoDraw2DRoomData GetRoomData()
        {
            return this.m_vRoomData;
        }

        public void ShowRoomName()
        {
            this.m_vRoomData.m_pRoomInfo.ShowName();
        }

        public void HideRoomName()
        {
           this.m_vRoomData.m_pRoomInfo.HideName();
        }

        public void ShowRoomSize()
        {
           this.m_vRoomData.m_pRoomInfo.ShowSize();
        }

        public void HideRoomSize()
        {
           this.m_vRoomData.m_pRoomInfo.HideSize();
        }

        #endregion

        /// <summary>
        /// Unregisters the room, destroys its label and then its own game object, which is the
        /// floor object, so the floor goes with it. The data object keeps its walls and its
        /// m_pFloor reference.
        /// </summary>
        public void Delete()
        {
            GalbevelDraw2DManage.Remove( this );
            this.m_vRoomData.m_pRoomInfo.Delete();
            this.m_vRoomData.m_pRoomInfo = null;
            Destroy( this.gameObject );
        }
        private MiaoDraw2DRoomData m_vRoomData;
        public static MiaoDraw2DRoom s_current = null;//当前选中

    }


    /// <summary>
    /// Derives rooms from the global wall graph. The two static lists are working copies of the
    /// registered points and walls, and they shrink as walls are pruned or used. Every helper reads
    /// them, so the public helpers give meaningful results only with the state that GetRoomData
    /// sets up.
    /// </summary>
    public static class MiaoDraw2DRoomCreate
    {
        public static List<GalbevelDraw2DWallPoint> s_szWallPoint = new List<GalbevelDraw2DWallPoint>();
        public static List<GalbevelDraw2DWall> s_szWall = new List<GalbevelDraw2DWall>();

        /// <summary>
        /// 自动生成房间面板
        /// </summary>
        public static List<MiaoDraw2DRoomData> GetRoomData()
        {

            // Each pass picks the lowest remaining point and leaves it along the wall that points
            // most toward +x. At every corner it turns to the linked wall with the smallest angle
            // from the wall it arrived on, until it is back at the start. The closed loop becomes
            // a room. The starting wall is then removed and dead ends are pruned again, so each
            // pass removes at least one wall and later passes find the remaining loops.
            List<MiaoDraw2DRoomData> szRoomData = new List<MiaoDraw2DRoomData>();

            // The working lists are refilled from the manager on every call, so an earlier run
            // leaves nothing behind.
            s_szWall.Clear();
            s_szWall.AddRange( GalbevelDraw2DManage.s_szGalbevelDraw2DWall );

            s_szWallPoint.Clear();
            s_szWallPoint.AddRange( GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint );

            MiaoDraw2DRoomData room = null;


            // Before any tracing, pruning removes points that have a single live wall, along with
            // the chains of walls behind them.
            ClearWall();

            GalbevelDraw2DWallPoint minPoint, nowPoint;
            GalbevelDraw2DWall clickWall, nowWall;
            // Pass limit: the check first fails on the 1002nd pass, which logs and returns the
            // rooms found so far.
            int index = 1000;
            while ( s_szWallPoint.Count > 1 )
            {
                if ( index-- < 0 )
                {
                    Debug.LogError( "error:程序错误，超出循环" );
                    return szRoomData;
                }
                room = new MiaoDraw2DRoomData();

                minPoint = GetMinPoint();

                if ( minPoint == null )
                {
                    Debug.LogError( "minPoint is null" );
                    return szRoomData;
                }

                // clickWall remembers the first wall so that it can be removed after the pass,
                // whatever the outcome.
                clickWall = nowWall = GetMinWall( minPoint );

                if ( clickWall == null )
                {
                    Debug.LogError( "minWall is null" );
                    return szRoomData;
                }

                nowPoint = nowWall.GetOtherPoint( minPoint );

                if ( nowPoint == null )
                {
                    Debug.LogError( "nowWall is null" );
                    return szRoomData;
                }

                bool isRepeat = false;
                // Each step adds the wall just walked. A wall that is already in the room means
                // the walk is circling without reaching minPoint, so that wall is dropped from the
                // working set and the pass is abandoned.
                while ( nowPoint != minPoint )
                {
                    if ( !room.AddWall( nowWall ) )
                    {
                        RemoveWall( nowWall );
                        isRepeat = true;
                        break;
                    }
                    // An exception from the turn search is logged with the current point and wall,
                    // and it ends the whole search with the rooms found so far.
                    try
                    {
                        nowWall = GetCounterclockwise( nowPoint, nowWall );
                    }
                    catch ( System.Exception e )
                    {
                        Debug.LogError( e + " nowPoint:" + nowPoint.name + "  nowWall:" + nowWall );
                        return szRoomData;
                    }

                    if ( nowWall == null )
                    {
                        Debuger.LogError( "error: nowWall is null" );
                        return szRoomData;
                    }

                    nowPoint = nowWall.GetOtherPoint( nowPoint );

                    if ( nowPoint == null )
                    {
                        Debuger.LogError( "nowPoint is null" );
                        return szRoomData; ;
                    }
                }

                // The wall that led back to minPoint is not in the room yet, because the loop
                // exits before adding it. Example: starting at A along AB, then BC, then CA
                // reaches A; AB and BC were added inside the loop, and CA is added here.
                if ( !isRepeat )
                {
                    if ( !room.AddWall( nowWall ) )
                    {
                        RemoveWall( nowWall );
                    }
                    else
                    {
                        if (room.m_szWall.Count!=0)
                        {
                            room.m_vFloorData = DataFloor.GetDefData();
                            szRoomData.Add( room );
                        }

                    }
                }

                // Removing the starting wall means the same lowest point and wall cannot be picked
                // again, and the pruning that follows drops whatever this removal left dangling.
                if ( s_szWall.Contains( clickWall ) )
                {
                    RemoveWall( clickWall );
                }
                ClearWall();
            }



            // AddWall rejects duplicates, so the first and last entries can only be the same wall
            // when a room holds one wall, and those one-wall results are dropped. i is stepped
            // back after RemoveAt so that the next room is not skipped.
            for (int i= 0;i< szRoomData.Count;i++)
            {
                if (szRoomData[i].m_szWall[0]== szRoomData[i].m_szWall[szRoomData[i].m_szWall.Count - 1] )
                {
                    szRoomData.RemoveAt( i );
                    i--;
                }
            }


            return szRoomData;
        }

        /// <summary>
        /// 获取连接单位的逆时针方向墙体
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static GalbevelDraw2DWall GetCounterclockwise( GalbevelDraw2DWallPoint pt, GalbevelDraw2DWall wall )
        {


            // Among the live walls at pt other than the incoming wall, keeps the one with the
            // smallest angle from wall's vector to the candidate's vector, both taken at pt and
            // measured by GetAngleVerctorAtoB. Returns null when no other live wall meets at pt.
            List<GalbevelDraw2DWall> link = pt.GetLinkWall();
            GalbevelDraw2DWall low = null;
            float angle = 0, lowAngle = 0, mathAngle=0;


            for ( int i = 0 ; i < link.Count ; i++ )
            {
                if ( !IsEfficientWall( link[i] ) )
                {
                    continue;
                }
                if ( link[i] == wall )
                {
                    continue;
                }

                // The first candidate seeds low and lowAngle. A later one replaces it only with a
                // strictly smaller angle, so on a tie the earlier linked wall wins.
                if ( low == null )
                {
                    low = link[i];

                    if (MiaoMathVector.GetAngleVerctorAtoB( wall.GetVector( pt ), link[i].GetVector(pt), ref mathAngle ))
                    {
                        lowAngle = mathAngle;
                    }
                    else
                    {
                        Debug.LogError( "error:获取的角度错误：点_"+pt+" "+pt.GetPostion()+" "+link[i].GetOtherPoint(pt)+"  "+link[i].GetOtherPoint(pt).GetPostion() );
                    }
                }
                else
                {
                    if (MiaoMathVector.GetAngleVerctorAtoB( wall.GetVector( pt ), link[i].GetVector( pt ),ref mathAngle ))
                    {
                        angle = mathAngle;
                    }
                    else
                    {
                        Debug.LogError( "error:获取的角度错误" );
                    }

                    if ( angle < lowAngle )
                    {
                        low = link[i];
                        lowAngle = angle;
                    }
                }
            }
            return low;
        }

        /// <summary>
        /// 获取连接单位的X轴正方向最近的墙体
        /// </summary>
        /// <param name="minPoint"></param>
        /// <returns></returns>
        public static GalbevelDraw2DWall GetMinWall( GalbevelDraw2DWallPoint minPoint )
        {
            // Picks the live wall whose vector at minPoint has the largest cosine with the +x
            // axis, which is v.x divided by the length. Example: vectors (1,1) and (2,0) give
            // about 0.71 and 1, so the second wall is chosen. Returns null if no linked wall is
            // live, and ties keep the earlier wall.
            List<GalbevelDraw2DWall> link = minPoint.GetLinkWall();
            Vector2 v;
            GalbevelDraw2DWall minWall = null;
            float minCos = -1;
            for ( int i = 0 ; i < link.Count ; i++ )
            {
                if ( !s_szWall.Contains( link[i] ) )
                {
                    continue;
                }
                if ( minWall == null )
                {
                    minWall = link[i];
                    v = link[i].GetVector( minPoint );
                    minCos = v.x / v.magnitude;
                }
                else
                {
                    v = link[i].GetVector( minPoint );
                    if ( v.x / v.magnitude > minCos )
                    {
                        minCos = v.x / v.magnitude;
                        minWall = link[i];
                    }
                }
            }
            return minWall;
        }

        /// <summary>
        /// 获取y轴最小x轴最小的点
        /// </summary>
        /// <returns></returns>
        private static GalbevelDraw2DWallPoint GetMinPoint()
        {
            // The lowest y wins, and equal y falls back to the lowest x, using exact float
            // equality. Example: (2,0), (1,0) and (0,1) give (1,0). Returns null when the list is
            // empty.
            if ( s_szWallPoint == null || s_szWallPoint.Count == 0 )
                return null;
            GalbevelDraw2DWallPoint minPoint = s_szWallPoint[0];
            for ( int i = 0 ; i < s_szWallPoint.Count ; i++ )
            {
                if ( minPoint.GetPostion().y < s_szWallPoint[i].GetPostion().y )
                {
                    continue;
                }
                if ( minPoint.GetPostion().y > s_szWallPoint[i].GetPostion().y )
                {
                    minPoint = s_szWallPoint[i];
                }
                else if ( minPoint.GetPostion().y == s_szWallPoint[i].GetPostion().y )
                {
                    if ( minPoint.GetPostion().x > s_szWallPoint[i].GetPostion().x )
                    {
                        minPoint = s_szWallPoint[i];
                    }
                }
            }
            return minPoint;
        }

        /// <summary>
        /// Scans the working points and, for each point with only one live wall, removes that wall
        /// and any chain of walls behind it. A point with no live walls logs an error and ends the
        /// scan early.
        /// </summary>
        private static void ClearWall()
        {
            for ( int i = 0 ; i < s_szWallPoint.Count ; i++ )
            {
                if ( EfficientPointCount( s_szWallPoint[i] ) <= 0 )
                {
                    Debug.LogError( "error: 错误的墙体端点:" + s_szWallPoint[i].name );
                    return;
                }
                if ( EfficientPointCount( s_szWallPoint[i] ) <= 1 )
                {
                    // Removals shrink the point list, so the index is moved back by the count
                    // removed, and never before the first entry, to avoid skipping entries.
                    i -= RemoveLinkWallWithPoint( s_szWallPoint[i] );
                    if ( i < 0 )
                    {
                        i = -1;
                    }
                }
            }
        }

        /// <summary>
        /// 移除当前夹角
        /// </summary>
        /// <param name="pt"></param>
        /// <returns>移除墙的数量</returns>
        private static int RemoveLinkWallWithPoint( GalbevelDraw2DWallPoint pt )
        {
            // Removes every live wall at pt and follows each one to its far end. If that end is
            // now left with one live wall or none, removal continues from there. Example: for a
            // chain A-B-C hanging off a loop at C, starting at A removes AB; B is left with only
            // BC, so BC goes too; C still has its two loop walls, so the count is 2.
            List<GalbevelDraw2DWall> link = pt.GetLinkWall();

            GalbevelDraw2DWall res;
            GalbevelDraw2DWallPoint other;
            int count = 0;
            for ( int i = 0 ; i < link.Count ; i++ )
            {
                if ( s_szWall.Contains( link[i] ) )
                {
                    res = link[i];
                    RemoveWall( res );
                    count++;
                    other = res.GetOtherPoint( pt );
                    if ( EfficientPointCount( other ) <= 1 )
                    {
                        count += RemoveLinkWallWithPoint( other );
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// 移除与当前点有关的墙体
        /// </summary>
        /// <param name="pt"></param>
        private static void RemoveWallWithPoint( GalbevelDraw2DWallPoint pt )
        {
            List<GalbevelDraw2DWall> link = pt.GetLinkWall();
            for ( int i = 0 ; i < link.Count ; i++ )
            {
                if ( s_szWall.Contains( link[i] ) )
                {
                    RemoveWall( link[i] );
                }
            }
        }

        /// <summary>
        /// 移除墙体
        /// </summary>
        /// <param name="wall"></param>
        private static void RemoveWall( GalbevelDraw2DWall wall )
        {
            // Keeps the point list in line with the wall list: after a wall leaves s_szWall, each
            // of its end points that no longer touches a live wall leaves s_szWallPoint too. A
            // wall that is not in the working set is ignored.
            if ( !s_szWall.Contains( wall ) )
            {
                return;
            }
            s_szWall.Remove( wall );
            GalbevelDraw2DWallPoint pt = wall.m_pStartPoint;
            List<GalbevelDraw2DWall> link;
            bool have;
            if ( s_szWallPoint.Contains( pt ) )
            {
                link = pt.GetLinkWall();
                have = false;
                for ( int i = 0 ; i < link.Count ; i++ )
                {
                    if ( s_szWall.Contains( link[i] ) )
                    {
                        have = true;
                        break;
                    }
                }
                if ( !have )
                {
                    s_szWallPoint.Remove( pt );
                }
            }
            pt = wall.m_pEndPoint;
            if ( s_szWallPoint.Contains( pt ) )
            {
                link = pt.GetLinkWall();
                have = false;
                for ( int i = 0 ; i < link.Count ; i++ )
                {
                    if ( s_szWall.Contains( link[i] ) )
                    {
                        have = true;
                        break;
                    }
                }
                if ( !have )
                {
                    s_szWallPoint.Remove( pt );
                }
            }
        }

        /// <summary>
        /// 获取当前点可连接墙体的数量
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        private static int EfficientPointCount( GalbevelDraw2DWallPoint pt )
        {
            // Counts only walls still in s_szWall; this is the degree that the pruning rules test.
            List<GalbevelDraw2DWall> link = pt.GetLinkWall();
            int count = 0;
            for ( int i = 0 ; i < link.Count ; i++ )
            {
                if ( s_szWall.Contains( link[i] ) )
                {
                    count++;
                }
            }
            return count;
        }

        private static bool IsEfficientWall( GalbevelDraw2DWall wall )
        {
            if ( s_szWall.Contains( wall ) )
            {
                return true;
            }
            return false;
        }

        private static void _PrintfInfo()
        {
            string val = " ";
            for ( int i = 0 ; i < s_szWall.Count ; i++ )
            {
                val += s_szWall[i].GetName();
                val += " -> ";
            }
            Debug.LogError( "剩余墙：" + val );
            val = " ";
            for ( int i = 0 ; i < s_szWallPoint.Count ; i++ )
            {
                val += s_szWallPoint[i].GetName();
                val += " ";
            }
            Debug.LogError( "剩余点：" + val );
        }

    }
}
