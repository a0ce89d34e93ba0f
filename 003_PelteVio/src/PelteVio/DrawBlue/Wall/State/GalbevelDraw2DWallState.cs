/*
 * Sets how a wall's 2D view looks while it is being drawn, once it is drawn, and when it is
 * selected. For straight walls the draw box is shown and either the drawing box or the end box is
 * visible; for other shapes the draw box is hidden. The back polygon is then either collapsed to
 * zero scale or coloured and rebuilt from the wall's outline through MiaoDraw2DWallDrawPolygon.
 * SetSize and SetPostion only place the parent and the draw box.
 */
using PelteVio.DrawBlue.Logic;
using PelteVio.DrawBlue.WallPoint;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue.Wall.State
{
    public class GalbevelDraw2DWallState : MonoBehaviour
    {
        [SerializeField]
        private Color m_vColorDraw;
        [SerializeField]
        private Color m_vColorDrawOk;
        [SerializeField]
        private Color m_vColorSelect;
        [SerializeField] private GalbevelImagePolygon m_pImageBack;

        [SerializeField] private GalbevelDraw2DWall m_pWall;
        [SerializeField] private RectTransform m_pRectTransformParent;
        [SerializeField] private RectTransform m_pRectTransfromImage;
        [SerializeField] private RectTransform m_pDrawBox;
        [SerializeField] private RectTransform m_pDrawingBox;
        [SerializeField] private RectTransform m_pDrawEndBox;

        /// <summary>
        /// The same size vector goes to both rects, but the draw box gets it multiplied by 1000, so
        /// (2, 0.1) becomes (2000, 100) for the draw box.
        /// </summary>
        public void SetSize(Vector2 size)
        {
            m_pRectTransformParent.ExSetSize(size, 1000.0f);
            m_pDrawBox.ExSetSize(size*1000.0f, 0.2f);
        }

        public void SetPostion(Vector2 pos)
        {
            m_pRectTransformParent.position = pos;
        }

        /// <summary>
        /// The back polygon is hidden by zero scale rather than by deactivating it. The next
        /// DrawPolygon call sets the scale back to 1000 and shows it again.
        /// </summary>
        public void SetStateDraw()
        {
            if(m_pWall.GetWallShape()== DataWall.wallShape.straight)
            {
                if (!m_pDrawBox.gameObject.activeInHierarchy)
                {
                    m_pDrawBox.gameObject.SetActive(true);
                }
                m_pDrawEndBox.gameObject.SetActive(false);
                m_pDrawingBox.gameObject.SetActive(true);
            }
            else
            {
                
                if (m_pDrawBox.gameObject.activeInHierarchy)
                {
                    m_pDrawBox.gameObject.SetActive(false);
                }
            }
            m_pImageBack.transform.localScale = Vector3.zero;
        }
        /// <summary>
        /// Box switching here matches ReDrawPolygon, but the polygon is always built with impact
        /// true. The end box, drawing box and back image are null-checked here, unlike in
        /// SetStateDraw and SetStateSelect.
        /// </summary>
        public void SetStateDrawOk()
        {
            if (m_pWall.GetWallShape() == DataWall.wallShape.straight)
            {
                if (!m_pDrawBox.gameObject.activeInHierarchy)
                {
                    m_pDrawBox.gameObject.SetActive(true);
                }
                if (m_pDrawEndBox)
                {
                    m_pDrawEndBox.gameObject.SetActive(true);
                }
                if (m_pDrawingBox)
                {
                    m_pDrawingBox.gameObject.SetActive(false);
                }

            }
            else
            {
                if (m_pDrawBox.gameObject.activeInHierarchy)
                {
                    m_pDrawBox.gameObject.SetActive(false);
                }
            }
            if (m_pImageBack)
            {
                m_pImageBack.color = m_vColorDrawOk;
            }
            DrawPolygon(true);
        }
        /// <summary>
        /// The selected state uses the select colour and always builds the polygon with impact
        /// false.
        /// </summary>
        public void SetStateSelect()
        {
            if (m_pWall.GetWallShape() == DataWall.wallShape.straight)
            {
                if (!m_pDrawBox.gameObject.activeInHierarchy)
                {
                    m_pDrawBox.gameObject.SetActive(true);
                }
                m_pDrawingBox.gameObject.SetActive(false);
                m_pDrawEndBox.gameObject.SetActive(true);
            }
            else
            {
                
                if (m_pDrawBox.gameObject.activeInHierarchy)
                {
                    m_pDrawBox.gameObject.SetActive(false);
                }
            }
            m_pImageBack.color = m_vColorSelect;
            DrawPolygon(false);
        }
       

        /// <summary>
        /// This behaves like SetStateDrawOk except that impact is passed through and defaults to
        /// false.
        /// </summary>
        public void ReDrawPolygon(bool impact =false)
        {
            if (m_pWall.GetWallShape() == DataWall.wallShape.straight)
            {
                if (!m_pDrawBox.gameObject.activeInHierarchy)
                {
                    m_pDrawBox.gameObject.SetActive(true);
                }
                if (m_pDrawEndBox)
                {
                    m_pDrawEndBox.gameObject.SetActive(true);
                }
                if (m_pDrawingBox)
                {
                    m_pDrawingBox.gameObject.SetActive(false);
                }

            }
            else
            {
                
                if (m_pDrawBox.gameObject.activeInHierarchy)
                {
                    m_pDrawBox.gameObject.SetActive(false);
                }
            }
            if (m_pImageBack)
            {
                 m_pImageBack.color = m_vColorDrawOk;
            }
            DrawPolygon(impact);
        }

        /// <summary>
        /// The transform is reset on every call to scale 1000, no rotation and the world origin, so
        /// placement comes only from the point list. This reset also undoes the zero scale that
        /// SetStateDraw applies.
        /// </summary>
        public void DrawPolygon(bool impact = false)
        {
            List<Vector2> list = MiaoDraw2DWallDrawPolygon.GetPolygon(m_pWall, impact);

            m_pImageBack.SetPolygon(list);
            m_pImageBack.transform.localScale = Vector3.one*1000.0f;
            m_pImageBack.transform.rotation = Quaternion.Euler(0, 0, 0);
            m_pImageBack.transform.position = Vector3.zero;

        }
    }
}
