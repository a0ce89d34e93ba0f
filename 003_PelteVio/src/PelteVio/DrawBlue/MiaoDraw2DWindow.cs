/*
 * Places and edits one window on a 2D floor plan as a UI rect whose size is kept in metres times
 * 1000. A window is built from a prefab in one of two ways. It can start from default data under
 * the door/window plane, or from stored DataWindow data under a wall. While it is dragged,
 * SetPostion snaps it to walls through Magnet, and on drop it either attaches the window to the
 * wall or deletes it. Two end-point handles define the width: they sit under the mid image while
 * the window is resized and move to the window root once it is placed, and GetData copies their
 * positions back into the data. ReShow shows one of four icons for the type and opening side, and
 * the select, general and error modes recolour that icon, with select mode listening to
 * ClosePopUIForm to fall back to general.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Drawing;
using PelteVio.Math;
using PelteVio;

namespace PelteVio.DrawBlue
{
    public class GalbevelDraw2DWindow : GalbevelDraw2DBaseWindDoor
    {
        /// <summary>
        /// Window last created or pressed; Create and the pointer-down handler set it, and the
        /// pointer-up handler reads it to drop a newly added window.
        /// </summary>
        static GalbevelDraw2DWindow s_current;
        public static GalbevelDraw2DWindow current
        {
            get
            {
                // Unity's overloaded bool test is false both for null and for a destroyed window,
                // so either case logs and returns null.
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

        [SerializeField]
        RectTransform m_pRectTransfrom;
        [SerializeField]
        RawImage m_pMidDoor;
        [SerializeField]
        RawImage m_pWaveLeftOpen;
        [SerializeField]
        RawImage m_pWaveRightOpen;
        [SerializeField]
        RawImage m_pGeneralWindow;
        [SerializeField]
        RawImage m_pFrenchWindow;
        [SerializeField]
        MiaoDraw2DWindowPoint m_pWindowPointLeft;
        [SerializeField]
        MiaoDraw2DWindowPoint m_pWindowPointRight;

        /// <summary>
        /// Wall the window belongs to; it is null until a drop onto a wall or SetData with a wall.
        /// SetWidth, SetHeight and SetPostionWithPoint use it without a check, so they need it set.
        /// </summary>
        GalbevelDraw2DWall m_pWall;
        DataWindow m_vWindow;
        Vector2 m_vPos;
        /// <summary>
        /// Backing field for m_pCurrentShowIcon; ReShow assigns it and the property fills it lazily
        /// when empty.
        /// </summary>
        RawImage m_pCurrentShowIcon2;
        /// <summary>
        /// When false, SetModeGeneral does nothing, so the ClosePopUIForm event cannot deselect the
        /// window; Register and Unregister set it back to true.
        /// </summary>
        bool m_bEffectiveEvent = true;

        ModeEditorWinDoor m_vMode;
        /// <summary>
        /// Counter used only as the name suffix of created objects; ResetIndex starts the names
        /// again from 0.
        /// </summary>
        static int s_nIndex = 0;
        /// <summary>
        /// Type used by the parameterless Create, so it has to be set before that call.
        /// </summary>
        public static DataWindow.WindowType s_sCreateWindowType;
        public static void ResetIndex()
        {
            s_nIndex = 0;
        }
        /// <summary>
        /// Order matters: current is set before SetDefData so the returned window is the shared
        /// current one, and the 0.001 scale turns a rect sized at 1000 per metre into one unit per
        /// metre in the parent.
        /// </summary>
        public static GalbevelDraw2DWindow Create()
        {
            DataWindow wData = GetDefDataDoor(s_sCreateWindowType);

            GameObject dataPrefab = Resources.Load("Prefabs/2D/Window_2D", typeof(GameObject)) as GameObject;
            if (!dataPrefab)
            {
                Debug.LogError("error: create door is null");
                return null;
            }
            dataPrefab = GameObject.Instantiate(dataPrefab) as GameObject;
            dataPrefab.name = "Window_2D_" + s_nIndex;
            current = dataPrefab.GetComponent<GalbevelDraw2DWindow>();
            // A new window starts under the door/window plane with no wall; it joins a wall only
            // when SetPostion runs with putDown.
            dataPrefab.transform.SetParent(MiaoDraw2DDoorWindPlane.instance.transform);
            dataPrefab.transform.localScale = Vector3.one * 0.001f;
            current.SetDefData(wData);
            s_nIndex++;
            return current;
        }
        /// <summary>
        /// Rebuilds a stored window directly under the given wall, then runs CheckError against
        /// that wall to set its mode.
        /// </summary>
        public static GalbevelDraw2DWindow Create(DataWindow DataWindow,GalbevelDraw2DWall dataWall)
        {
            GameObject dataPrefab = Resources.Load("Prefabs/2D/Window_2D", typeof(GameObject)) as GameObject;
            if (!dataPrefab)
            {
                Debug.LogError("error: create door is null");
                return null;
            }
            dataPrefab = GameObject.Instantiate(dataPrefab) as GameObject;
            dataPrefab.name = "Window_2D_" + s_nIndex;
            dataPrefab.transform.SetParent(dataWall.transform);
            dataPrefab.transform.localScale = Vector3.one * 0.001f;   // millimetre rects, as a new one has
            s_current = dataPrefab.GetComponent<GalbevelDraw2DWindow>();
            if (!s_current)
            {
                Debug.LogError("error: bo find script");
            }
            // SetData centres it on the stored end points and sizes it to the data width and the
            // wall thickness.
            s_current.SetData(DataWindow,dataWall);
            s_current.CheckError(dataWall);
            s_nIndex++;
            return current;
        }

        /// <summary>
        /// Default data for a new window: height and ground level come from the config for the
        /// type, and the opening side starts as left.
        /// </summary>
        static public DataWindow GetDefDataDoor(DataWindow.WindowType type)
        {
            var data = new DataWindow();
            data.windowType = type;
            data.m_fHeight = MiaoDraw2DConfig.GetWindowDefHight(type);
            data.m_fGroundLevel = MiaoDraw2DConfig.GetWindowDefGroundLevel(type);
            data.m_vOpenType = DataWindow.OpenType.leftRotate;
            return data;
        }

        /// <summary>
        /// The setter stores the value after ExPrecision3 and writes it to the rect's world
        /// position, so the cached and drawn positions match.
        /// </summary>
        Vector2 m_vPostion
        {
            get
            {
                return m_vPos;
            }
            set
            {
                m_vPos = value.ExPrecision3();
                m_pRectTransfrom.position = m_vPos;
            }
        }
        private void OnDestroy()
        {
            // Drops the ClosePopUIForm listener so the event never calls SetModeGeneral on a
            // destroyed window.
            Unregister();
        }

        /// <summary>
        /// 仅创建门时使用
        /// </summary>
        /// <param name="data"></param>
        public void SetDefData(DataWindow data)
        {
            m_vWindow = data;

            // Default width per type in metres: general 0.8, wave 1.75, French 2.3, and any other
            // type keeps 0. Depth 0.1 matches the 100 thousandths ReShow uses when there is no
            // wall.
            float width = 0;
            if (data.windowType == DataWindow.WindowType.general)
            {
                width = 0.8f;
            }
            else if (data.windowType == DataWindow.WindowType.waveWindow)
            {
                width = 1.75f;
            }
            else if (data.windowType == DataWindow.WindowType.frenchWindow)
            {
                width = 2.3f;
            }
            SetSize(new Vector2(width, 0.1f));
            ReShow();
            return;
        }
        public void SetData(DataWindow data, GalbevelDraw2DWall wall)
        {
            m_vWindow = data;
            m_pWall = wall;
            // Centre is the midpoint of the two stored end points, e.g. (1,0) and (3,0) give
            // (2,0); SetPostion also runs the wall magnet on it.
            SetPostion((data.m_vLeftPoint.GetVerctorPoint() + data.m_vRightPoint.GetVerctorPoint()) * 0.5f);
            // Without a wall the rect keeps its prefab size.
            if (m_pWall)
                SetSize(new Vector2(data.GetWidth(), m_pWall.GetThickness()));
            ReShow();
            return;
        }
        public DataWindow GetData()
        {
            // The handles hold the live end points, so their positions are copied into the data
            // before it is handed out.
            m_vWindow.m_vLeftPoint = m_pWindowPointLeft.GetDataPoint();
            m_vWindow.m_vRightPoint = m_pWindowPointRight.GetDataPoint();
          
            return m_vWindow;
        }

        public void SetWidth(float width)
        {
            // All three known types share the 0.1 to 10 range; any other type is not clamped.
            if (m_vWindow.windowType == DataWindow.WindowType.general)
            {
                width = Mathf.Clamp(width, 0.1f, 10f);
            }
            else if (m_vWindow.windowType == DataWindow.WindowType.frenchWindow)
            {
                width = Mathf.Clamp(width, 0.1f, 10f);
            }
            else if (m_vWindow.windowType == DataWindow.WindowType.waveWindow)
            {
                width = Mathf.Clamp(width, 0.1f, 10f);
            }
            //检测门是否到点的边缘
            //1. 找到点所属的墙
            List<GalbevelDraw2DBasePoint> points = m_pWall.GetListPoint();
            // Both handles must sit inside the wall's point list with a neighbour on each side, so
            // index 0 and the last index are rejected; on failure nothing is resized.
            int leftPointIndex = points.FindIndex(p => p == m_pWindowPointLeft);
            if (leftPointIndex < 1 || leftPointIndex >= points.Count - 1)//包括头和尾
            {
                Debug.LogError("逻辑错误");
                return;
            }
            int RightIndex = points.FindIndex(p => p == m_pWindowPointRight);
            if (RightIndex < 1 || RightIndex >= points.Count - 1)//包括头和尾
            {
                Debug.LogError("逻辑错误");
                return;
            }
            //获取离门最近的两个点
            int pLeftIndex = Mathf.Min(leftPointIndex, RightIndex) - 1;
            int pRightIndex = Mathf.Max(leftPointIndex, RightIndex) + 1;
          
            //检测是否把墙重叠了
            if (width > (points[pLeftIndex].GetPostion() - points[pRightIndex].GetPostion()).magnitude)
            {
                width = (points[pLeftIndex].GetPostion() - points[pRightIndex].GetPostion()).magnitude;
            }
            //离点是否太近

            if ((points[pLeftIndex].GetPostion() - m_vPostion).magnitude < width / 2)
            {

                m_vPostion = MiaoMathVector.GetToVector(points[pLeftIndex].GetPostion(), m_vPostion, width / 2);

            }
            else if ((points[pRightIndex].GetPostion() - m_vPostion).magnitude < width / 2)
            {

                m_vPostion = MiaoMathVector.GetToVector(points[pRightIndex].GetPostion(), m_vPostion, width / 2);
            }
            Vector2 size = new Vector2(width, m_pWall.GetThickness());
            // A wall found among the parents overrides the depth taken from m_pWall.
            var wall = GetComponentInParent<GalbevelDraw2DWall>();
            if (wall)
            {
                size.y = wall.GetThickness();
            }
            SetSize(size);
        }

        public void SetHeight(float _height)
        {
            float minH = 0;
            float maxH = 0;
            // The range comes from the config for the window type, and the upper bound is then
            // lowered to the wall height, e.g. a config max of 2.4 and a 2.2 wall give 2.2.
            MiaoDraw2DConfig.GetWindowHightMinMax(out minH, out maxH, m_vWindow.windowType);
            //到墙边缘距离
            if (m_pWall.GetHight() < maxH)
            {
                maxH = m_pWall.GetHight();
            }
            // Only the data changes; nothing on screen is redrawn here.
            m_vWindow.m_fHeight = Mathf.Clamp(_height, minH, maxH);
        }

        public void ShowSize()
        {
            List<GalbevelDraw2DBasePoint> points = new List<GalbevelDraw2DBasePoint>();
            if (!m_pWall)
            {
                Debug.LogError("error: no find belong wall");
                return;
            }
            // The wall's points plus both handles are sorted with SortPoint, and the first four go
            // to the size tool. The wall's own size labels are hidden so the two sets are not
            // shown together.
            points.AddRange(m_pWall.GetPointO());
            points.Add(m_pWindowPointLeft);
            points.Add(m_pWindowPointRight);
            points.Sort(new GalbevelDraw2DBasePoint.SortPoint());
            GalbevelDrawToolShowSize.instance.ShowSize(points[0].GetPostion(), points[1].GetPostion(), points[2].GetPostion(), points[3].GetPostion(), 0.2f);
            m_pWall.HideSize();
        }
        public void HideSize()
        {
            // Restores the wall labels that ShowSize hid.
            GalbevelDrawToolShowSize.instance.HideUI(null);
            if (m_pWall)
                m_pWall.ShowSize();
        }
        public override float GetWidth()
        {
            // Measured from the handles rather than the stored data, so it follows a handle drag
            // at once.
            return (m_pWindowPointLeft.GetPostion()-m_pWindowPointRight.GetPostion()).magnitude;
        }

        public override void FitWallThickness()
        {
            if(!m_pWall)
            {
                return;
            }
            // Uses the width stored in the data, not the handle distance.
            SetSize(new Vector2( m_vWindow.GetWidth(), m_pWall.GetThickness()));
        }


        void SetSize(Vector2 size)
        {
            // Sizes are passed in metres with a factor of 1000, matching sizeDelta values such as
            // thickness * 1000 used in ReShow and SetPostion.
            m_pRectTransfrom.ExSetSizeL(size, 1000);//1米单位
            // The handles go under the mid image with zero offsets, so their anchors in the prefab
            // place them on the resized image.
            GroupPoint();
            RectTransform _temp = m_pWindowPointLeft.GetComponent<RectTransform>();
            if (_temp)
                _temp.anchoredPosition = Vector2.zero;
            _temp = m_pWindowPointRight.GetComponent<RectTransform>();
            if (_temp)
                _temp.anchoredPosition = Vector2.zero;
            ReShow();

        }
        /// <summary>
        /// Moves the handles to the window root, so later size changes of the mid image no longer
        /// move them; GroupPoint undoes this.
        /// </summary>
        public void SeparatePoint()
        {
                m_pWindowPointLeft.transform.SetParent(transform);
                m_pWindowPointRight.transform.SetParent(transform);
        }
        public void GroupPoint()
        {
            m_pWindowPointLeft.transform.SetParent(m_pMidDoor.transform);
            m_pWindowPointRight.transform.SetParent(m_pMidDoor.transform);
        }
        /// <summary>
        /// Returns the handle opposite the given one; a point that is neither handle logs and
        /// returns null.
        /// </summary>
        public MiaoDraw2DWindowPoint GetOtherPoint(MiaoDraw2DWindowPoint point)
        {
            if (m_pWindowPointLeft == point)
            {
                return m_pWindowPointRight;
            }
            else if (m_pWindowPointRight == point)
            {
                return m_pWindowPointLeft;
            }
            Debug.LogError("error:调用错误");
            return null;
        }
        /// <summary>
        /// 调整点时利用
        /// </summary>
        public void SetPostionWithPoint()
        {
            // Used while a handle is dragged: the centre becomes the handles' midpoint and the
            // rect width their distance, e.g. handles at (0,0) and (1.2,0) give centre (0.6,0) and
            // width 1.2.
            var postionLeft = m_pWindowPointLeft.GetPostion();
            var postionRight = m_pWindowPointRight.GetPostion();
            m_vPostion = (postionLeft + postionRight) * 0.5f;
            m_pRectTransfrom.ExSetSizeL(new Vector2((postionLeft - postionRight).magnitude, m_pWall.GetThickness()), 1000);
            // The icon is resized only when one is active, using the same factor of 1000 as the
            // rect.
            if (m_pCurrentShowIcon == null)
            {
                return;
            }
            if (m_pCurrentShowIcon.gameObject.activeInHierarchy)
            {
                m_pCurrentShowIcon.GetComponent<DoorWind.Icon.UIGalbevelDraw2DWinDoorBaseIocn>().
                    SetIconSize((postionLeft - postionRight).magnitude * 1000, m_pWall.GetThickness() * 1000);
            }
        }
        /// <summary>
        /// 是Put方法对象为空表示对象在改动
        /// </summary>
        /// <param name="pos"></param>
        public void SetPostion(Vector2 pos, bool putDown = false)
        {

            // Magnet decides the case: either point-to-point, or point-to-line against a wall,
            // where pos is replaced by the snapped point New.
            MagGalbevelDoor _mag = Magnet.GetMag(pos, this, GalbevelDraw2DManage.s_szGalbevelDraw2DWall);
            // Dropping on a point-to-point snap removes the window and returns to editor mode.
            if (putDown && _mag.mag.Mode == MagMode.P2P)
            {
                //删除
                Delete();
                GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
                return;
            }
            if (_mag.mag.Mode == MagMode.P2L)
            {
                pos = _mag.mag.New;
                if (!_mag.wall)
                {
                    Debug.LogError("error: no find wall");
                    SetModeGeneral();
                }
                else
                {
                    // The rotation follows the wall so the icon lines up with it, and CheckError
                    // then sets general or error mode for the snapped place.
                    transform.rotation = _mag.wall.transform.rotation;

                    CheckError(_mag.wall);
                    if (putDown)
                    {
                        // A drop in error mode deletes the window instead of attaching it.
                        if (m_vMode == ModeEditorWinDoor.error)
                        {
                            Delete();
                            GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
                            return;
                        }

                        // Attaching runs in this order: parent to the wall, release the handles
                        // from the mid image, adopt the wall, set the depth in thousandths from
                        // its thickness, then redraw and save history.
                        transform.SetParent(_mag.wall.transform);
                        SeparatePoint();
                        m_pWall = _mag.wall;
                        m_pRectTransfrom.sizeDelta = new Vector2(m_pRectTransfrom.sizeDelta.x, m_pWall.GetThickness()*1000);

                        ReShow();
                        HistoryManager.Instance.SaveCurrent();
                    }
                }
            }
            // Reached in every case that did not return, so the window follows the pointer even
            // when nothing snapped.
            m_vPostion = pos;
        }
        public override Vector2 GetPostion()
        {
            return m_vPostion;
        }
        public Vector2[] GetPoint()
        {
            Vector2[] p = new Vector2[2];
            p[0] = m_pWindowPointLeft.GetPostion();
            p[1] = m_pWindowPointRight.GetPostion();
            return p;
        }

        public void ChagType(DataWindow.WindowType type)
        {
            // The same type returns before anything is saved to history.
            if (m_vWindow.windowType == type)
            {
                return;
            }
            m_vWindow.windowType = type;
            // Reapplies the width so the new type's clamp and the wall limits take effect; this
            // needs a wall with the handles in its point list.
            SetWidth(GetWidth());
            ReShow();
            HistoryManager.Instance.SaveCurrent();
        }
        public DataWindow.WindowType GetWindowType()
        {
            return m_vWindow.windowType;
        }

        public void ChagRotate()
        {
            // Only wave windows swap their opening side; other types still redraw and save a
            // history entry.
            if (m_vWindow.windowType == DataWindow.WindowType.waveWindow)
            {
                if (m_vWindow.m_vOpenType == DataWindow.OpenType.leftRotate)
                {
                    m_vWindow.m_vOpenType = DataWindow.OpenType.rightRotate;
                }
                else if (m_vWindow.m_vOpenType == DataWindow.OpenType.rightRotate)
                {
                    m_vWindow.m_vOpenType = DataWindow.OpenType.leftRotate;
                }
            }
            ReShow();
            HistoryManager.Instance.SaveCurrent();
        }

        public GalbevelDraw2DWall GetBelongWall()
        {
            return m_pWall;
        }
        RawImage m_pCurrentShowIcon
        {
            get
            {
                // Lazily takes the first active icon in the order French, general, wave left, wave
                // right; if none is active it stays null.
                if (m_pCurrentShowIcon2 == null)
                {
                    if (m_pFrenchWindow.gameObject.activeInHierarchy)
                    {
                        m_pCurrentShowIcon2 = m_pFrenchWindow;
                    }
                    else if (m_pGeneralWindow.gameObject.activeInHierarchy)
                    {
                        m_pCurrentShowIcon2 = m_pGeneralWindow;
                    }
                    else if (m_pWaveLeftOpen.gameObject.activeInHierarchy)
                    {
                        m_pCurrentShowIcon2 = m_pWaveLeftOpen;
                    }
                    else if (m_pWaveRightOpen.gameObject.activeInHierarchy)
                    {
                        m_pCurrentShowIcon2 = m_pWaveRightOpen;
                    }
                }
                return m_pCurrentShowIcon2;
            }
            set
            {
                m_pCurrentShowIcon2 = value;
            }
        }



        void ReShow()
        {
            //先隐藏所有图标
            m_pGeneralWindow.gameObject.SetActive(false);
            m_pFrenchWindow.gameObject.SetActive(false);
            m_pWaveLeftOpen.gameObject.SetActive(false);
            m_pWaveRightOpen.gameObject.SetActive(false);

            Vector2 size;
            // Depth is the wall thickness times 1000, or 100 without a wall, which is the 0.1
            // depth a new window gets.
            if (m_pWall)
            {
                size = new Vector2(m_pRectTransfrom.sizeDelta.x, m_pWall.GetThickness() * 1000);
            }
            else
            {
                size = new Vector2(m_pRectTransfrom.sizeDelta.x, 100);
            }
            if (m_vWindow.windowType == DataWindow.WindowType.general)
            {

                m_pGeneralWindow.gameObject.SetActive(true);
                m_pGeneralWindow.GetComponent<DoorWind.Icon.UIGalbevelDraw2DWinDoorBaseIocn>()
                    .SetIconSize(size.x, size.y);
                m_pCurrentShowIcon = m_pGeneralWindow;
                return;
            }
            else if (m_vWindow.windowType == DataWindow.WindowType.waveWindow)
            {
                // A wave window whose open side is neither rotation shows no icon and keeps the
                // previously cached one.
                if (m_vWindow.m_vOpenType == DataWindow.OpenType.leftRotate)
                {
                    m_pWaveLeftOpen.gameObject.SetActive(true);
                    m_pWaveLeftOpen.GetComponent<DoorWind.Icon.UIGalbevelDraw2DWinDoorBaseIocn>()
                        .SetIconSize(size.x, size.y);

                    m_pCurrentShowIcon = m_pWaveLeftOpen;
                    return;
                }

                else if (m_vWindow.m_vOpenType == DataWindow.OpenType.rightRotate)
                {
                    m_pWaveRightOpen.gameObject.SetActive(true);
                    m_pWaveRightOpen.GetComponent<DoorWind.Icon.UIGalbevelDraw2DWinDoorBaseIocn>()
                        .SetIconSize(size.x, size.y);

                    m_pCurrentShowIcon = m_pWaveRightOpen;
                    return;
                }
            }
            else if (m_vWindow.windowType == DataWindow.WindowType.frenchWindow)
            {

                m_pFrenchWindow.gameObject.SetActive(true);
                m_pCurrentShowIcon = m_pFrenchWindow;
                // Both branches size the icon the same way; without a wall the depth of 100 comes
                // from the size computed above.
                if (m_pWall)
                    m_pFrenchWindow.GetComponent<DoorWind.Icon.UIGalbevelDraw2DWinDoorBaseIocn>()
                        .SetIconSize(size.x, size.y);
                else
                {
                //未关联墙大小应该是一倍
                m_pFrenchWindow.GetComponent<DoorWind.Icon.UIGalbevelDraw2DWinDoorBaseIocn>()
                        .SetIconSize(size.x , size.y);

                }
                return;
            }

        }

        public void Delete()
        {
            // Destroy takes effect after the current frame's update, so HideSize still runs on
            // this object.
            Destroy(gameObject);
            HideSize();
        }
        public void EnableEvent(bool enable)
        {
            // Turning off the raycast target on the mid image lets pointer events pass through it.
            m_pMidDoor.raycastTarget = enable;
        }

        void CheckError(GalbevelDraw2DWall wall)
        {

            // The window's own handles are taken out so only the wall's points remain, and those
            // are read in pairs, each pair being one segment.
            List<GalbevelDraw2DBasePoint> taegetPoints = wall.GetListPoint();
            if (taegetPoints.Contains(m_pWindowPointLeft))
            {
                taegetPoints.Remove(m_pWindowPointLeft);
            }
            if (taegetPoints.Contains(m_pWindowPointRight))
            {
                taegetPoints.Remove(m_pWindowPointRight);
            }
            bool error = false;
            Vector2 windowLeft = m_pWindowPointLeft.GetPostion();
            Vector2 windowRight = m_pWindowPointRight.GetPostion();
            for (int i = 0; i < taegetPoints.Count; i += 2)
            {
                var p1 = taegetPoints[i].GetPostion();
                var p2 = taegetPoints[i + 1].GetPostion();
                // If both end points lie on one segment the window goes to general mode; if no
                // segment holds both it goes to error mode.
                if (IsOnLine(windowLeft, p1, p2) && IsOnLine(windowRight, p1, p2))
                {
                    error = true;
                    break;
                }
            }



            if (error)
            {
                SetModeGeneral();
            }
            else
            {
                SetModeError();
            }
        }


        public void SetModeError()
        {
            // If already in error mode it returns at once, so the icon is not recoloured again.
            if (m_vMode == ModeEditorWinDoor.error)
            {
                return;
            }
            var icon = m_pCurrentShowIcon.GetComponent<DoorWind.Icon.UIGalbevelDraw2DWinDoorBaseIocn>();
            if (!icon)
            {
                Debug.LogError("error: no find icon");
                return;
            }
            icon.SetColorError();
            m_vMode = ModeEditorWinDoor.error;
        }
        public void SetModeSelect()
        {
            // Shows the handles and size labels, colours the icon for selection, and starts
            // listening for ClosePopUIForm so a closing pop-up form drops the selection.
            m_pWindowPointLeft.gameObject.SetActive(true);
            m_pWindowPointRight.gameObject.SetActive(true);
            ShowSize();
            var icon = m_pCurrentShowIcon.GetComponent<DoorWind.Icon.UIGalbevelDraw2DWinDoorBaseIocn>();
            if (!icon)
            {
                Debug.LogError("error: no find icon");
                return;
            }
            icon.SetColorSelect();
            m_vMode = ModeEditorWinDoor.select;
            Register();
        }
        /// <summary>
        /// The object parameter lets this method serve directly as the ClosePopUIForm callback.
        /// </summary>
        public void SetModeGeneral(object obj = null)
        {
            if (m_vMode == ModeEditorWinDoor.general)
            {
                return;
            }
            // When disabled through EnableFrameWorkEvent(false), neither the handles nor the
            // colour change.
            if (!m_bEffectiveEvent)
            {
                return;
            }
            m_pWindowPointLeft.gameObject.SetActive(false);
            m_pWindowPointRight.gameObject.SetActive(false);
            HideSize();
            var icon = m_pCurrentShowIcon.GetComponent<DoorWind.Icon.UIGalbevelDraw2DWinDoorBaseIocn>();
            if (!icon)
            {
                Debug.LogError("error: no find icon");
                return;
            }
            icon.SetColorDef();
            m_vMode = ModeEditorWinDoor.general;
            // Stops listening once deselected, pairing with Register in SetModeSelect.
            Unregister();
        }

        /// <summary>
        /// 设置是否与外部消息关联
        /// </summary>
        /// <param name="enable"></param>
        public void EnableFrameWorkEvent(bool enable)
        {
            m_bEffectiveEvent = enable;
        }
        public void Unregister()
        {
            // Both Register and Unregister re-enable the flag that EnableFrameWorkEvent sets.
            m_bEffectiveEvent = true;
            PelteVio.UnregisterEvent("ClosePopUIForm", SetModeGeneral);
        }
        public void Register()
        {
            m_bEffectiveEvent = true;

            PelteVio.RegisterEvent("ClosePopUIForm", SetModeGeneral);
        }

    }





}
