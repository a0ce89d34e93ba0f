/*
 * A drag handle at one end of a window on a wall. A press records the wall points on either side
 * of this handle as left and right limits, plus the window's other end. Each drag step projects
 * the pointer onto the left–right line and keeps the window length, measured from the other end,
 * between 0.1 and 10. The handle moves only if the result stays strictly between the limits, and
 * then the window repositions itself and shows its size. The drag handlers rely on the fields set
 * on press.
 */
using PelteVio.Math;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PelteVio.DrawBlue
{
    public class MiaoDraw2DWindowPoint : GalbevelDraw2DBasePoint, IPointerDownHandler,
        IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        [SerializeField]
        private Image m_pImage;
        [SerializeField]
        private RectTransform m_pRectTransfrom;
        [SerializeField]
        private GalbevelDraw2DWindow m_pWindow;

        /// <summary>
        /// Left and right are the neighbouring wall points and other is the opposite window end,
        /// all recorded on pointer down.
        /// </summary>
        private Vector2 left;
        private Vector2 right;
        private Vector2 other;

        /// <summary>
        /// False when the press found no wall, or found this handle at either end of the wall's
        /// point list or not in it.
        /// </summary>
        private bool m_bGetPoint;

        /// <summary>
        /// Reads and writes both pass through ExPrecision3, so stored positions and targets share
        /// one form and can be compared directly.
        /// </summary>
        private Vector2 m_vPostion
        {
            get
            {
                return m_pRectTransfrom.position.ExPrecision3();
            }
            set
            {
                m_pRectTransfrom.position = value.ExPrecision3();
            }
        }

        #region Public

        public override Vector2 GetPostion()
        {
            return m_vPostion;
        }

        /// <summary>
        /// With raycastTarget off, the image ignores pointer hits, so this handle gets no press or
        /// drag events.
        /// </summary>
        public void EnableEvent(bool enable)
        {
            m_pImage.raycastTarget = enable;
        }

        #endregion

        #region GetPoint 获取左右端点限制坐标

        public DataPoint GetDataPoint()
        {
            DataPoint point = new DataPoint();
            Vector2 p = m_vPostion;
            // Projects onto the whole wall line from its start point to its end point, not onto
            // the neighbour limits.
            p = Magnet.GetVerPoint(m_pWindow.GetBelongWall().m_pStartPoint.GetPostion(),
                m_pWindow.GetBelongWall().m_pEndPoint.GetPostion(),
                p);
            point.SetPoint(p);
            return point;
        }

        private bool GetPoint()
        {
            var belongWall = m_pWindow.GetBelongWall();
            if (!belongWall)
            {
                Debug.LogError("error: 获取墙体对象失败");
                return false;
            }
            // The other end is recorded even when the method later returns false.
            other = m_pWindow.GetOtherPoint(this).GetPostion();
            List<GalbevelDraw2DBasePoint> points = belongWall.GetListPoint();
            // For a list [start, p, q, end] with this handle as p, index is 1, so left is start
            // and right is q; an index of 0, of the last item or of -1 returns false.
            int index = points.FindIndex(0, p => p == this);
            if (index > 0 && index < (points.Count - 1))
            {
                left = points[index - 1].GetPostion();
                right = points[index + 1].GetPostion();
				return true;
            }
            return false;
        }
        #endregion


        #region SetPostion

        public void SetPostion(Vector2 pos)
        {
            if (!m_bGetPoint)
            {
                Debug.LogError("error: 逻辑错误，未获取到左右限制端点坐标");
                return;
            }
            // Moves the pointer onto the line through the two neighbour points.
            pos = Magnet.GetVerPoint(left, right, pos);

            // Rejects points off the segment and points that land exactly on a neighbour.
            if (!Magnet.IsOnLine(pos, left, right) || pos == left || pos == right)
            {
                return;
            }

            // Distance from the opposite end, which is the window's length.
            float dis = (other - pos).magnitude;
            if (m_pWindow.GetWindowType() == DataWindow.WindowType.general)
            {
                dis = Mathf.Clamp(dis, 0.1f, 10f);
            }
            else if (m_pWindow.GetWindowType() == DataWindow.WindowType.waveWindow)
            {
                dis = Mathf.Clamp(dis, 0.1f, 10f);
            }
            else if (m_pWindow.GetWindowType() == DataWindow.WindowType.frenchWindow)
            {
                dis = Mathf.Clamp(dis, 0.1f, 10f);
            }
            else
            {
                // Any other window type is logged, and dis stays unclamped.
                Debug.LogError("error: " + m_pWindow.GetWindowType());
            }
            // Builds the target from the other end, the projected point and the clamped length, in
            // the same ExPrecision3 form as m_vPostion.
            Vector2 target = MiaoMathVector.GetToVector(other, pos, dis).ExPrecision3();
            // The clamped length can push the target back outside the neighbours, so the test is
            // repeated.
            if (!Magnet.IsOnLine(target, left, right) || target == left || target == right)
            {
                return;
            }
            m_vPostion = target;
            // The handle moves first, so the window rebuilds from its new point before showing its
            // size.
            m_pWindow.SetPostionWithPoint();
            m_pWindow.ShowSize();
        }

        #endregion

        #region IPointerDownHandler

        public void OnPointerDown(PointerEventData eventData)
        {
            GalbevelDraw2DWindow.current = m_pWindow;
            // Limits are taken once per press, so any point that moves during the drag is not seen
            // until the next press.
            m_bGetPoint = GetPoint();
        }

        #endregion

        #region IBeginDragHandler, IEndDragHandler, IDragHandler

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Frame events stay off for the whole drag and are turned back on in OnEndDrag.
            m_pWindow.EnableFrameWorkEvent(false);
            SetPostion(eventData.ExSceenToCanvas());
            GalbevelDrawEditorExtension.HideEditorMenu();
        }

        public void OnDrag(PointerEventData eventData)
        {
            SetPostion(eventData.ExSceenToCanvas());
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            m_pWindow.EnableFrameWorkEvent(true);
            SetPostion(eventData.ExSceenToCanvas());
        }

        #endregion

    }
}
