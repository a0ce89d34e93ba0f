/*
 * Icon with two round images that are sized only through the one-argument overload, which also
 * grows the main rectangle by the parent's height.
 */
using UnityEngine;
using UnityEngine.UI;
namespace PelteVio.DrawBlue.DoorWind.Icon
{
    public class UIGalbevelDraw2DWinDoorTwoIocn : UIGalbevelDraw2DWinDoorBaseIocn
    {
        [SerializeField]
        private Image m_pImageRadinL;
        [SerializeField]
        private Image m_pImageRadinR;


        public override void SetIconSize(float _width)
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
            if (width <= 0)
            {
                return;
            }
            // With width 80 and a parent height of 10, the main rectangle becomes 80x50 and each
            // round image 40x40; the cached original size only guards against zero.
            m_pImageRect.sizeDelta = new Vector2(_width, _width / 2 + transform.parent.GetComponent<RectTransform>().sizeDelta.y);
            RectTransform trans = m_pImageRadinR.rectTransform;
            Vector2 vec = Vector2.one * _width * 0.5f;

            m_pImageRadinL.rectTransform.sizeDelta = vec;
            trans.sizeDelta = vec;

        }
    }
}
