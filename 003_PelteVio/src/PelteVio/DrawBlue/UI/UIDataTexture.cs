/*
 * Pair of strings naming an icon and a texture.
 */
using UnityEngine;

namespace PelteVio.DrawBlue.UI
{
    public class UIDataTexture : UIDataBase
    {
        public string m_sIcon;
        public string m_sTexture;

    }
}
