/*
 * Handles drags on a wall point. In wall-drawing mode every drag event is forwarded to the plane
 * view and nothing else happens. In editor mode, left-mouse drags move the point to the pointer's
 * canvas position with MiaoDraw2DConfig.adsorbent. When JSON saving is on and the point has
 * exactly one linked wall, that wall's other end is passed along as well. Drag start also marks
 * the linked walls as drawing and hides the size UI. Drag end applies the snap mode, checks the
 * wall segments, refreshes rooms and redraws the linked walls.
 */
using PelteVio.DrawBlue.Logic;
using PelteVio.DrawBlue.SaveJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PelteVio.DrawBlue.WallPoint.Event
{
    public class GalbevelDraw2DWallPointEvent : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IEventSystemHandler, IPointerEnterHandler
    {

        [SerializeField] private GalbevelDraw2DWallPoint m_pPoint;
        public void OnPointerEnter(PointerEventData eventData)
        {
        }
        public void OnPointerDown(PointerEventData eventData)
        {
        }
        /// <summary>
        /// The point is already moved at drag start, so it jumps to the pointer before the first
        /// OnDrag.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (GalbevelDraw2DManage.modeSum == ModeSum.drawWall)
            {
                GalbevelDraw2DPlane_View.instance.OnBeginDrag(eventData);
                return;
            }
            // In Unity's pointer data, -1 is the left mouse button, so right or middle drags and
            // touches (ids 0 and up) are ignored.
            if (eventData.pointerId == -1)
            {
                if (GalbevelDraw2DManage.modeSum == ModeSum.editor)
                {
                    if (MiaoDrawJsonConfig.s_bJsonSave)
                    {
                        List<GalbevelDraw2DWall> walls = m_pPoint.GetLinkWall();
                        // Only a point with exactly one linked wall passes that wall's other end.
                        // Points with zero or several links use the two-argument call.
                        if (walls.Count == 1)
                        {
                            m_pPoint.SetPostion(eventData.ExSceenToCanvas(), MiaoDraw2DConfig.adsorbent,walls[0].GetOtherPoint(m_pPoint));

                        }
                        else
                        {
                            m_pPoint.SetPostion(eventData.ExSceenToCanvas(), MiaoDraw2DConfig.adsorbent);

                        }
                    }
                    else
                    {
                        m_pPoint.SetPostion(eventData.ExSceenToCanvas(), MiaoDraw2DConfig.adsorbent);
                    }
                    // This runs after positioning and only once per drag. OnDrag does not repeat
                    // it.
                    m_pPoint.SetLinkWallDrawing();
                    GalbevelDrawToolShowSize.instance.HideUI();
                }
            }
        }
        /// <summary>
        /// This repeats OnBeginDrag's positioning on every move, without marking the walls as
        /// drawing or hiding the size UI.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (GalbevelDraw2DManage.modeSum == ModeSum.drawWall)
            {
                GalbevelDraw2DPlane_View.instance.OnDrag(eventData);
                return;
            }
            if (eventData.pointerId == -1)
            {
                if (GalbevelDraw2DManage.modeSum == ModeSum.editor)
                {
                    if (MiaoDrawJsonConfig.s_bJsonSave)
                    {
                        List<GalbevelDraw2DWall> walls = m_pPoint.GetLinkWall();
                        if (walls.Count == 1)
                        {
                            m_pPoint.SetPostion(eventData.ExSceenToCanvas(), MiaoDraw2DConfig.adsorbent, walls[0].GetOtherPoint(m_pPoint));
                        }
                        else
                        {
                            m_pPoint.SetPostion(eventData.ExSceenToCanvas(), MiaoDraw2DConfig.adsorbent);
                        }
                    }
                    else
                    {
                        m_pPoint.SetPostion(eventData.ExSceenToCanvas(), MiaoDraw2DConfig.adsorbent);
                    }
                }


            }
        }
        /// <summary>
        /// On release, the point is merged or inserted according to the last snap result in
        /// MiaoDraw2DConfig.s_mag.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            if (GalbevelDraw2DManage.modeSum == ModeSum.drawWall)
            {
                GalbevelDraw2DPlane_View.instance.OnEndDrag(eventData);
                return;
            }
            if (eventData.pointerId == -1)
            {
                if (GalbevelDraw2DManage.modeSum == ModeSum.editor)
                {
                    // The linked walls are read before the merge or insert below changes the
                    // point.
                    List<GalbevelDraw2DWall> walls = m_pPoint.GetLinkWall();

                    if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2P)
                    {
                        // In P2P mode the point is positioned once more and then replaced by the
                        // snapped point. Any exception is only logged, and the segment check and
                        // refresh below still run.
                        try
                        {
                            m_pPoint.SetPostion(eventData.ExSceenToCanvas(), MiaoDraw2DConfig.adsorbent);
                            MiaoDraw2DConfig.s_mag.movePoint.ReplacePoint(MiaoDraw2DConfig.s_mag.point);
                        }
                        catch
                        {
                            Debug.LogError("error");
                        }
                    }
                    else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2LX)
                    {
                        // P2LX, P2LY and P2L all insert the moving point into the snapped wall.
                        // Any other mode leaves the point where the last drag placed it.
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


                    // This runs whatever the snap mode was: segments are checked first, then rooms
                    // are refreshed, then the linked walls are redrawn.
                    MiaoDraw2DWall_Point.CheckWallSegment(walls);
                    GalbevelDraw2DManage.RefRoom();
                    m_pPoint.ReDrawLinkWall();
                }
            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
