/*
 * Provides a draggable handle for one end of a door that lies on a wall. Pressing the handle marks
 * its door as current. It also caches the positions of the wall points on either side of the
 * handle and of the door's other end. Each drag event then passes the pointer's canvas position to
 * SetPostion. SetPostion keeps the handle strictly between the cached neighbours and limits the
 * door width by door type before it moves the door and its size display. The cache is valid from
 * OnPointerDown until OnEndDrag, which also saves a history snapshot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PelteVio.Math;
using UnityEngine.EventSystems;
using Point3d = RaltaRel.Common.Point3d;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 门端点
    /// </summary>
    public class GalbevelDraw2DDoorPoint : GalbevelDraw2DBasePoint, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        [SerializeField]
        private Image m_pImage;
        [SerializeField]
        private RectTransform m_pRectTransfrom;

        [SerializeField]
        private GalbevelDraw2DDoor m_pDoor;

        /// <summary>
        /// Reads and writes the RectTransform's world position, passing it through ExPrecision3 in
        /// both directions.
        /// </summary>
        Vector2 m_vPostion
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

        public override Vector2 GetPostion()
        {
            return m_vPostion;
        }

        /// <summary>
        /// With raycastTarget off, the image receives no pointer hits, so the handle cannot be
        /// pressed or dragged.
        /// </summary>
        public void EnableEvent(bool enable)
        {
            m_pImage.raycastTarget = enable;
        }
        /// <summary>
        /// 获取该端点的数据
        /// </summary>
        /// <returns></returns>
        public DataPoint GetDataPoint()
        {
            DataPoint data = new DataPoint();
            var pos = m_vPostion;
            // The stored point is not the raw handle position but the result of Magnet.GetVerPoint
            // with the owning wall's start and end points; unlike GetPoint, this method does not
            // check that the wall exists.
            pos = Magnet.GetVerPoint(m_pDoor.GetBelongWall().m_pStartPoint.GetPostion(), m_pDoor.GetBelongWall().m_pEndPoint.GetPostion(), pos);
            data.SetPoint(pos);
            return data;
        }

        public Text _PosX;

        /// <summary>
        /// Neighbour positions on the wall and the door's other end, filled by GetPoint and read by
        /// SetPostion.
        /// </summary>
        Vector2 left;
        Vector2 right;
        Vector2 other;

        /// <summary>
        /// True only between a successful GetPoint on pointer down and the end of the drag.
        /// </summary>
        bool m_bGetPoint;
        /// <summary>
        /// 获取两边端点
        /// </summary>
        bool GetPoint()
        {
            GalbevelDraw2DWall belongWall = m_pDoor.GetBelongWall();
            if(!belongWall)
            {
                Debug.LogError("error: 获取墙体对象失败");
                return false;
            }
            // other is updated even when the method later returns false.
            other = m_pDoor.GetOtherPoint(this).GetPostion();

            List<GalbevelDraw2DBasePoint> pointList = belongWall.GetListPoint();
            // Neighbours exist only for an interior entry: index 0, the last index, and -1 (handle
            // not in the wall's list) all return false, so SetPostion will not move the handle.
            int index = pointList.FindIndex((p) => p == this);
            if (index > 0 && index < pointList.Count-1)
            {
                left = pointList[index - 1].GetPostion();
                right = pointList[index + 1].GetPostion();
                return true;
            }
            return false;
        }

        public void SetPostion(Vector2 pos)
        {
            // Without cached neighbours (no preceding press, or the handle is an end point of the
            // wall) the call only logs and leaves the handle in place.
            if (!m_bGetPoint)
            {
                Debug.LogError("error: 逻辑错误，未获取到左右限制端点坐标");
                return;
            }
            pos = Magnet.GetVerPoint(left, right, pos);
            // A position off the segment between the neighbours, or exactly on one of them, leaves
            // the handle where it was.
            if (!Magnet.IsOnLine(pos, left, right) || pos == left || pos == right)
            {
                
                return;
            }
          
            // length is the proposed door width. Single, double and push doors clamp it to 0.1..10
            // and holes to 1.2..100, so a hole dragged to 0.5 from its other end becomes 1.2 and a
            // single door dragged to 12 becomes 10; other types are logged and left unclamped.
            float length = (other - pos).magnitude;
            
            //单门、上下窗
            if (m_pDoor.GetDoorType()== DataDoor.DoorType.onerotate)
            {
                length = Mathf.Clamp(length, 0.1f, 10f);
            }
            else if(m_pDoor.GetDoorType()==DataDoor.DoorType.tworotatte)
            {
                length = Mathf.Clamp(length, 0.1f, 10f);
            }
            else if (m_pDoor.GetDoorType() == DataDoor.DoorType.pash)
            {
                length = Mathf.Clamp(length, 0.1f, 10f);

            }
            else if (m_pDoor.GetDoorType() == DataDoor.DoorType.hole)
            {
                length = Mathf.Clamp(length, 1.2f, 100f);
            }
            else
            {
                Debug.LogError("error: " + m_pDoor.GetDoorType());
            }

            // The target comes from MiaoMathVector.GetToVector using the other end, the projected
            // position and the clamped length, and is checked against the neighbours again because
            // it can differ from pos.
            Vector2 target = MiaoMathVector.GetToVector(other, pos, length).ExPrecision3();
            if (!Magnet.IsOnLine(target, left, right) || target == left || target == right)
            {
                return;
            }
            // The handle moves first so that the door can then reposition itself from its end
            // points.
            m_vPostion = target;
            m_pDoor.SetPostionWithPoint();
            m_pDoor.ShowSize();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // The cache is filled on press rather than on drag start, so the neighbours reflect
            // the wall as it was before this drag.
            GalbevelDraw2DDoor.current = m_pDoor;
            m_bGetPoint = GetPoint();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // The door's framework events stay disabled for the whole drag and are re-enabled in
            // OnEndDrag.
            m_pDoor.EnableFrameWorkEvent(false);
            //判断是否在左右端点之间覆盖位置,覆盖外，退回上一位置
            SetPostion(eventData.ExSceenToCanvas());
            GalbevelDrawEditorExtension.HideEditorMenu();
            // _PosX shows the handle's world x to two decimals, e.g. 3.14159 shows as 3.14.
            _PosX.text = transform.position.x.ToString("F2");

        }

        public void OnDrag(PointerEventData eventData)
        {
            SetPostion(eventData.ExSceenToCanvas());
            _PosX.text = transform.position.x.ToString("F2");

        }

        public void OnEndDrag(PointerEventData eventData)
        {
            m_pDoor.EnableFrameWorkEvent(true);
            // The final position is applied before the snapshot is saved and before the flag is
            // cleared; after this, SetPostion only logs an error until the next press.
            SetPostion(eventData.ExSceenToCanvas());
            HistoryManager.Instance.SaveCurrent();
            m_bGetPoint = false;
            _PosX.text = transform.position.x.ToString("F2");

        }
    }

}
