/*
 * Shows a room's name and area as a label placed at the average of the room's vertices. Create
 * loads the prefab, names it with a counter, parents it to the room plane and links it to its room
 * before the first ReDraw and RefInfo, because both read from that room.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PelteVio.DrawBlue;

namespace PelteVio.DrawBlue.Room.Info
{
    public class MiaoDraw2DRoomInfo : MonoBehaviour
    {

        static int s_nIndex = 0;

        public static void ResetIndex()
        {
            s_nIndex = 0;
        }

        public static MiaoDraw2DRoomInfo Create( List<Vector2> szPoly, MiaoDraw2DRoom room )
        {
            GameObject roomInfo = Resources.Load( "Prefabs/2D/Room_Info", typeof( GameObject ) ) as GameObject;
            roomInfo = GameObject.Instantiate( roomInfo );
            roomInfo.name = "RoomInfo_" + s_nIndex;
            s_nIndex++;
            roomInfo.transform.SetParent( MiaoDraw2DRoomPlane.instance.transform );
            MiaoDraw2DRoomInfo info = roomInfo.GetComponent<MiaoDraw2DRoomInfo>();
            info.SetLink( room );
            info.ReDraw( szPoly );
            info.RefInfo();
            return info;
        }

        public void SetLink( MiaoDraw2DRoom room )
        {
            m_pRoom = room;
        }

        public MiaoDraw2DRoom GetRoom()
        {
            return m_pRoom;
        }

        public void EnableRoomInfoEvent( bool enable )
        {
        }


        public void RefInfo()
        {
            MiaoDraw2DRoomData data = this.m_pRoom.GetRoomData();
            // A null or empty name shows a placeholder text instead.
            if ( string.IsNullOrEmpty( data.m_sName ) )
            {
                this.m_pTextName.text = "未命名";
            }
            else
            {
                this.m_pTextName.text = data.m_sName;
            }
        }

        /// <summary>
        /// The position is the plain average of the vertices, not an area centroid. Example: (0,0),
        /// (4,0), (4,3) and (0,3) put the label at (2,1.5), and an area of 12 is shown as 12.00㎡.
        /// </summary>
        public void ReDraw( List<Vector2> szPoly )
        {
            Vector2 p = Vector2.zero;
            for ( int i = 0 ; i < szPoly.Count ; i++ )
            {
                p += szPoly[i];
            }
            this.m_pRectTransfrom.transform.position = p / szPoly.Count;
            this.m_pTextSize.text = this.m_pRoom.GetArea().ToString( "F2" ) +"㎡";
        }


        /// <summary>
        /// Sets this object's active state to the opposite of whether the name label's parent is
        /// active in the hierarchy, then sends the ClosePopUIForm event.
        /// </summary>
        public void ChangeDisplayState()
        {
            gameObject.SetActive( !this.m_pTextName.gameObject.transform.parent.gameObject.activeInHierarchy );
            PelteVio.SendEvent( "ClosePopUIForm", null );
        }

        public void ShowName()
        {
            this.m_pTextName.gameObject.SetActive( true );
        }

        public void HideName()
        {
            this.m_pTextName.gameObject.SetActive( false );
        }

        public void ShowSize()
        {
            this.m_pTextSize.gameObject.SetActive( true );
        }

        public void HideSize()
        {
            this.m_pTextSize.gameObject.SetActive( false );
        }

        /// <summary>
        /// Destroys only the label; the room clears its own reference in MiaoDraw2DRoom.Delete.
        /// </summary>
        public void Delete()
        {
            Destroy( gameObject );
        }


        [SerializeField]
        private Text m_pTextName;
        [SerializeField]
        private Text m_pTextSize;
        [SerializeField]
        private RectTransform m_pRectTransfrom;

        private MiaoDraw2DRoom m_pRoom;
    }
}
