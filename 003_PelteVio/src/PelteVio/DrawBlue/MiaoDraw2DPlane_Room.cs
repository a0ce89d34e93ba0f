/*
 * Draws a rectangular room as four wall points and four walls, driven by
 * GalbevelDraw2DManage.modeDrawRoom. A left press in state no or drawend creates the corners and
 * walls, places m_pLTPoint at the press and sets drawstart. Each managed update then drags
 * m_pRBPoint to the cursor through a SetPostion overload that also receives every wall and corner.
 * A second left press either discards a zero-size room or links, commits and checks it, then saves
 * history. A right press cancels drawing or leaves for editor mode, and the fields carry the room
 * between these calls.
 */
using UnityEngine;
using PelteVio.DrawBlue;
using UnityEngine.EventSystems;
using PelteVio.DrawBlue.SaveJson;
using System.Collections.Generic;
using PelteVio.DrawBlue.Logic;
using PelteVio.Manager.Update;

namespace PelteVio.DrawBlue
{
    public class MiaoDraw2DPlane_Room : FrameWorkBoxUpdateBase, IPointerUpHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        // Use this for initialization
        public static MiaoDraw2DPlane_Room s_instance;
        public static MiaoDraw2DPlane_Room instance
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
        void Awake()
        {
            s_instance = this;
        }
        /// <summary>
        /// m_pLTPoint is fixed at the first press and m_pRBPoint follows the cursor; m_pLBPoint and
        /// m_pRTPoint are never positioned directly in this class, only passed to the
        /// multi-argument SetPostion.
        /// </summary>
        private GalbevelDraw2DWallPoint m_pLTPoint;
        private GalbevelDraw2DWallPoint m_pLBPoint;
        private GalbevelDraw2DWallPoint m_pRTPoint;
        private GalbevelDraw2DWallPoint m_pRBPoint;
        private GalbevelDraw2DWall m_pDrawLine;
        private GalbevelDraw2DWall m_pDrawLineT;
        private GalbevelDraw2DWall m_pDrawLineR;
        private GalbevelDraw2DWall m_pDrawLineB;
        private GalbevelDraw2DWall m_pDrawLineL;


        public override void ManagedUpdate()
        {
            // drawstart lasts one update: it becomes drawing and the first Drawing call happens in
            // the same frame.
            if (GalbevelDraw2DManage.modeDrawRoom == ModeDrawRoom.drawstart)
            {
                GalbevelDraw2DManage.modeDrawRoom = ModeDrawRoom.drawing;
                Drawing();
            }
            else if (GalbevelDraw2DManage.modeDrawRoom == ModeDrawRoom.drawing)
            {
                Drawing();
            }
            if (MiaoDraw2DConfig.adsorbent)
            {
                ShowAdsorptionPoint();
            }
        }

        /// <summary>
        /// Clearing s_instance makes instance report a missing plane after destruction instead of
        /// returning this object.
        /// </summary>
        void OnDestroy()
        {
            s_instance = null;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.pointerId == PointerInputModule.kMouseLeftId)
            {
                // Accepting drawend as well as no lets the user start room after room without
                // going back to editor mode.
                if (GalbevelDraw2DManage.modeDrawRoom == ModeDrawRoom.no || GalbevelDraw2DManage.modeDrawRoom == ModeDrawRoom.drawend)
                {
                    GalbevelDraw2DManage.modeDrawRoom = ModeDrawRoom.drawstart;
                    var pos = eventData.ExSceenToCanvas();
                    // 1创建出四个角落添加出四条边将点和边关联组合
                    m_pLTPoint = GalbevelDraw2DWallPoint.Create();
                    m_pLBPoint = GalbevelDraw2DWallPoint.Create();
                    m_pRTPoint = GalbevelDraw2DWallPoint.Create();
                    m_pRBPoint = GalbevelDraw2DWallPoint.Create();
                    m_pDrawLineT = GalbevelDraw2DWall.Create();
                    m_pDrawLineL = GalbevelDraw2DWall.Create();
                    m_pDrawLineR = GalbevelDraw2DWall.Create();
                    m_pDrawLineB = GalbevelDraw2DWall.Create();

                    // Each wall joins two corners, so the four sides share their endpoints: T
                    // joins LT and RT, L joins LT and LB, B joins LB and RB, R joins RT and RB.
                    m_pDrawLineT.SetLinkWithPoint(m_pLTPoint, m_pRTPoint);
                    m_pDrawLineL.SetLinkWithPoint(m_pLTPoint, m_pLBPoint);
                    m_pDrawLineB.SetLinkWithPoint(m_pLBPoint, m_pRBPoint);
                    m_pDrawLineR.SetLinkWithPoint(m_pRTPoint, m_pRBPoint);
                    
                    m_pDrawLineT.SetStateDraw();
                    m_pDrawLineL.SetStateDraw();
                    m_pDrawLineB.SetStateDraw();
                    m_pDrawLineR.SetStateDraw();
                    
                    // 设置当前点的位置是否吸附
                    m_pLTPoint.SetPostion(pos, MiaoDraw2DConfig.adsorbent);
                    // 添加关联关系
                    if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2P)
                    {
                        // The snap result held in MiaoDraw2DConfig.s_mag decides how the first
                        // corner joins existing geometry. In P2P the moving point is replaced by
                        // the point it snapped to. In P2LX, P2LY and P2L the moving point is
                        // inserted into the snapped wall. Any other mode adds no link.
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
                    // The opposite corner starts on the same spot without snapping, so the room
                    // has zero size until the next update drags it.
                    m_pRBPoint.SetPostion(pos, false);
                }
                else if (GalbevelDraw2DManage.modeDrawRoom == ModeDrawRoom.drawing)
                {
                    // A second press where both corners count as the same point by
                    // Magnet.IsSamePoint would give an empty room, so its four walls are deleted
                    // instead of committed.
                    if (Magnet.IsSamePoint(m_pLTPoint.GetPostion(), m_pRBPoint.GetPostion()))
                    {
                        m_pDrawLineB.Delete();
                        m_pDrawLineL.Delete();
                        m_pDrawLineR.Delete();
                        m_pDrawLineT.Delete();
                    }
                    else
                    {
                        if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2P)
                        {
                            // Same linking rule as at the start, now applied to the corner that
                            // followed the cursor.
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
                        // All four walls are marked finished before the four corners and four
                        // walls are passed as lists to the MiaoDraw2DWall_Point checks.
                        m_pDrawLineB.SetStateDrawOk();
                        m_pDrawLineL.SetStateDrawOk();
                        m_pDrawLineR.SetStateDrawOk();
                        m_pDrawLineT.SetStateDrawOk();

                        MiaoDraw2DWall_Point.CheckWallPoint(new List<GalbevelDraw2DWallPoint>() { m_pLTPoint, m_pLBPoint, m_pRBPoint, m_pRTPoint });
                        MiaoDraw2DWall_Point.CheckWallSegment(new List<GalbevelDraw2DWall>() { m_pDrawLineB, m_pDrawLineL, m_pDrawLineR, m_pDrawLineT });
                    }
                    // drawend is set in both branches, and a history snapshot is taken even when
                    // the room was discarded.
                    GalbevelDraw2DManage.modeDrawRoom = ModeDrawRoom.drawend;
                    HistoryManager.Instance.SaveCurrent();                    
                }
            }
            // Right button: while drawing it cancels by deleting the four walls and resetting to
            // no; while idle or after a finished room it exits to editor mode.
            if (eventData.pointerId == PointerInputModule.kMouseRightId)
            {
                if (GalbevelDraw2DManage.modeDrawRoom == ModeDrawRoom.drawing)
                {
                    GalbevelDraw2DManage.modeDrawRoom = ModeDrawRoom.no;
                    m_pDrawLineT.Delete();
                    m_pDrawLineL.Delete();
                    m_pDrawLineB.Delete();
                    m_pDrawLineR.Delete();
                }
                else if (GalbevelDraw2DManage.modeDrawRoom == ModeDrawRoom.no || GalbevelDraw2DManage.modeDrawRoom == ModeDrawRoom.drawend)
                {
                    GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
                }
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }
        public void OnBeginDrag(PointerEventData eventData)
        {
        }
        public void OnDrag(PointerEventData eventData)
        {
        }
        public void OnEndDrag(PointerEventData eventData)
        {
        }
        /// <summary>
        /// Called every update while drawing. The cursor is converted to canvas space, and the
        /// overload receives the walls T, L, B, R, then the corners LT, LB, RT, RB, then the
        /// snapping flag.
        /// </summary>
        public void Drawing()
        {
            m_pRBPoint.SetPostion(Input.mousePosition.SceenToCanvas(), m_pDrawLineT, m_pDrawLineL, m_pDrawLineB, m_pDrawLineR, m_pLTPoint, m_pLBPoint, m_pRTPoint, m_pRBPoint, MiaoDraw2DConfig.adsorbent);
        }

        public void ShowAdsorptionPoint()
        {
        }
    }
}
