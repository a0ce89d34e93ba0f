using UnityEngine;
using UnityEngine.EventSystems;
using PelteVio.MiaoUnity.EditorExtension;

namespace PelteVio.DrawBlue.Room.Info
{
    /// <summary>
    /// Click on a room label opens the same editor menu as clicking the floor.
    /// </summary>
    public class MiaoDraw2DRoomInfoEvent : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private MiaoDraw2DRoomInfo m_pRoomInfo;

        public void OnPointerClick( PointerEventData eventData )
        {
            MiaoDrawEditorExtension.ShowEditorMenu( m_pRoomInfo.GetRoom() );
        }
    }
}
