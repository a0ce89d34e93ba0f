/*
 * Icon whose middle image spans the given width at a fixed height of 600.
 */
using UnityEngine;
using UnityEngine.UI;
namespace PelteVio.DrawBlue.DoorWind.Icon
{
    public class UIGalbevelDraw2DWinDoorWaveIocn : UIGalbevelDraw2DWinDoorBaseIocn
    {
        [SerializeField]
        protected Image m_pImageM;

        public override void SetIconSize(float _width, float _length)
        {
            m_pImageRect.sizeDelta = new Vector2(_width, _length);
            Vector2 vec = m_pImageM.rectTransform.sizeDelta;
            m_pImageM.rectTransform.sizeDelta = new Vector2(_width, 600);
            // The object's name picks the offset: a name containing RightOpen moves the middle
            // image up by the length, LeftOpen moves it down, and any other name keeps its
            // position.
            if (this.gameObject.name.Contains("RightOpen"))
            {
                m_pImageM.rectTransform.anchoredPosition = new Vector2(0, _length);
            }
            else if (this.gameObject.name.Contains("LeftOpen"))
            {
                m_pImageM.rectTransform.anchoredPosition = new Vector2(0, -_length);
            }
        }
    }
}
