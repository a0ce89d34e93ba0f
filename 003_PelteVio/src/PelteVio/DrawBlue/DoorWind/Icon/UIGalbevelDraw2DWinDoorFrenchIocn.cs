/*
 * Door or window icon whose sizing also sets a middle image to a fixed width of 10 and a third of
 * the given length, even when the icon is inactive.
 */
using UnityEngine;
using UnityEngine.UI;
namespace PelteVio.DrawBlue.DoorWind.Icon
{
    public class UIGalbevelDraw2DWinDoorFrenchIocn : UIGalbevelDraw2DWinDoorBaseIocn
    {
        [SerializeField]
        protected Image m_pImageM;

        public override void SetIconSize(float _width, float _length)
        {
            m_pImageRect.sizeDelta = new Vector2(_width, _length);
            m_pImageM.rectTransform.sizeDelta = new Vector2(10, _length / 3);
        }
    }
}
