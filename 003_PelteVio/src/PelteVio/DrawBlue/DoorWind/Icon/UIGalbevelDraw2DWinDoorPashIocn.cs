/*
 * Icon with left and right images that each get 7/12 of the given width and the full length; for
 * example, width 120 and length 40 make each image 70x40.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue.DoorWind.Icon
{
    public class UIGalbevelDraw2DWinDoorPashIocn : UIGalbevelDraw2DWinDoorBaseIocn
    {
        [SerializeField]
        protected Image m_pImageL;
        [SerializeField]
        protected Image m_pImageR;

        public override void SetIconSize(float _width, float _length)
        {
            m_pImageRect.sizeDelta = new Vector2(_width, _length);
            RectTransform trans = m_pImageL.rectTransform;
            Vector2 vec = new Vector2(_width * 7 / 12, _length);

            m_pImageR.rectTransform.sizeDelta = vec;
            trans.sizeDelta = vec;
        }
    }
}
