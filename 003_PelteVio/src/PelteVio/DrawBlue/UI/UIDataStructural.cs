/*
 * Plain holder for a structural element under edit, with its type, length and width.
 */
using UnityEngine;

namespace PelteVio.DrawBlue.UI
{
    public class UIDataStructural : UIDataBase
    {
        ///当前编辑的结构体		
        public GalbevelDraw2DStructural m_pEditObj;

        public DataStructural.structuralType m_vStrucType;
        public float m_pLen;
        public float m_pWidth;
    }
}
