/*
 * Base behaviour for a door or window icon that recolors its child graphics for the default,
 * selected or error state and resizes the main image rectangle. Child graphics whose names end in
 * bk keep their color in every state. Subclasses override the sizing overloads to lay out their
 * extra parts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue.DoorWind.Icon
{
    public class UIGalbevelDraw2DWinDoorBaseIocn : MonoBehaviour
    {
        [SerializeField]
        protected RectTransform m_pImageRect;
        [SerializeField]
        protected Color m_vColorSelect;

        [SerializeField]
        protected Color m_vColorDef = Color.black;

        /// <summary>
        /// Not serialized, so it cannot be set in the Inspector and starts as red.
        /// </summary>
        protected Color m_vColorError = Color.red;

        /// <summary>
        /// Original image size, cached on the first one-argument SetIconSize call; -1 marks it as
        /// not yet read.
        /// </summary>
        protected float width = -1, length = -1;

        /// <summary>
        /// 颜色置为默认色
        /// </summary>
        public void SetColorDef()
        {
            Graphic[] pGraphics = GetComponentsInChildren<Graphic>();
            for (int i = 0; i < pGraphics.Length; i++)
            {
                if (pGraphics[i].name.EndsWith("bk"))
                {
                    continue;
                }
                pGraphics[i].color = m_vColorDef;
            }
        }
        /// <summary>
        /// 修改颜色
        /// </summary>
        public void SetColorSelect()
        {
            Graphic[] pGraphics = GetComponentsInChildren<Graphic>();
            for (int i = 0; i < pGraphics.Length; i++)
            {
                if (pGraphics[i].name.EndsWith("bk"))
                {
                    continue;
                }
                pGraphics[i].color = m_vColorSelect;
            }
        }
        public void SetColorError()
        {
            Graphic[] pGraphics = GetComponentsInChildren<Graphic>();
            for (int i = 0; i < pGraphics.Length; i++)
            {
                if (pGraphics[i].name.EndsWith("bk"))
                {
                    continue;
                }
                pGraphics[i].color = m_vColorError;
            }
        }

        public virtual void SetIconSize(float _width, float _length)
        {
            // Inactive icons are not resized at all, so a size requested while the icon is hidden
            // is lost.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            m_pImageRect.sizeDelta = new Vector2(_width, _length);
        }
        public virtual void SetIconSize(float _width)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            if (width <= 0)
            {
                Vector2 vec2 = m_pImageRect.GetComponent<RectTransform>().sizeDelta;
                width = vec2.x;
                length = vec2.y;
            }
            // A zero-width original would divide by zero, so sizing is skipped.
            if (width <= 0)
            {
                return;
            }
            // Keeps the original aspect ratio: an image first sized 100x50 and then given 60
            // becomes 60x30.
            m_pImageRect.sizeDelta = new Vector2(_width, _width * length / width);

        }
    }
}
