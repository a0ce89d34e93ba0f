/*
 * Popup panel for one room. SetData binds the room and shows its name in the dropdown. The buttons
 * delete the room or toggle its display, and both do nothing to the room when none is bound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace PelteVio.DrawBlue
{
    public class RoomInfoEditor : BasePopUIForm
    {
        [SerializeField]          Button m_pHideInfo;                //隐藏 / 显示
        [SerializeField]          Button m_pDelBtn;             //删除按钮
        [SerializeField]          DropdownSetting m_pRoomNameDropdown;             //房间名称选择

        MiaoDraw2DRoom galbevelDraw2DRoom;

        void Start()
        {
            OnStart();
        }

        public override void OnStart()
        {
            InitUI();

            // After OnStart, any ClosePopUIForm broadcast hides this panel.
            PelteVio.RegisterEvent("ClosePopUIForm", HideUI);
        }

        //初始化控件
        private void InitUI()
        {
            m_pDelBtn.onClick.AddListener(Delete);
            m_pHideInfo.onClick.AddListener(HideRoomInfo);
        }

        public void SetData(MiaoDraw2DRoom _galbevelDraw2DRoom)
        {
            galbevelDraw2DRoom = _galbevelDraw2DRoom;

            m_pRoomNameDropdown.SetRoomName(galbevelDraw2DRoom.GetRoomName());
        }

        /// <summary>
        /// 修改名称
        /// </summary>
        /// <param name="_name"></param>
        public void SetRoomName(string _name)
        {
            // Name changes are ignored until SetData has bound a room.
            if (galbevelDraw2DRoom != null)
            {
                galbevelDraw2DRoom.SetRoomName(_name);
            }
        }

        //删除
        private void Delete()
        {
            if (galbevelDraw2DRoom != null)
            {
                galbevelDraw2DRoom.Delete();
            }

            // Only this panel is hidden; ClosePopUIForm is not broadcast. This step runs even when
            // no room was bound.
            HideUI(null);
        }

        //隐藏 / 显示
        private void HideRoomInfo()
        {
            if (galbevelDraw2DRoom != null)
            {
                galbevelDraw2DRoom.ChangeDisplayState();
            }
        }

        public override void HideUI(object _obj)
        {
            base.HideUI(_obj);
        }
    }
}
