/*
 * Holds a door under edit: the constructor stores the door and copies its door type and width from
 * the door's data.
 */
using UnityEngine;
namespace PelteVio.DrawBlue.UI
{
    public class UIDataDoor : UIDataBase
    {
        ///当前编辑的门
		
        public GalbevelDraw2DDoor m_pEditObj;
        public DataDoor.DoorType m_pDoorType;
        /// <summary>
        /// 门的宽度
        /// </summary>
        public float m_fWidth;

        public UIDataDoor(GalbevelDraw2DDoor door)
        {
            m_pEditObj = door;
            m_pDoorType = door.GetData().doorType;
            m_fWidth = door.GetData().GetWidth();
        }
    }
}
