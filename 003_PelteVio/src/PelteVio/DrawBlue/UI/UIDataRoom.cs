/*
 * Plain field holder for a room under edit, with its name, one floor texture and a list of floor
 * textures.
 */
using UnityEngine;
using System.Collections.Generic;
using PelteVio.DrawBlue;

namespace PelteVio.DrawBlue.UI
{
    public class UIDataRoom : UIDataBase
    {
        public MiaoDraw2DRoom m_pEditObj;
        public string m_sName;
        public UIDataTexture m_vFloorTexture;
        public List<UIDataTexture> m_szFloorTexture;
    }
}
