/*
 * Static registry and controller for a 2D floor-plan editor: points, walls, rooms and structurals
 * register themselves through Add/Remove, and flags such as CanClearCanvas and CanDecoration go
 * out on the PelteVio event bus. GetBlueData turns the live objects into a DataBlue snapshot by
 * replacing object references with list indexes, and CreateBlue rebuilds a scene from one in the
 * order points, walls, rooms, structurals. Flips, right-angling, undo and redo all use the same
 * round trip: take a snapshot or history entry, run ClearAll, then CreateBlue. SetModeSum is a
 * mode state machine that shuts the old mode's input planes and any object still being drawn
 * before it enables the new mode's planes. InitState hooks the end of a wall or room drawing to
 * RefRoom, which matches room objects against the room data from MiaoDraw2DRoomCreate.
 */
using PelteVio;
using PelteVio.DrawBlue;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelteVio.DrawBlue
{
    public class GalbevelDraw2DManage
    {
        /// <summary>
        /// Written by GetBlueData into each snapshot as the plan's name.
        /// </summary>
        public static string s_sBlueName = "未命名";
        /// <summary>
        /// Raised by SetModeSum with a two-element array holding the old mode and then the new
        /// mode; InitState subscribes SendChangeEditorMode to forward it to the event bus.
        /// </summary>
        public static event ModeSumEventHandler ModeSumEvent;

        #region 变量
        /// <summary>
        /// Backing field for s_eOrientation. CreateBlue overwrites it from each loaded plan and
        /// GetBlueData saves it back.
        /// </summary>
        static DataBlue.EOrientation s_eOrientation0 = MiaoDraw2DConfig.s_eOrientation;
        /// <summary>
        /// These three flags only record the last value passed to EnableAllWallSize,
        /// EnableAllRoomSize and EnableAllRoomName and are read back through the matching
        /// properties; this class does not apply them to objects created later.
        /// </summary>
        static bool s_bEnableAllWallSize = true;
        static bool s_bEnableAllRoomSize = true;
        static bool s_bEnableAllRoomName = true;
        /// <summary>
        /// Backing field for s_fHouseHeight, which GetBlueData stores as the plan's house height.
        /// </summary>
        static float s_wallMainDefHeight = 2.8f;


        /// <summary>
        /// Live object registries. Their order matters: GetBlueData and CreateBlue use positions in
        /// the point and wall lists as the indexes stored in a snapshot. The Add overloads ignore
        /// an object already present and the Remove overloads ignore one that is absent.
        /// </summary>
        public static List<GalbevelDraw2DWallPoint> s_szGalbevelDraw2DWallPoint = new List<GalbevelDraw2DWallPoint>();
        public static List<GalbevelDraw2DWall> s_szGalbevelDraw2DWall = new List<GalbevelDraw2DWall>();
        public static List<MiaoDraw2DRoom> s_szGalbevelDraw2DRoom = new List<MiaoDraw2DRoom>();
        public static List<GalbevelDraw2DStructural> s_szGalbevelDrawStructural = new List<GalbevelDraw2DStructural>();

        /// <summary>
        /// 待更新列表
        /// </summary>
        public static List<GalbevelDraw2DWall> s_szGalbevelDraw2DWallNeedReDraw = new List<GalbevelDraw2DWall>();

        // Set current length unit
        static LengthUnit s_lengthUnit0 = LengthUnit.Meter;
        #endregion

        #region 属性

        /// <summary>
        /// 墙体朝向
        /// </summary>
        public static DataBlue.EOrientation s_eOrientation
        {
            set { s_eOrientation0 = value; }
            get { return s_eOrientation0; }
        }

        /// <summary>
        /// Each set refreshes every wall's size label through ReShowSize, even when the unit is
        /// unchanged; only a real change sends ChangeLengthUnit and writes the log line.
        /// </summary>
        public static LengthUnit s_lengthUnit
        {
            set
            {
                if (!s_lengthUnit0.Equals(value))
                {
                    PelteVio.SendEvent(ConstEventName.ChangeLengthUnit, value);
                    Debug.Log("Change Length Unity To: " + value.ToString());
                }
                s_lengthUnit0 = value;
                ReShowSize();
            }
            get { return s_lengthUnit0; }
        }

        /// <summary>
        /// 默认房屋高度
        /// </summary>
        public static float s_fHouseHeight
        {
            get { return s_wallMainDefHeight; }
            set
            {
                s_wallMainDefHeight = Mathf.Clamp(value, 2.8f, 2.8f);
                PelteVio.SendEvent(ConstEventName.ChangeDefaultHouseHeight, value);
            }
        }
        #endregion

        /// <summary>
        /// Duplicates are ignored, so RefWall redraws a queued wall once per drain however many
        /// times it was queued.
        /// </summary>
        public static void AddNeedReDraw(GalbevelDraw2DWall wall)
        {
            if (s_szGalbevelDraw2DWallNeedReDraw.Contains(wall))
            { return; }
            s_szGalbevelDraw2DWallNeedReDraw.Add(wall);
        }
        /// <summary>
        /// Adding or removing a structural re-runs CheckHaveElement, so CanClearCanvas follows
        /// whether any wall or structural remains; rooms and points do not affect that flag.
        /// </summary>
        public static void Add(GalbevelDraw2DStructural structurals)
        {
            if (s_szGalbevelDrawStructural.Contains(structurals))
            {
                return;
            }
            s_szGalbevelDrawStructural.Add(structurals);
            CheckHaveElement();
        }
        public static void Remove(GalbevelDraw2DStructural structurals)
        {
            if (!s_szGalbevelDrawStructural.Contains(structurals))
            {
                return;
            }
            s_szGalbevelDrawStructural.Remove(structurals);
            CheckHaveElement();
        }
        /// <summary>
        /// CanDecoration true is sent on every call, before the duplicate check; the matching
        /// Remove sends false only once the last room leaves the list.
        /// </summary>
        public static void Add(MiaoDraw2DRoom room)
        {
            PelteVio.SendEvent(ConstEventName.CanDecoration, true);
            if (s_szGalbevelDraw2DRoom.Contains(room))
            {
                return;
            }
            s_szGalbevelDraw2DRoom.Add(room);
        }

        public static void Remove(MiaoDraw2DRoom room)
        {
            if (!s_szGalbevelDraw2DRoom.Contains(room))
            {
                return;
            }
            s_szGalbevelDraw2DRoom.Remove(room);
            if (s_szGalbevelDraw2DRoom.Count == 0)
            {
                PelteVio.SendEvent(ConstEventName.CanDecoration, false);
            }
        }

        /// <summary>
        /// Point registration sends no events and does not change CanClearCanvas.
        /// </summary>
        public static void Add(GalbevelDraw2DWallPoint pt)
        {
            if (s_szGalbevelDraw2DWallPoint.Contains(pt))
            {
                return;
            }
            s_szGalbevelDraw2DWallPoint.Add(pt);
        }

        public static void Remove(GalbevelDraw2DWallPoint pt)
        {
            if (!s_szGalbevelDraw2DWallPoint.Contains(pt))
            {
                return;
            }
            s_szGalbevelDraw2DWallPoint.Remove(pt);
        }

        /// <summary>
        /// As with structurals, each real add or remove of a wall recomputes and resends
        /// CanClearCanvas.
        /// </summary>
        public static void Add(GalbevelDraw2DWall wall)
        {
            if (s_szGalbevelDraw2DWall.Contains(wall))
            {
                return;
            }
            s_szGalbevelDraw2DWall.Add(wall);

            CheckHaveElement();
        }

        public static void Remove(GalbevelDraw2DWall wall)
        {
            if (!s_szGalbevelDraw2DWall.Contains(wall))
            {
                return;
            }
            s_szGalbevelDraw2DWall.Remove(wall);
            CheckHaveElement();
        }

        /// <summary>
        /// Drops null entries from the wall and structural lists, then reports whether either still
        /// holds anything and sends that same answer as CanClearCanvas. Each loop removes only the
        /// first null it meets and stops, because RemoveAt shifts later entries down and the cached
        /// count would then run past the end.
        /// </summary>
        static bool CheckHaveElement()
        {

            // 保证没有Destroy的对象
            {
                var leng = s_szGalbevelDraw2DWall.Count;
                for (int i = 0; i < leng; i++)
                {
                    if (s_szGalbevelDraw2DWall[i] == null)
                    {
                        s_szGalbevelDraw2DWall.RemoveAt(i);
                        Debug.Log(" s_szGalbevelDraw2DWall.RemoveAt(i): " + i.ToString());
                        break;
                    }
                }
                leng = s_szGalbevelDrawStructural.Count;
                for (int i = 0; i < leng; i++)
                {
                    if (s_szGalbevelDrawStructural[i] == null)
                    {
                        s_szGalbevelDrawStructural.RemoveAt(i);
                        Debug.Log(" s_szGalbevelDrawStructural.RemoveAt(i): " + i.ToString());
                        break;
                    }
                }
            }

            // Example: two walls and no structurals gives true; both lists empty gives false.
            if (s_szGalbevelDraw2DWall.Count > 0 || s_szGalbevelDrawStructural.Count > 0)
            {
                PelteVio.SendEvent(ConstEventName.CanClearCanvas, true);
                return true;
            }
            else
            {
                PelteVio.SendEvent(ConstEventName.CanClearCanvas, false);
                return false;
            }
        }

        /// <summary>
        /// First pass deletes every wall whose start and end are the same point object; second pass
        /// compares each pair with GalbevelDraw2DWall.Equal and deletes the later one, so the
        /// earliest of a set of equal walls is kept.
        /// </summary>
        public static void ClearWall()
        {
            for (int i = 0; i < s_szGalbevelDraw2DWall.Count; ++i)
            {
                if (s_szGalbevelDraw2DWall[i].m_pEndPoint == s_szGalbevelDraw2DWall[i].m_pStartPoint)
                {
                    s_szGalbevelDraw2DWall[i].Delete();
                }
            }

            for (int i = 0; i < s_szGalbevelDraw2DWall.Count; ++i)
            {
                for (int j = i + 1; j < s_szGalbevelDraw2DWall.Count; ++j)
                {
                    if (GalbevelDraw2DWall.Equal(s_szGalbevelDraw2DWall[i], s_szGalbevelDraw2DWall[j]))
                    {
                        s_szGalbevelDraw2DWall[j].Delete();
                        // Stepping j back relies on Delete taking the wall out of the list, so the
                        // entry that slid into slot j is compared next.
                        --j;
                    }
                }
            }
        }

        /// <summary>
        /// 清除蓝图
        /// </summary>
        public static void ClearAll()
        {

            // Each while loop ends only because Delete takes the object out of its own list; the
            // order is walls, rooms, points, then structurals. If a Delete throws, the catch logs
            // it and empties all four lists directly, dropping the remaining references without
            // deleting those objects.
            try
            {
                while (s_szGalbevelDraw2DWall.Count > 0)
                {
                    s_szGalbevelDraw2DWall[0].Delete();
                }
                while (s_szGalbevelDraw2DRoom.Count > 0)
                {
                    s_szGalbevelDraw2DRoom[0].Delete();
                }
                while (s_szGalbevelDraw2DWallPoint.Count > 0)
                {
                    s_szGalbevelDraw2DWallPoint[0].Delete();
                }
                while (s_szGalbevelDrawStructural.Count > 0)
                {
                    s_szGalbevelDrawStructural[0].Delete();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
                s_szGalbevelDraw2DWall.Clear();
                s_szGalbevelDraw2DWallPoint.Clear();
                s_szGalbevelDraw2DRoom.Clear();
                s_szGalbevelDrawStructural.Clear();
            }
            // The camera goes back to its original position after every clear; UndoBlue and
            // RecoverBlue read the camera before calling ClearAll and restore it afterwards.
            if (GalbevelDraw2DCameraManage.instance != null)
            {
                GalbevelDraw2DCameraManage.instance.SetPostionOriginal();
            }
        }

        /// <summary>
        /// 设置：所有房间是否可用
        /// </summary>
        /// <param name="enable"></param>
        public static void EnableAllRoomEvent(bool enable)
        {
            // Unlike the name and size switches below, no flag is kept for this setting.
            for (int i = 0; i < s_szGalbevelDraw2DRoom.Count; i++)
            {
                s_szGalbevelDraw2DRoom[i].EnableRoomEvent(enable);
            }
        }

        /// <summary>
        /// 设置：所有房间名称是否可用
        /// </summary>
        /// <param name="enable"></param>
        public static void EnableAllRoomName(bool enable)
        {
            // Shows or hides the name on each registered room, then records the choice for
            // enableAllRoomName.
            if (enable)
            {
                for (int i = 0; i < s_szGalbevelDraw2DRoom.Count; i++)
                {
                    s_szGalbevelDraw2DRoom[i].ShowRoomName();
                }
            }
            else
            {
                for (int i = 0; i < s_szGalbevelDraw2DRoom.Count; i++)
                {
                    s_szGalbevelDraw2DRoom[i].HideRoomName();
                }
            }
            s_bEnableAllRoomName = enable;
        }

        /// <summary>
        /// 返回：设置
        /// </summary>
        public static bool enableAllRoomName
        {
            get { return s_bEnableAllRoomName; }
        }

        /// <summary>
        /// 设置：所有房间面积显示
        /// </summary>
        /// <param name="enable"></param>
        public static void EnableAllRoomSize(bool enable)
        {
            // Shows or hides the area on each registered room, then records the choice for
            // enableAllRoomSize.
            if (enable)
            {
                for (int i = 0; i < s_szGalbevelDraw2DRoom.Count; i++)
                {
                    s_szGalbevelDraw2DRoom[i].ShowRoomSize();
                }
            }
            else
            {
                for (int i = 0; i < s_szGalbevelDraw2DRoom.Count; i++)
                {
                    s_szGalbevelDraw2DRoom[i].HideRoomSize();
                }
            }
            s_bEnableAllRoomSize = enable;
        }

        /// <summary>
        /// 返回：设置
        /// </summary>
        public static bool enableAllRoomSize
        {
            get { return s_bEnableAllRoomSize; }
        }

        /// <summary>
        /// 设置：所有墙面积显示
        /// </summary>
        /// <param name="enable"></param>
        public static void EnableAllWallSize(bool enable)
        {
            // Shows or hides the size label on each registered wall, then records the choice for
            // enableAllWallSize.
            if (enable)
            {
                for (int i = 0; i < s_szGalbevelDraw2DWall.Count; i++)
                {
                    s_szGalbevelDraw2DWall[i].ShowSize();
                }
            }
            else
            {
                for (int i = 0; i < s_szGalbevelDraw2DWall.Count; i++)
                {
                    s_szGalbevelDraw2DWall[i].HideSize();
                }
            }
            s_bEnableAllWallSize = enable;
        }

        /// <summary>
        /// 返回：设置
        /// </summary>
        public static bool enableAllWallSize
        {
            get { return s_bEnableAllWallSize; }
        }
        /// <summary>
        /// Drains the queue filled by AddNeedReDraw: each queued wall calls ReDrawWall(false) in
        /// queue order, and the queue is then emptied. An empty queue returns at once.
        /// </summary>
        public static void RefWall()
        {
            if (s_szGalbevelDraw2DWallNeedReDraw.Count == 0) return;
            for (int i = 0; i < s_szGalbevelDraw2DWallNeedReDraw.Count; i++)
            {
                s_szGalbevelDraw2DWallNeedReDraw[i].ReDrawWall(false);
            }
            s_szGalbevelDraw2DWallNeedReDraw.Clear();
        }
        /// <summary>
        /// Matches room objects against the room data from MiaoDraw2DRoomCreate: matched rooms are
        /// refreshed, new data creates rooms, leftover rooms are deleted, and the total area is
        /// then sent as RefRoom.
        /// </summary>
        public static void RefRoom()
        {
            var rooms = MiaoDraw2DRoomCreate.GetRoomData();
            // With no room data at all, every existing room is deleted before the copy below is
            // taken.
            if (rooms.Count <= 0)
            {
                DeleteAllRoom();
            }

            // Working copy, so matched rooms can be struck off without touching the registry
            // itself.
            var curRooms = new List<MiaoDraw2DRoom>();
            curRooms.AddRange(s_szGalbevelDraw2DRoom);

            bool equal = false;
            for (int i = 0; i < rooms.Count; i++)
            {
                equal = false;
                for (int j = 0; j < curRooms.Count; j++)
                {
                    // The first existing room whose data is Equal to this entry is refreshed and
                    // taken out of the copy, so one existing room can satisfy at most one data
                    // entry.
                    if (rooms[i].Equal(curRooms[j].GetRoomData()))
                    {
                        equal = true;
                        curRooms[j].RefRoom();
                        curRooms.RemoveAt(j);
                        break;
                    }
                }
                // No existing room matched, so this data entry builds a new room.
                if (!equal)
                {
                    rooms[i].CreateRoom();
                }
            }

            //删除没找对方
            for (int i = 0; i < curRooms.Count; i++)
            {
                // Existing rooms left unmatched are deleted. Example: rooms A and B exist and the
                // data holds B and a new C; B is refreshed, C is created and A is deleted.
                curRooms[i].Delete();
            }

            // The area is computed after the changes above, so the event carries the total for the
            // updated set of rooms.
            var area = GetArea();
            PelteVio.SendEvent(ConstEventName.RefRoom, area);
        }
        public static void DeleteAllRoom()
        {
            // Walks backwards so that if Delete takes a room out of the list, no room is skipped.
            for (int j = s_szGalbevelDraw2DRoom.Count - 1; j >= 0; j--)
            {
                s_szGalbevelDraw2DRoom[j].Delete();
            }
        }

        /// <summary>
        /// 获取房间总面积
        /// </summary>
        /// <returns></returns>
        public static float GetArea()
        {
            // Sums the area of every registered room and rounds the total to two decimals; with no
            // rooms it returns 0.
            float sum = 0;
            for (int j = 0; j < s_szGalbevelDraw2DRoom.Count; j++)
            {
                sum += s_szGalbevelDraw2DRoom[j].GetArea();
            }

            // Adds 0.005, scales by 100 and truncates. Example: 12.346 becomes 12.351, then
            // 1235.1, then 1235, then 12.35; 12.344 becomes 1234.9, then 1234, then 12.34.
            sum = ((int)((sum + 0.005) * 100d)) / 100f;

            return sum;
        }

        /// <summary>
        /// 返回，蓝图所占矩形大小
        /// </summary>
        /// <returns></returns>
        public static Rect GetBlueRect()
        {
            // With no points the result is an all-zero Rect.
            Rect rect = new Rect();
            if (s_szGalbevelDraw2DWallPoint.Count <= 0)
            {
                return rect;
            }

            float xmin = 0, xmax = 0, ymin = 0, ymax = 0;
            {
                // Seeds the bounds from the first point so the loop can start at index 1.
                xmin = xmax = s_szGalbevelDraw2DWallPoint[0].GetPostion().x;
                ymin = ymax = s_szGalbevelDraw2DWallPoint[0].GetPostion().y;
                for (int j = 1; j < s_szGalbevelDraw2DWallPoint.Count; ++j)
                {
                    var pos = s_szGalbevelDraw2DWallPoint[j].GetPostion();
                    xmin = Mathf.Min(xmin, pos.x);
                    xmax = Mathf.Max(xmax, pos.x);
                    ymin = Mathf.Min(ymin, pos.y);
                    ymax = Mathf.Max(ymax, pos.y);
                }
            }
            // Example: points at (0,0), (4,0) and (4,3) give xMin 0, xMax 4, yMin 0, yMax 3, a 4
            // by 3 rect.
            rect.xMin = xmin;
            rect.xMax = xmax;
            rect.yMin = ymin;
            rect.yMax = ymax;

            return rect;
        }

        /// <summary>
        /// 设置：所有墙事件是否可用
        /// </summary>
        /// <param name="enable"></param>
        public static void EnableAllWallEvent(bool enable)
        {
            // Switches input events on each registered wall; SetModeSum uses it to turn wall
            // editing on for editor mode and off when leaving it.
            if (s_szGalbevelDraw2DWall == null)
            {
                return;
            }
            for (int i = 0; i < s_szGalbevelDraw2DWall.Count; i++)
            {
                s_szGalbevelDraw2DWall[i].EnableEvent(enable);
            }
        }

        /// <summary>
        /// 设置：所有点事件是否可用
        /// </summary>
        /// <param name="enable"></param>
        public static void EnableAllPointEvent(bool enable)
        {
            // Same as EnableAllWallEvent, for the wall points.
            if (s_szGalbevelDraw2DWallPoint == null)
            {
                return;
            }
            for (int i = 0; i < s_szGalbevelDraw2DWallPoint.Count; i++)
            {
                s_szGalbevelDraw2DWallPoint[i].EnableEvent(enable);
            }
        }

        /// <summary>
        /// 关于房内容间上下反转
        /// </summary>
        public static void ReversalUpDown()
        {
            // The flip works on the data copy, and the scene is then rebuilt from it; the flipped
            // plan is saved to history after, as a drawing is, so undo returns to the state before.
            var blue = GetBlueData();
            blue.ReversalUpDown();

            // ClearAll sends the camera to its original position, so SetCameraMiddle at the end
            // re-centres the view on the rebuilt plan.
            ClearAll();
            CreateBlue(blue);
            HistoryManager.Instance.SaveCurrent();
            GalbevelDraw2DCameraManage.instance.SetCameraMiddle();
        }

        /// <summary>
        /// 关于房间内容左右反转
        /// </summary>
        public static void ReversalLeftRight()
        {
            // Same snapshot, clear, rebuild and save sequence as ReversalUpDown, with a horizontal
            // flip.
            var blue = GetBlueData();
            blue.ReversalLeftRight();

            ClearAll();
            CreateBlue(blue);
            HistoryManager.Instance.SaveCurrent();
            GalbevelDraw2DCameraManage.instance.SetCameraMiddle();
        }

        /// <summary>
        /// 墙体直角化
        /// </summary>
        public static void ReversalRightAngle()
        {
            // Same order as the flips: change the data, clear the scene, rebuild it from the data,
            // then save history.
            var blue = GetBlueData();
            blue.ReversalRightAngle();
            ClearAll();
            CreateBlue(blue);
            HistoryManager.Instance.SaveCurrent();
            GalbevelDraw2DCameraManage.instance.SetCameraMiddle();
        }

        /// <summary>
        /// 撤销蓝图
        /// </summary>
        public static void UndoBlue()
        {
            // Steps back through history. With no earlier entry the method returns and the scene
            // is left as it is.
            var blue = HistoryManager.Instance.GetPrevious();
            if (blue == null)
            {
                return;
            }
            // Camera position and size are read before ClearAll moves the camera, and put back
            // after the rebuild so the view stays where the user left it.
            var pos = GalbevelDraw2DCameraManage.instance.GetPostion();
            var size = GalbevelDraw2DCameraManage.instance.GetSize();

            ClearAll();
            // The two-argument call reaches the JSON overload; false stops it from centring the
            // camera. No history entry is saved here, so moving through history does not add
            // steps.
            CreateBlue(blue, false);

            GalbevelDraw2DCameraManage.instance.SetPostion(pos);
            GalbevelDraw2DCameraManage.instance.SetSize(size);

            // Open pop-up forms are closed and the editor returns to editor mode after the plan is
            // replaced.
            PelteVio.SendEvent("ClosePopUIForm", null);
            SetModeSum(ModeSum.editor);
        }

        /// <summary>
        /// 恢复蓝图
        /// </summary>
        public static void RecoverBlue()
        {
            // Steps forward through history, in the same way UndoBlue steps back.
            var blue = HistoryManager.Instance.GetNext();
            if (blue == null)
            {
                return;
            }
            var pos = GalbevelDraw2DCameraManage.instance.GetPostion();
            var size = GalbevelDraw2DCameraManage.instance.GetSize();

            ClearAll();
            CreateBlue(blue, false);

            GalbevelDraw2DCameraManage.instance.SetPostion(pos);
            GalbevelDraw2DCameraManage.instance.SetSize(size);

            PelteVio.SendEvent("ClosePopUIForm", null);
            SetModeSum(ModeSum.editor);
        }
        /// <summary>
        /// 创建蓝图（通过JSON）
        /// </summary>
        /// <param name="dataBlue"></param>
        public static void CreateBlue(string dataBlue, bool viewMid = true)
        {
            DataBlue blue;
            try
            {
                // LitJson maps the JSON text onto a DataBlue; GetBlueDataJson writes text in the
                // same form.
                blue = LitJson.JsonMapper.ToObject<DataBlue>(dataBlue);
            }
            catch (LitJson.JsonException ex)
            {
                // On a parse error nothing is built and the camera is not moved.
                Debuger.LogError("JsonException: " + ex);
                return;
            }
            CreateBlue(blue);
            if (viewMid)
            {
                GalbevelDraw2DCameraManage.instance.SetCameraMiddle();
            }
        }

        /// <summary>
        /// 创建蓝图（通过数据对象）
        /// </summary>
        /// <param name="dataBlue"></param>
        public static void CreateBlue(DataBlue dataBlue)
        {
            // Only the list references are cleared here and the old objects are not deleted, so
            // ClearAll is run first in each caller in this class. ResetIndex is called on each
            // type before its objects are recreated.
            s_szGalbevelDraw2DWallPoint.Clear();
            GalbevelDraw2DWallPoint.ResetIndex();
            s_szGalbevelDraw2DWall.Clear();
            GalbevelDraw2DWall.ResetIndex();
            s_szGalbevelDraw2DRoom.Clear();
            MiaoDraw2DFloor.ResetIndex();
            // Plans marked version 1.1.0 always load facing north; any other version uses the
            // orientation stored in the file.
            if (dataBlue.version == "1.1.0")
            {
                s_eOrientation = DataBlue.EOrientation.north;
            }
            else
            {
                s_eOrientation = dataBlue.m_eOrientation;
            }

            // 重构墙体点
            var pointArr = dataBlue.m_szPoint;
            // Points must be created in file order before any wall. Walls look up their ends by
            // index in s_szGalbevelDraw2DWallPoint, and an index outside the list throws.
            for (int i = 0; i < pointArr.Count; i++)
            {
                // Create is expected to add the new point to s_szGalbevelDraw2DWallPoint, which is
                // what gives point i of the file index i in that list.
                var pointObj = GalbevelDraw2DWallPoint.Create();
                pointObj.SetPostion(pointArr[i].GetVerctorPoint(), false);
            }
            // 重构墙体
            var wallArr = dataBlue.m_szWall;
            // Walls are likewise created in file order before rooms, because rooms refer to walls
            // by their index in s_szGalbevelDraw2DWall.
            for (int i = 0; i < wallArr.Count; i++)
            {
                var wall = GalbevelDraw2DWall.Create();
                wall.SetThickness(wallArr[i].m_fThickness);
                wall.SetWallType(wallArr[i].m_vWallType);
                wall.SetHight(wallArr[i].m_fHeight);
                // The start and end indexes from the file select points created above. The line is
                // drawn before the curve point is set and the wall is marked finished, and only
                // then are its doors and windows attached.
                wall.DrawLine(s_szGalbevelDraw2DWallPoint[wallArr[i].m_nStartIndex],
                    s_szGalbevelDraw2DWallPoint[wallArr[i].m_nEndIndex]);
                if (wallArr[i].m_vShape == DataWall.wallShape.bezier1)
                {
                    wall.SetBeszier1Point(wallArr[i].m_vBezier1.GetVerctorPoint());
                }
                wall.SetStateDrawOk();
                wall.SetDataDoor(wallArr[i].m_szDataDoor);
                wall.SetDataWindow(wallArr[i].m_szDataWindow);
            }

            // 重构房间
            var roomArr = dataBlue.m_szRoom;
            for (int i = 0; i < roomArr.Count; i++)
            {
                // Wall indexes stored with the room are turned back into the wall objects created
                // above; an index outside the wall list throws.
                MiaoDraw2DRoomData galbevelRoomData = new MiaoDraw2DRoomData();

                galbevelRoomData.m_sName = roomArr[i].m_sName;
                galbevelRoomData.m_vFloorData = roomArr[i].m_vFloor;


                var walls_ids = roomArr[i].m_szWall;
                List<GalbevelDraw2DWall> walls = new List<GalbevelDraw2DWall>();
                for (int index = 0; index < walls_ids.Count; index++)
                {
                    walls.Add(s_szGalbevelDraw2DWall[walls_ids[index]]);
                }
                galbevelRoomData.m_szWall = walls;
                MiaoDraw2DRoom.Create(galbevelRoomData);
            }
            // 重构结构体
            var structuralArr = dataBlue.m_szStructural;
            for (int i = 0; i < structuralArr.Count; i++)
            {
                var structural = GalbevelDraw2DStructural.Create(structuralArr[i]);
            }
            // The CanDecoration flag is sent as true when at least one room was registered during
            // the rebuild.
            PelteVio.SendEvent("CreateBlue", null);
            PelteVio.SendEvent(ConstEventName.CanDecoration, s_szGalbevelDraw2DRoom.Count != 0);
        }

        /// <summary>
        /// 获取 蓝图数据，JSON格式化API
        /// </summary>
        /// <returns></returns>
        public static string GetBlueDataJson()
        {
            // Serialises the snapshot from GetBlueData with LitJson; CreateBlue(string) reads this
            // text back.
            var blue = GetBlueData();

            string json = LitJson.JsonMapper.ToJson(blue);
            return json;
        }

        /// <summary>
        /// 获取 蓝图数据
        /// </summary>
        /// <returns></returns>
        public static DataBlue GetBlueData()
        {
            // Snapshots are stamped 2.0.0, so reloading them does not trigger the north override
            // that CreateBlue applies to 1.1.0.
            DataBlue eblue = new DataBlue();
            eblue.version = "2.0.0";
            eblue.s_sName = s_sBlueName;
            eblue.m_eOrientation = s_eOrientation;
            eblue.m_fHouseHight = s_fHouseHeight;
            // 墙体顶点数据
            List<DataPoint> szDataPoint = new List<DataPoint>();
            List<GalbevelDraw2DWallPoint> szSavedPoint = new List<GalbevelDraw2DWallPoint>();
            for (int j = 0; j < s_szGalbevelDraw2DWallPoint.Count; j++)
            {
                // Points with no linked walls are not saved, so saved positions can differ from
                // live list positions. Example: live points A (2 walls), B (none), C (1 wall) save
                // as [A, C], and a wall from A to C is stored as 0 to 1.
                if (s_szGalbevelDraw2DWallPoint[j].GetLinkWallCount() <= 0)
                {
                    continue;
                }
                DataPoint point = new DataPoint();
                point.SetPoint(s_szGalbevelDraw2DWallPoint[j].GetPostion());
                szDataPoint.Add(point);
                szSavedPoint.Add(s_szGalbevelDraw2DWallPoint[j]);
            }
            eblue.m_szPoint = szDataPoint;

            // 墙体数据
            List<DataWall> szDataWall = new List<DataWall>();
            for (int j = 0; j < s_szGalbevelDraw2DWall.Count; j++)
            {
                DataWall wall = new DataWall();
                // The index is looked up in szSavedPoint, not in the live list, so it matches the
                // position of the point in m_szPoint.
                int index = szSavedPoint.IndexOf(s_szGalbevelDraw2DWall[j].m_pStartPoint);
                // A wall whose end point was not saved is logged and left out of the snapshot.
                if (index == -1)
                {
                    Debuger.LogError("墙体数据错误");
                    continue;
                }
                wall.m_nStartIndex = index;
                index = szSavedPoint.IndexOf(s_szGalbevelDraw2DWall[j].m_pEndPoint);
                if (index == -1)
                {
                    Debuger.LogError("墙体数据错误");
                    continue;
                }
                wall.m_nEndIndex = index;
                wall.m_fThickness = s_szGalbevelDraw2DWall[j].GetThickness();
                wall.m_vWallType = s_szGalbevelDraw2DWall[j].GetWallType();

                wall.m_szDataDoor = s_szGalbevelDraw2DWall[j].GetDataDoor();
                wall.m_szDataWindow = s_szGalbevelDraw2DWall[j].GetDataWindow();
                wall.m_fHeight = s_szGalbevelDraw2DWall[j].GetHight();

                wall.m_vShape = s_szGalbevelDraw2DWall[j].GetWallShape();

                if (wall.m_vShape == DataWall.wallShape.bezier1)
                {
                    // Element 1 of GetBezier1Point's result is stored as the curve point;
                    // CreateBlue passes the same point back through SetBeszier1Point.
                    wall.m_vBezier1 = DataPoint.GetDataPoint(s_szGalbevelDraw2DWall[j].GetBezier1Point()[1]);
                }

                szDataWall.Add(wall);
            }
            eblue.m_szWall = szDataWall;

            // 房间
            List<DataRoom> szDataRoom = new List<DataRoom>();
            for (int j = 0; j < s_szGalbevelDraw2DRoom.Count; j++)
            {
                // A room is skipped if it has no data or no walls.
                var roomData = s_szGalbevelDraw2DRoom[j].GetRoomData();
                if (roomData == null)
                {
                    Debuger.LogError("error:room data is null");
                    continue;
                }
                var walls = roomData.m_szWall;
                if (walls == null || walls.Count == 0)
                {
                    Debuger.LogError("error:墙体数据错误");
                    continue;
                }
                DataRoom room = new DataRoom();
                List<int> wallIndexs = new List<int>();
                bool valid = true;
                for (int index = 0; index < walls.Count; index++)
                {
                    // Room walls are stored as their position in the live wall list; if any wall
                    // is not found, the whole room is dropped from the snapshot.
                    int nIndex = GetIndexWall(walls[index]);
                    if (nIndex == -1)
                    {
                        Debuger.LogError("房间数据错误");
                        valid = false;
                        break;
                    }
                    wallIndexs.Add(nIndex);
                }
                if (!valid)
                {
                    continue;
                }
                room.m_szWall = wallIndexs;
                room.m_sName = roomData.m_sName;
                room.m_vFloor = roomData.m_pFloor.GetFloorData();
                szDataRoom.Add(room);
            }
            eblue.m_szRoom = szDataRoom;

            // 结构体

            List<DataStructural> szStructural = new List<DataStructural>();
            for (int i = 0; i < s_szGalbevelDrawStructural.Count; i++)
            {
                // Each structural supplies its own data object, in list order.
                szStructural.Add(s_szGalbevelDrawStructural[i].GetData());
            }

            eblue.m_szStructural = szStructural;

            return eblue;
        }

        /// <summary>
        /// 获取 索引
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        static int GetIndexPoint(GalbevelDraw2DWallPoint pt)
        {
            // Returns the point's position in the live point list, or logs and returns -1 when it
            // is absent. The list is scanned twice, once by Contains and once by FindIndex.
            if (!s_szGalbevelDraw2DWallPoint.Contains(pt))
            {
                Debug.LogError("error: no find point!");
                return -1;
            }
            return s_szGalbevelDraw2DWallPoint.FindIndex((GalbevelDraw2DWallPoint p) => p == pt);
        }

        /// <summary>
        /// 获取 墙索引
        /// </summary>
        /// <param name="wall"></param>
        /// <returns></returns>
        static int GetIndexWall(GalbevelDraw2DWall wall)
        {
            // Same lookup for walls, returning -1 with a log when absent; GetBlueData uses it to
            // store room walls as indexes.
            if (!s_szGalbevelDraw2DWall.Contains(wall))
            {
                Debuger.LogError("error: no find wall");
                return -1;
            }
            return s_szGalbevelDraw2DWall.FindIndex((GalbevelDraw2DWall p) => p == wall);
        }

        /// <summary>
        /// 刷新 尺寸信息
        /// </summary>
        static void ReShowSize()
        {
            // Asks every wall to refresh its size display; called by the s_lengthUnit setter.
            for (int i = 0; i < s_szGalbevelDraw2DWall.Count; ++i)
            {
                s_szGalbevelDraw2DWall[i].RefSize();
            }
        }

        /// <summary>
        /// 事件函数类型:尺子事件
        /// </summary>
        /// <param name="rulerMode"></param>
        public delegate void ModeRulerEventHandler(ModeReuler rulerMode);

        /// <summary>
        /// 事件函数类型_设置设计模式
        /// </summary>
        /// <param name="paras"></param>
        public delegate void ModeSumEventHandler(object[] paras);

        /// <summary>
        /// 事件函数类型:画墙事件
        /// </summary>
        /// <param name="drawWallMode"></param>
        public delegate void ModeDrawWallEventHandler(ModeDrawWall drawWallMode);

        /// <summary>
        /// 事件函数类型:画房间事件
        /// </summary>
        /// <param name="drawWallMode"></param>
        public delegate void ModeDrawRoomEventHandler(ModeDrawRoom drawWallMode);

        /// <summary>
        /// Raised by the setters of modeRuler, modeDrawWall and modeDrawRoom on every set,
        /// including a set to the value already held.
        /// </summary>
        public static event ModeRulerEventHandler ModeChangeRulerEvent;
        public static event ModeDrawWallEventHandler ModeDrawWallEvent;
        public static event ModeDrawRoomEventHandler ModeDrawRoomEvent;

        /// <summary>
        /// 长度单位
        /// </summary>
        public enum LengthUnit
        {
            Meter,      // 米
            MiliMeter,  // 毫米
        }

        /// <summary>
        /// Current top-level mode and the sub-state of each tool. ResetMode puts all of them back
        /// to their idle values, and SetModeSum calls it on every change.
        /// </summary>
        static ModeSum s_ModeSum;
        static ModeDrawWall s_ModeDrawWall;
        static ModeDrawRoom s_ModeDrawRoom;

        static ModeAddDoorWin s_ModeAddDoorWin;
        /// <summary>
        /// Starts at start, but the first ResetMode sets it to no.
        /// </summary>
        static ModeAddPillars s_ModeAddPillars = ModeAddPillars.start;

        static ModeReuler s_ModeRuler;
        static ModeMeasurement s_ModeMeasurement;

        /// <summary>
        /// Read-only; the top-level mode changes only through SetModeSum or ResetMode.
        /// </summary>
        public static ModeSum modeSum
        {
            get
            {
                return s_ModeSum;
            }
        }
        /// <summary>
        /// The getter logs an error when the mode is neither door nor window but still returns the
        /// value; the setter has no check and raises no event.
        /// </summary>
        public static ModeAddDoorWin modeAddDrawDoorWin
        {
            set { s_ModeAddDoorWin = value; }
            get
            {
                if (s_ModeSum != ModeSum.addDoor && s_ModeSum != ModeSum.addWindow)
                {
                    Debuger.Log("s_ModeSum: " + s_ModeSum);
                    Debuger.LogError("error: 错误的调用");
                }
                return s_ModeAddDoorWin;
            }
        }

        /// <summary>
        /// Every read logs the current mode, and a read outside pillar mode also logs an error, but
        /// the stored value is still returned.
        /// </summary>
        public static ModeAddPillars modeAddPillars
        {
            set { s_ModeAddPillars = value; }
            get
            {
                Debug.Log("s_ModeSum: " + s_ModeSum);
                if (s_ModeSum != ModeSum.addPillars)
                {
                    Debuger.LogError("error: 错误的调用");
                }
                return s_ModeAddPillars;
            }
        }

        /// <summary>
        /// Sets the top-level mode to editor and every sub-state to no. It does not touch any plane
        /// or raise any event; SetModeSum and InitState take care of those.
        /// </summary>
        static void ResetMode()
        {
            s_ModeSum = ModeSum.editor;
            s_ModeDrawWall = ModeDrawWall.no;
            s_ModeDrawRoom = ModeDrawRoom.no;
            s_ModeAddDoorWin = ModeAddDoorWin.no;
            s_ModeAddPillars = ModeAddPillars.no;

            s_ModeRuler = ModeReuler.no;
            s_ModeMeasurement = ModeMeasurement.no;
        }

        /// <summary>
        /// 设置：设计模式
        /// </summary>
        /// <param name="mode"></param>
        public static void SetModeSum(ModeSum mode)
        {
            // The event carries the old and new mode and fires only on a real change here.
            if (!mode.Equals(s_ModeSum))
            {
                object[] paras = new object[] { s_ModeSum, mode };
                if (ModeSumEvent != null)
                    ModeSumEvent(paras);
            }
            // Tear-down of the mode being left: its input planes are switched off, and anything it
            // was still drawing is deleted.
            if (s_ModeSum == ModeSum.drawWall)
            {
                MiaoDraw2DPlane_Wall.instance.enabled = false;
                GalbevelDraw2DPlane_View.instance.enabled = false;
                // A wall still being drawn, at drawstart or drawing, is deleted so no half-drawn
                // wall is left behind.
                if (modeDrawWall == ModeDrawWall.drawstart || modeDrawWall == ModeDrawWall.drawing)
                    GalbevelDraw2DWall.current.Delete();
            }
            else if (s_ModeSum == ModeSum.drawRoom)
            {
                MiaoDraw2DPlane_Room.instance.enabled = false;
                GalbevelDraw2DPlane_View.instance.enabled = false;
            }
            else if (s_ModeSum == ModeSum.editor)
            {
                GalbevelDraw2DPlane_View.instance.enabled = false;
                MiaoDraw2DPlane_EventThrough.instance.enabled = false;
                EnableAllWallEvent(false);
                EnableAllPointEvent(false);
                // Leaving editor mode raises ModeSumEvent again with the same old and new pair,
                // even when the new mode is also editor.
                object[] paras = new object[] { s_ModeSum, mode };
                if (ModeSumEvent != null)
                    ModeSumEvent(paras);
            }
            else if (s_ModeSum == ModeSum.addDoor)
            {
                GalbevelDraw2DPlane_Door.instance.enabled = false;
                // A door still being placed, at start or draping, is deleted. The getter is read
                // while s_ModeSum still holds addDoor, so it does not log an error.
                if (modeAddDrawDoorWin == ModeAddDoorWin.start || modeAddDrawDoorWin == ModeAddDoorWin.draping)
                    GalbevelDraw2DDoor.current.Delete();
            }
            else if (s_ModeSum == ModeSum.addWindow)
            {
                GalbevelDraw2DPlane_Window.instance.enabled = false;
                if (modeAddDrawDoorWin == ModeAddDoorWin.start || modeAddDrawDoorWin == ModeAddDoorWin.draping)
                    GalbevelDraw2DWindow.current.Delete();
            }
            else if (s_ModeSum == ModeSum.addPillars)
            {
                GalbevelDraw2DPlane_Structural.instance.enabled = false;
                // A pillar still being placed is deleted in the same way as a door or window.
                if (modeAddPillars == ModeAddPillars.start || modeAddPillars == ModeAddPillars.draping)
                    GalbevelDraw2DStructural.current.Delete();
            }
            else if (s_ModeSum == ModeSum.reuler)
            {
                MiaoDrawToolPlane_Ruler.instance.enabled = false;
                GalbevelDraw2DPlane_View.instance.enabled = false;
                MiaoDrawToolRulerLine.instance.Delete();
            }
            else if (s_ModeSum == ModeSum.measurement)
            {
                GalbevelDraw2DPlane_View.instance.enabled = false;
                MiaoDrawToolPlane_Measurement.instance.enabled = false;
                MiaoDrawToolMeasurement.instance.Delete();
            }

            // ResetMode runs after the tear-down because the tear-down reads the sub-mode getters,
            // which log errors unless s_ModeSum still holds the old mode. Every sub-state then
            // starts at no in the new mode.
            ResetMode();
            s_ModeSum = mode;


            // Set-up of the new mode: only its own planes are switched on.
            if (s_ModeSum == ModeSum.drawWall)
            {
                MiaoDraw2DPlane_Wall.instance.enabled = true;
                GalbevelDraw2DPlane_View.instance.enabled = true;
            }
            else if (s_ModeSum == ModeSum.editor)
            {
                // Editor mode turns on the view plane, the event-through plane and input on every
                // wall and point.
                GalbevelDraw2DPlane_View.instance.enabled = true;
                MiaoDraw2DPlane_EventThrough.instance.enabled = true;
                EnableAllWallEvent(true);
                EnableAllPointEvent(true);
            }
            else if (s_ModeSum == ModeSum.drawRoom)
            {
                GalbevelDraw2DPlane_View.instance.enabled = true;
                MiaoDraw2DPlane_Room.instance.enabled = true;
            }
            else if (s_ModeSum == ModeSum.addDoor)
            {
                GalbevelDraw2DPlane_Door.instance.enabled = true;
            }
            else if (s_ModeSum == ModeSum.addWindow)
            {
                GalbevelDraw2DPlane_Window.instance.enabled = true;
            }
            else if (s_ModeSum == ModeSum.addPillars)
            {
                GalbevelDraw2DPlane_Structural.instance.enabled = true;
            }
            else if (s_ModeSum == ModeSum.reuler)
            {
                MiaoDrawToolPlane_Ruler.instance.enabled = true;
                GalbevelDraw2DPlane_View.instance.enabled = true;
            }
            else if (s_ModeSum == ModeSum.measurement)
            {
                GalbevelDraw2DPlane_View.instance.enabled = true;
                MiaoDrawToolPlane_Measurement.instance.enabled = true;
                // The measurement tool stays hidden until modeMeasurement is set to drawstart.
                MiaoDrawToolMeasurement.instance.Hide();
            }
            else
            {
                // Any other mode only logs a warning and leaves every plane switched off.
                Debug.LogWarning("有待实现" + s_ModeSum);
            }
        }

        /// <summary>
        /// 状态：测量
        /// </summary>
        public static ModeMeasurement modeMeasurement
        {
            get
            {
                if (s_ModeSum != ModeSum.measurement)
                {
                    Debuger.LogError("error:错误的调用");
                }
                return s_ModeMeasurement;
            }
            set
            {
                s_ModeMeasurement = value;
                // drawstart shows the measurement tool and drawend hides it; other values only
                // store the state.
                if (s_ModeMeasurement == ModeMeasurement.drawstart)
                {
                    MiaoDrawToolMeasurement.instance.Show();
                }
                else if (s_ModeMeasurement == ModeMeasurement.drawend)
                {
                    MiaoDrawToolMeasurement.instance.Hide();
                }
            }
        }

        /// <summary>
        /// 状态：尺子
        /// </summary>
        public static ModeReuler modeRuler
        {
            get
            {
                if (s_ModeSum != ModeSum.reuler)
                {
                    Debuger.LogError("error: 错误的调用");
                }
                return s_ModeRuler;
            }
            set
            {
                // The value is stored before ModeChangeRulerEvent is raised, so handlers that read
                // modeRuler see the new state.
                s_ModeRuler = value;
                if (ModeChangeRulerEvent != null)
                {
                    ModeChangeRulerEvent(value);
                }
            }
        }

        /// <summary>
        /// 状态：墙体
        /// </summary>
        public static ModeDrawWall modeDrawWall
        {
            set
            {
                // Unlike the other sub-state getters, this one has no mode check; SetModeSum reads
                // it during its tear-down of drawWall.
                s_ModeDrawWall = value;
                if (ModeDrawWallEvent != null)
                {
                    ModeDrawWallEvent(value);
                }
            }
            get
            {
                return s_ModeDrawWall;
            }
        }

        /// <summary>
        /// 状态：房间
        /// </summary>
        public static ModeDrawRoom modeDrawRoom
        {
            get
            {
                if (s_ModeSum != ModeSum.drawRoom)
                {
                    Debuger.LogError("error: 错误的调用");
                }
                return s_ModeDrawRoom;
            }
            set
            {
                // Stored before the event is raised; a drawend value reaches RefRoomWithMode,
                // which rebuilds the rooms.
                s_ModeDrawRoom = value;
                if (ModeDrawRoomEvent != null)
                {
                    ModeDrawRoomEvent(value);
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public static void InitState()
        {
            // Switches each tool plane off directly, then ResetMode sets editor mode without going
            // through SetModeSum, so the editor's view plane, event-through plane and wall and
            // point input are not switched on here.
            MiaoDraw2DPlane_Wall.instance.enabled = false;
            GalbevelDraw2DPlane_Door.instance.enabled = false;
            GalbevelDraw2DPlane_Window.instance.enabled = false;
            GalbevelDraw2DPlane_Structural.instance.enabled = false;
            MiaoDrawToolPlane_Ruler.instance.enabled = false;
            MiaoDrawToolPlane_Measurement.instance.enabled = false;

            ResetMode();

            // The scene's UI manager calls this at each load of the editor: the handlers are taken off
            // first, so RefRoom runs once when a drawing ends.
            ModeDrawWallEvent -= RefRoomWithMode;
            ModeDrawRoomEvent -= RefRoomWithMode;
            ModeDrawWallEvent += RefRoomWithMode;
            ModeDrawRoomEvent += RefRoomWithMode;
            // The mode buttons and the pillars hear a change of mode as the bus's "ChangeEditorMode".
            ModeSumEvent -= SendChangeEditorMode;
            ModeSumEvent += SendChangeEditorMode;
        }
        /// <summary>
        /// Forwards the old and new mode pair unchanged as ChangeEditorMode.
        /// </summary>
        static void SendChangeEditorMode(object[] paras) { PelteVio.SendEvent(ConstEventName.ChangeEditorMode, paras); }
        /// <summary>
        /// Only drawend triggers RefRoom; every other wall-drawing state is ignored.
        /// </summary>
        public static void RefRoomWithMode(ModeDrawWall mode)
        {
            if (mode == ModeDrawWall.drawend)
            {
                RefRoom();
            }
        }
        /// <summary>
        /// Same rule for room drawing: RefRoom runs only on drawend.
        /// </summary>
        public static void RefRoomWithMode(ModeDrawRoom mode)
        {
            if (mode == ModeDrawRoom.drawend)
            {
                RefRoom();
            }
        }
    }
}
