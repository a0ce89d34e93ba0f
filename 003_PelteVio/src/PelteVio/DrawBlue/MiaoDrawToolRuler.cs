using UnityEngine;

namespace PelteVio.DrawBlue
{
    public class MiaoDrawToolRuler
    {
        /// <summary>
        /// inputLen is the real length the user assigns to the drawn ruler. For example, a 100-unit
        /// line at image scale 1 with an input of 300 gives scale 3, and the camera size becomes
        /// size * 3 / 1. A zero-length ruler divides by zero.
        /// </summary>
        public static void SetRuler(float inputLen)
        {
            float _standardLine = MiaoDrawToolRulerLine.instance.GetLen();
            float _standardImage = GalbevelDrawToolRulerPicture.instance.GetScale().x;
            float _scale = inputLen / _standardLine * _standardImage;
            
            GalbevelDrawToolRulerPicture.instance.SetScale(new Vector2(_scale, _scale));

            float _standardCameraSize = GalbevelDraw2DCameraManage.instance.GetSize();

            float _cameraSize = _standardCameraSize * _scale / _standardImage;
            GalbevelDraw2DCameraManage.instance.SetSize(_cameraSize);
        }
    }
}
