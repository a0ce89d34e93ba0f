/*
 * Displays one structural block as a UI shape, either a rectangle or a circle, driven by a
 * DataStructural record. Create loads a prefab, names it with a running counter, parents it to the
 * structural plane and registers it. SetData then stores the record, and ReShow makes the view
 * match it. The width, length, radius, position and rotation setters round their values with
 * ExPrecision3, store them in the record and update the transform that ReShow selected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PelteVio.Math;
using PelteVio;
namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 图块脚本  
    /// </summary>
    public class GalbevelDraw2DStructural : MonoBehaviour
    {
        /// <summary>
        /// Last created block. The getter logs and returns null while it is unset or destroyed.
        /// </summary>
        private static GalbevelDraw2DStructural s_current;
        public static GalbevelDraw2DStructural current
        {
            get
            {
                if (!s_current)
                {
                    Debuger.LogError("error: s_current is null");
                    return null;
                }
                return s_current;
            }
            set
            {
                GalbevelDraw2DStructural.s_current = value;
            }
        }
        #region Create And Delete

        /// <summary>
        /// Feeds only the game object names; ResetIndex lets names start again from
        /// Structural_2D_0.
        /// </summary>
        private static int s_nIndex = 0;

        /// <summary>
        /// Shape type the parameterless Create uses for its default data.
        /// </summary>
        public static DataStructural.structuralType s_sCreateWindowType;

        public static void ResetIndex()
        {
            s_nIndex = 0;
        }
        /// <summary>
        /// The record comes from GetDefDataStructural for s_sCreateWindowType. localScale is reset
        /// after SetParent because reparenting keeps the world scale, which would otherwise carry
        /// the plane's scale into the block.
        /// </summary>
        public static GalbevelDraw2DStructural Create()
        {
            DataStructural ds = GetDefDataStructural(s_sCreateWindowType);
            GameObject MiaoDraw2DStructuralPreb = Resources.Load("Prefabs/2D/Structural_2D", typeof(GameObject)) as GameObject;
            if (!MiaoDraw2DStructuralPreb)
            {
                Debug.LogError("error: create door is null");
                return null;
            }
            MiaoDraw2DStructuralPreb = GameObject.Instantiate(MiaoDraw2DStructuralPreb);

            MiaoDraw2DStructuralPreb.name = "Structural_2D_" + s_nIndex;
            current = MiaoDraw2DStructuralPreb.GetComponent<GalbevelDraw2DStructural>();
            MiaoDraw2DStructuralPreb.transform.SetParent(GalbevelDraw2DStructuralPlane.instance.transform);
            MiaoDraw2DStructuralPreb.transform.localScale = Vector3.one;
            current.SetData(ds, true);

            GalbevelDraw2DManage.Add(current);
            s_nIndex++;
            return current;
        }

        /// <summary>
        /// Builds a block from a given record instead of defaults, and logs when the prefab has no
        /// GalbevelDraw2DStructural component.
        /// </summary>
        public static GalbevelDraw2DStructural Create(DataStructural dataStructural)
        {

            GameObject MiaoDraw2DStructuralPreb = Resources.Load("Prefabs/2D/Structural_2D", typeof(GameObject)) as GameObject;
            if (!MiaoDraw2DStructuralPreb)
            {
                Debug.LogError("error: create door is null");
                return null;
            }
            MiaoDraw2DStructuralPreb = GameObject.Instantiate(MiaoDraw2DStructuralPreb);
            MiaoDraw2DStructuralPreb.name = "Structural_2D_" + s_nIndex;
            current = MiaoDraw2DStructuralPreb.GetComponent<GalbevelDraw2DStructural>();
            if (!current)
            {
                Debug.LogError("error: bo find script");
            }

            MiaoDraw2DStructuralPreb.transform.SetParent(GalbevelDraw2DStructuralPlane.instance.transform);
            MiaoDraw2DStructuralPreb.transform.localScale = Vector3.one;
            current.SetData(dataStructural);

            GalbevelDraw2DManage.Add(current);
            s_nIndex++;

            return current;
        }
        
        /// <summary>
        /// Rectangles default to 0.65 by 0.65 and circles to radius 0.25; any other type keeps the
        /// values DataStructural starts with.
        /// </summary>
        public static DataStructural GetDefDataStructural(DataStructural.structuralType type)
        {
            DataStructural ds = new DataStructural();
            ds.m_vStructuralType = type;
            if (ds.m_vStructuralType == DataStructural.structuralType.rect)
            {
                ds.m_fWidth = ds.m_fLen = 0.65f;
            }
            else if (ds.m_vStructuralType == DataStructural.structuralType.circular)
            {
                ds.m_fRadius = 0.25f;
            }

            return ds;
        }
        #endregion
        #region field variable
        private Vector2 m_vPos;
        private Vector2 m_vPostion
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

        /// <summary>
        /// Serialized, but ReShow replaces it with the RectTransform of whichever shape is visible.
        /// </summary>
        [SerializeField]
        private RectTransform m_pRectTransfrom;
        [SerializeField]
        private Image m_pRectStructural;
        [SerializeField]
        private Image m_pCircularStructural;

        private DataStructural m_vStructural;

        #endregion

        #region public function

        public void SetData(DataStructural data, bool isCreate = false)
        {
            m_vStructural = data;
            ReShow();
        }

        public DataStructural GetData()
        {
            return m_vStructural;
        }

        /// <summary>
        /// Only rectangles take a width, and circles ignore the call. The width is rounded before
        /// it is stored, and the view is resized from the record.
        /// </summary>
        public void SetWidth(float width)
        {
            width = width.ExPrecision3();
            if (m_vStructural.m_vStructuralType == DataStructural.structuralType.rect)
            {
                m_vStructural.m_fWidth = width.ExPrecision3();
                SetSize(m_vStructural.GetRectSize());
            }

        }

        public void SetLength(float len)
        {
            if (m_vStructural.m_vStructuralType == DataStructural.structuralType.rect)
            {
                m_vStructural.m_fLen = len.ExPrecision3();
                SetSize(m_vStructural.GetRectSize());
            }
        }

        /// <summary>
        /// Only circles take a radius; the size comes from the record's GetCircularSize.
        /// </summary>
        public void SetRadius(float radius)
        {
            if (m_vStructural.m_vStructuralType == DataStructural.structuralType.circular)
            {
                m_vStructural.m_fRadius = radius.ExPrecision3();
                SetSize(m_vStructural.GetCircularSize());
            }
        }

        private void SetSize(Vector2 size)
        {
            m_pRectTransfrom.sizeDelta = size;
        }

        /// <summary>
        /// The record is updated first, and the transform is placed from the record's position, so
        /// the view shows exactly what was stored.
        /// </summary>
        public void SetPostion(Vector2 pos)
        {
            pos = pos.ExPrecision3();
            m_vStructural.SetPostion(pos);
            m_pRectTransfrom.position = m_vStructural.GetPostion();
        }

        public Vector2 GetPostion()
        {
            return m_vStructural.GetPostion();
        }

        /// <summary>
        /// Switching type reruns ReShow, which shows the other shape and sizes it from the new
        /// type's fields; for example, a block turned from rect to circular uses m_fRadius.
        /// </summary>
        public void ChagType(DataStructural.structuralType type)
        {
            if (m_vStructural.m_vStructuralType == type)
            {
                return;
            }
            m_vStructural.m_vStructuralType = type;
            ReShow();
        }

        /// <summary>
        /// Turns a rectangle by 5 degrees per call; circles have no rotation.
        /// </summary>
        public void Rotate()
        {
            if (m_vStructural.m_vStructuralType != DataStructural.structuralType.rect)
            {
                return;
            }
            SetRotate(m_vStructural.m_fRotate + 5);
        }

        /// <summary>
        /// The record keeps the angle reduced with % 360 and rounded, while the transform takes the
        /// raw angle, which gives the same rotation. C# % keeps the sign, so 365 is stored as 5 and
        /// -30 as -30.
        /// </summary>
        public void SetRotate(float angle)
        {
            if (m_vStructural.m_vStructuralType != DataStructural.structuralType.rect)
            {
                return;
            }
            m_vStructural.m_fRotate = (angle % 360).ExPrecision3();
            m_pRectTransfrom.rotation = Quaternion.Euler(0, 0, angle);
        }

        #endregion

        /// <summary>
        /// Hides both shapes, shows the one matching the type and points m_pRectTransfrom at it.
        /// Size and position are then reapplied so that the new shape takes the old one's place,
        /// and a rectangle also gets its stored rotation. For a type that is neither, both shapes
        /// stay hidden and the size is set to zero.
        /// </summary>
        private void ReShow()
        {
            m_pRectStructural.gameObject.SetActive(false);
            m_pCircularStructural.gameObject.SetActive(false);
            if (m_vStructural.m_vStructuralType == DataStructural.structuralType.circular)
            {
                m_pCircularStructural.gameObject.SetActive(true);
                m_pRectTransfrom = m_pCircularStructural.GetComponent<RectTransform>();
                if (!m_pRectTransfrom)
                {
                    Debug.LogError("error: no find component");
                }
            }
            else if (m_vStructural.m_vStructuralType == DataStructural.structuralType.rect)
            {
                m_pRectStructural.gameObject.SetActive(true);
                m_pRectTransfrom = m_pRectStructural.GetComponent<RectTransform>();
                if (!m_pRectTransfrom)
                {
                    Debug.LogError("error: no find component");
                }
                m_pRectTransfrom.rotation = Quaternion.Euler(0, 0, m_vStructural.m_fRotate);
            }
            Vector2 size = Vector2.zero;
            if (m_vStructural.m_vStructuralType == DataStructural.structuralType.rect)
            {
                size = m_vStructural.GetRectSize();
            }
            else if (m_vStructural.m_vStructuralType == DataStructural.structuralType.circular)
            {
                size = m_vStructural.GetCircularSize();
            }
            SetSize(size);

            // Goes through SetPostion, so the position is rounded and written back into the
            // record.
            SetPostion(m_vStructural.m_vPostion.GetVerctorPoint());
        }

        /// <summary>
        /// Unity overloads == for destroyed objects, so these checks catch a block whose object is
        /// already gone.
        /// </summary>
        public void Delete()
        {
            if (this != null)
            {
                GalbevelDraw2DManage.Remove(this);
            }
            else
            {
                Debug.LogError("  GalbevelDraw2DManage.Remove(this);");
            }
            if (gameObject != null)
            {
                GameObject.Destroy(gameObject);
            }
            else
            {
                Debug.LogError("尝试删除已经删除的");
            }
        }
    }
}
