/*
 * Draws chains of straight walls driven by GalbevelDraw2DManage.modeDrawWall. A left press in
 * state no or drawend creates two points and a wall linking them, snaps the start point, and sets
 * drawstart. Managed updates then move the end point to the cursor. Each further left press
 * commits the current wall, checks it, saves history and at once begins a new wall from the old
 * end point, so walls chain until a right press cancels the unfinished one. The three point and
 * wall fields hold the wall in progress between calls.
 */
using UnityEngine;
using PelteVio.DrawBlue;
using UnityEngine.EventSystems;
using PelteVio.DrawBlue.SaveJson;
using PelteVio.DrawBlue.Logic;
using PelteVio.Manager.Update;

namespace PelteVio.DrawBlue
{
    public class MiaoDraw2DPlane_Wall : FrameWorkBoxUpdateBase, IPointerDownHandler
    {
        // Use this for initialization
        public static MiaoDraw2DPlane_Wall s_instance;
        public static MiaoDraw2DPlane_Wall instance
        {
            get
            {
                if (s_instance)
                {
                    return s_instance;
                }
                Debuger.LogError("error: found no instance of MiaoDrawPlane");
                return null;
            }
        }

        /// <summary>
        /// The canvas lookup is lazy: the first read searches the parents and caches the result,
        /// and a null result is searched again on later reads.
        /// </summary>
        private Canvas m_pcanvas;
        public Canvas getCanvas
        {
            get
            {
                if (m_pcanvas != null)
                {
                    return m_pcanvas;
                }
                return m_pcanvas = GetComponentInParent<Canvas>();
            }
        }

        void Awake()
        {
            s_instance = this;
        }

        /// <summary>
        /// After each commit the old end point becomes the next start, so consecutive walls share
        /// one point object.
        /// </summary>
        private GalbevelDraw2DWallPoint m_pStartPoint;
        private GalbevelDraw2DWallPoint m_pEndPoint;
        private GalbevelDraw2DWall m_pDrawLine;
        public override void ManagedUpdate()
        {
            // drawstart becomes drawing on the next update, which also moves the end point once.
            if (GalbevelDraw2DManage.modeDrawWall == ModeDrawWall.drawstart)
            {
                GalbevelDraw2DManage.modeDrawWall = ModeDrawWall.drawing;
                Drawing();
            }
            else if (GalbevelDraw2DManage.modeDrawWall == ModeDrawWall.drawing)
            {
                Drawing();
            }
            if (MiaoDraw2DConfig.adsorbent)
            {
                ShowAdsorptionPoint();
            }
        }

        void OnDestroy()
        {
            s_instance = null;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                // Accepting drawend as well as no lets a new chain start without going back to
                // editor mode.
                if (GalbevelDraw2DManage.modeDrawWall == ModeDrawWall.no || GalbevelDraw2DManage.modeDrawWall == ModeDrawWall.drawend)
                {
                    GalbevelDraw2DManage.modeDrawWall = ModeDrawWall.drawstart;
                    var pos = eventData.ExSceenToCanvas();
                    m_pStartPoint = GalbevelDraw2DWallPoint.Create();
                    m_pEndPoint = GalbevelDraw2DWallPoint.Create();
                    m_pDrawLine = GalbevelDraw2DWall.Create();
                    m_pDrawLine.SetLinkWithPoint(m_pStartPoint, m_pEndPoint);
                    m_pDrawLine.SetStateDraw();
                    // 设置当前点的位置是否吸附
                    m_pStartPoint.SetPostion(pos, MiaoDraw2DConfig.adsorbent);
                    // 添加关联关系
                    if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2P)
                    {
                        // Same linking rule as the room plane. P2P replaces the moving point by
                        // the snapped point, and P2LX, P2LY and P2L insert it into the snapped
                        // wall.
                        MiaoDraw2DConfig.s_mag.movePoint.ReplacePoint(MiaoDraw2DConfig.s_mag.point);
                    }
                    else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2LX)
                    {
                        MiaoDraw2DConfig.s_mag.wall.InsertPoint(MiaoDraw2DConfig.s_mag.movePoint);
                    }
                    else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2LY)
                    {
                        MiaoDraw2DConfig.s_mag.wall.InsertPoint(MiaoDraw2DConfig.s_mag.movePoint);
                    }
                    else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2L)
                    {
                        MiaoDraw2DConfig.s_mag.wall.InsertPoint(MiaoDraw2DConfig.s_mag.movePoint);
                    }
                    // The end point begins on the start spot without snapping; Drawing moves it on
                    // the next update.
                    m_pEndPoint.SetPostion(pos, false);
                }
                else if (GalbevelDraw2DManage.modeDrawWall == ModeDrawWall.drawing)
                {
                    // The press position is kept so the follow-on wall's end point can be placed
                    // there after the commit.
                    var pos = eventData.ExSceenToCanvas();

                    if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2P)
                    {
                        // The committed end point is linked to existing geometry by the same rule
                        // as the start point.
                        MiaoDraw2DConfig.s_mag.movePoint.ReplacePoint(MiaoDraw2DConfig.s_mag.point);
                    }
                    else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2LX)
                    {
                        MiaoDraw2DConfig.s_mag.wall.InsertPoint(MiaoDraw2DConfig.s_mag.movePoint);
                    }
                    else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2LY)
                    {
                        MiaoDraw2DConfig.s_mag.wall.InsertPoint(MiaoDraw2DConfig.s_mag.movePoint);
                    }
                    else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2L)
                    {
                        MiaoDraw2DConfig.s_mag.wall.InsertPoint(MiaoDraw2DConfig.s_mag.movePoint);
                    }
                    m_pDrawLine.SetStateDrawOk();
                    // Only the one new wall is checked, through the single-wall overload.
                    MiaoDraw2DWall_Point.CheckWallSegment(m_pDrawLine);

                    // drawend is short-lived here: drawstart is set later in the same call, so the
                    // chain goes on without another press.
                    GalbevelDraw2DManage.modeDrawWall = ModeDrawWall.drawend;

                    // 保存当前墙体
                    HistoryManager.Instance.SaveCurrent();

                    // The snapshot was taken above, before the follow-on wall and its end point
                    // exist.
                    m_pStartPoint = m_pEndPoint;
                    m_pEndPoint = GalbevelDraw2DWallPoint.Create();
                    m_pDrawLine = GalbevelDraw2DWall.Create();
                    m_pDrawLine.SetStateDraw();
                    m_pDrawLine.SetLinkWithPoint(m_pStartPoint, m_pEndPoint);

                    if (MiaoDrawJsonConfig.s_bJsonSave)
                    {
                        // With s_bJsonSave set, the start point is passed as well and s_fWallAdd
                        // is reset to 0; otherwise only the position and snapping flag are used.
                        m_pEndPoint.SetPostion(pos, MiaoDraw2DConfig.adsorbent, m_pStartPoint);
                        MiaoDrawJsonConfig.s_fWallAdd = 0;
                    }
                    else
                    {
                        m_pEndPoint.SetPostion(pos, MiaoDraw2DConfig.adsorbent);
                    }

                    GalbevelDraw2DManage.modeDrawWall = ModeDrawWall.drawstart;
                    Debug.Log("Draw Line End!!");
                }
            }
            // A right press while drawing deletes only the unfinished wall, leaves committed walls
            // in place and then calls RefWall. A right press in state no exits to editor mode.
            if (eventData.pointerId == PointerInputModule.kMouseRightId)
            {
                if (GalbevelDraw2DManage.modeDrawWall == ModeDrawWall.drawing)
                {
                    GalbevelDraw2DManage.modeDrawWall = ModeDrawWall.no;
                    m_pDrawLine.Delete();
                    GalbevelDraw2DManage.RefWall();
                }
                else if (GalbevelDraw2DManage.modeDrawWall == ModeDrawWall.no)
                {
                    GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
                }
            }
        }

        /// <summary>
        /// Runs every update while drawing. The extra start-point argument is passed only when
        /// MiaoDrawJsonConfig.s_bJsonSave is set, the same choice made after a commit.
        /// </summary>
        public void Drawing()
        {
            /*计算出终点并设终点置在画面鼠标点击位置的最近点。如果在水平或垂直线上，那么再将终点设置在线上，并锁定水平还是垂直*/
            if (MiaoDrawJsonConfig.s_bJsonSave)
            {
                m_pEndPoint.SetPostion(Input.mousePosition.SceenToCanvas(), MiaoDraw2DConfig.adsorbent, m_pStartPoint);
            }
            else
            {
                m_pEndPoint.SetPostion(Input.mousePosition.SceenToCanvas(), MiaoDraw2DConfig.adsorbent);
            }
        }

        public void ShowAdsorptionPoint()
        {
        }


    }
}
