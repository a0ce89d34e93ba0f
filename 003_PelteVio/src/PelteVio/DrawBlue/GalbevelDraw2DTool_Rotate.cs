/*
 * Two drag handles that report to a GalbevelDrawToolRotate found among their parents. The rotate
 * handle follows the pointer, keeping the offset it grabbed on pointer down. It passes its new
 * position to Rotate on every drag event, then calls ResetRotate and Chag when the drag ends. The
 * scale handle splits each step of pointer movement into parts along the right and up axes of
 * m_pOriTransfrom. It tags them with bits taken from letters in its GameObject name, hands them to
 * MovePoint, and calls Chag when the drag ends. Pointer positions come from ExSceenToCanvas, a
 * raycast into the scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PelteVio;
using PelteVio.Math;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 旋转中心位移小部件
    /// </summary>
    public class GalbevelDrawToolRotateChildRotateBtn : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        /// <summary>
        /// World-space gap between the handle and the pointer hit at pointer down. Adding it back
        /// during the drag keeps the grabbed spot under the pointer instead of snapping the
        /// handle's position to it.
        /// </summary>
        Vector2 m_vOffset;
        RectTransform m_pRectTransfrom;
        GalbevelDrawToolRotate m_pRotate;

        private void Awake()
        {
            if (!m_pRectTransfrom)
            {
                m_pRectTransfrom = GetComponent<RectTransform>();
            }
            if (!m_pRotate)
            {
                m_pRotate = GetComponentInParent<GalbevelDrawToolRotate>();
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            ResponseEvent(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            ResponseEvent(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            m_pRotate.ResetRotate();
            m_pRotate.Chag();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Unity sends pointer down before begin drag, so this offset is set before
            // ResponseEvent first runs.
            m_vOffset = (Vector2)transform.position - eventData.ExSceenToCanvas();
        }

        private void ResponseEvent(PointerEventData eventData)
        {
            // Each ExSceenToCanvas call casts its own ray for the same pointer position, so the
            // handle and the point given to Rotate agree.
            m_pRectTransfrom.position = eventData.ExSceenToCanvas()+ m_vOffset;
            m_pRotate.Rotate(eventData.ExSceenToCanvas() + m_vOffset);
        }
        public Vector2 GetPostion()
        {
            return transform.position;
        }
        public void SetPostion(Vector2 pos)
        {
            transform.position = pos;
        }

        /// <summary>
        /// Moves only in the plane, because the cast adds a zero z.
        /// </summary>
        public void Move(Vector2 move)
        {
            transform.position += (Vector3)move;
        }
    }
    /// <summary>
    /// 缩放
    /// </summary>
    public class GalbevelDrawToolRotateChildScaleBtn : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        [SerializeField] RectTransform m_pOriTransfrom;
        RectTransform m_pRectTransfrom;
        GalbevelDrawToolRotate m_pRotate;

        /// <summary>
        /// Pointer hit from the previous event. It moves forward after each MovePoint call, so each
        /// call carries only the movement since the last event, not the whole movement since the
        /// press.
        /// </summary>
        Vector2 m_vDragBeforePos;
        private void Awake()
        {
            if (!m_pRectTransfrom)
            {
                m_pRectTransfrom = GetComponent<RectTransform>();
            }
            if (!m_pRotate)
            {
                m_pRotate = GetComponentInParent<GalbevelDrawToolRotate>();
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            ResponseEvent(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            ResponseEvent(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            m_pRotate.Chag();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            m_vDragBeforePos = eventData.ExSceenToCanvas();
        }

        private void ResponseEvent(PointerEventData eventData)
        {
            Vector2 OriDragMove = Vector2.zero;
            Vector2 OriDragMove2 = Vector2.zero;
            int result = 0;

            // Name letters pick the bits: R gives 2, L gives 8, T gives 4, B gives 1. R wins over
            // L and T over B, so a handle named "RT" sends 6 with both axis moves set. A name with
            // none of these letters sends 0 and two zero moves. Contains is case sensitive.
            if (gameObject.name.Contains("R"))
            {
                // Projecting the pointer step onto the right axis keeps only the movement along
                // it. With right (1,0) and a step of (3,4), OriDragMove is (3,0).
                OriDragMove = m_pOriTransfrom.right * Vector2.Dot(eventData.ExSceenToCanvas() - m_vDragBeforePos, m_pOriTransfrom.right);

                result |= 2;
            } else if(gameObject.name.Contains("L"))
            {
                OriDragMove = m_pOriTransfrom.right * Vector2.Dot(eventData.ExSceenToCanvas() - m_vDragBeforePos, m_pOriTransfrom.right);

                result |= 8;
            }

            if (gameObject.name.Contains("T"))
            {
                OriDragMove2 = m_pOriTransfrom.up * Vector2.Dot(eventData.ExSceenToCanvas() - m_vDragBeforePos, m_pOriTransfrom.up);
               

                result |= 4;
            }
            else if (gameObject.name.Contains("B"))
            {
                OriDragMove2 = m_pOriTransfrom.up * Vector2.Dot(eventData.ExSceenToCanvas() - m_vDragBeforePos, m_pOriTransfrom.up);

                result |= 1;
            }

            m_pRotate.MovePoint(OriDragMove, OriDragMove2, result);

            m_vDragBeforePos = eventData.ExSceenToCanvas();
        }
        public Vector2 GetPostion()
        {
            return transform.position;
        }
        public void SetPostion(Vector2 pos)
        {
            transform.position = pos;
        }

        public void Move(Vector2 move)
        {
            transform.position += (Vector3)move;
        }
    }
}
