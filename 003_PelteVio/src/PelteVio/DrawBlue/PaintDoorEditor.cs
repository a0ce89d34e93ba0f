/*
 * Popup editor for a door on the 2D plan. SetDoorData2UI binds a GalbevelDraw2DDoor, shows its
 * type in the dropdown and its width in the input field, and stores the width limits for the up
 * and down buttons. Edits flow from the UI to the door: a width change calls SetWidth, a dropdown
 * pick changes the type, and the buttons rotate, delete or copy. Copy, from the button or the
 * KeyCopy event, puts the manager into door-adding mode and creates a new door with this door's
 * data on the previously current door's wall.
 */
using System;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using PelteVio.DrawBlue;
using MelviVex;
using ElraNix;
using GalbeZo;

namespace PelteVio.DrawBlue
{
    public class PaintDoorEditor : BasePopUIForm
    {
        [SerializeField]
        private Button m_pRotateBtn;//旋转柱子
        [SerializeField]
        private Button m_pCopyBtn;//复制柱子
        [SerializeField]
        private Button m_pDelBtn;//删除柱子
        [SerializeField]
        private InputField m_pWidthInputField;//门宽输入框
        [SerializeField]
        private Dropdown m_pDropDown;
        [SerializeField]
        private Button m_pUpBtn;
        [SerializeField]
        private Button m_pDownBtn;

        /// <summary>
        /// Zero until SetDoorData2UI stores its _min, which defaults to 0.1.
        /// </summary>
        private float m_fMinWidth;//门最小宽度
        /// <summary>
        /// Replaced by SetDoorData2UI's _max, which also defaults to 3.
        /// </summary>
        private float m_fMaxWidth = 3f;//门最大宽度
        /// <summary>
        /// Width change for each up or down press.
        /// </summary>
        private float m_fStep = 0.01f;

        private GalbevelDraw2DDoor draw2DDoor;

        public void Start()
        {
            OnStart();
        }

        public override void OnStart()
        {
            base.OnStart();
            InitUI();
        }

        private void OnEnable()
        {
            PelteVio.RegisterEvent("ClosePopUIForm", HideUI);
            PelteVio.RegisterEvent(ConstEventName.KeyCopy, KeyCopy);
        }

        private void OnDisable()
        {
            PelteVio.UnregisterEvent(ConstEventName.KeyCopy, KeyCopy);
            PelteVio.UnregisterEvent("ClosePopUIForm", HideUI);
        }

        public override void HideUI(object _obj)
        {
            base.HideUI(_obj);
        }

        /// <summary>
        /// 数据显示到UI
        /// </summary>
        /// <param name="_draw2DDoor">门水平位置数据</param>
        public void SetDoorData2UI(GalbevelDraw2DDoor _draw2DDoor, float _min = 0.1f, float _max = 3)
        {
            this.draw2DDoor = _draw2DDoor;

            // The dropdown value is set without notification so that it matches the door type
            // and picking another entry fires ChangeDoorType.
            if (draw2DDoor.GetDoorType().Equals(DataDoor.DoorType.onerotate))
            {
                m_pDropDown.SetValueWithoutNotify(0);
                m_pDropDown.captionText.text = "单开门";
            }
            else if (draw2DDoor.GetDoorType().Equals(DataDoor.DoorType.tworotatte))
            {
                m_pDropDown.SetValueWithoutNotify(1);
                m_pDropDown.captionText.text = "双开门";
            }
            else if (_draw2DDoor.GetDoorType().Equals(DataDoor.DoorType.pash))
            {
                m_pDropDown.SetValueWithoutNotify(2);
                m_pDropDown.captionText.text = "推拉门";
            }

            // A door type outside the three cases leaves the dropdown as it was. Setting the text
            // fires onValueChanged, so ChangeWidth writes this same width back to the door.
            m_pWidthInputField.text = draw2DDoor.GetData().GetWidth().ToString("F2");

            // The limits are stored after the text is set; ChangeWidth does not use them.
            m_fMinWidth = _min;
            m_fMaxWidth = _max;
        }

        private void InitUI()
        {
            //按钮监听事件
            m_pUpBtn.onClick.AddListener(IncreaseValue);
            m_pDownBtn.onClick.AddListener(DescreaseValue);

            //输入框事件
            m_pWidthInputField.onValueChanged.AddListener(ChangeWidth);

            //下拉选择Item事件
            m_pDropDown.onValueChanged.AddListener(ChangeDoorType);

            //门操作按钮
            m_pRotateBtn.onClick.AddListener(ChangeRotate);
            m_pDelBtn.onClick.AddListener(Delete);
            m_pCopyBtn.onClick.AddListener(Copy);

            // InitUI runs from Start, so a door bound earlier by SetDoorData2UI is replaced here
            // by GalbevelDraw2DDoor.current.
            this.draw2DDoor = GalbevelDraw2DDoor.current;
        }

        public void IncreaseValue()
        {
            float doorWidth = 1;
            // Unparseable text is left untouched. With max 3, "3.00" becomes 3.01, is clamped to 3
            // and is written back as "3".
            if (float.TryParse(m_pWidthInputField.text, out doorWidth))
            {
                doorWidth += m_fStep;
                if (doorWidth < m_fMinWidth)
                {
                    doorWidth = m_fMinWidth;
                }
                else if (doorWidth > m_fMaxWidth)
                {
                    doorWidth = m_fMaxWidth;
                }
                // Writing the text fires onValueChanged, which passes the new width to the door
                // through ChangeWidth.
                m_pWidthInputField.text = doorWidth.ToString();
            }
        }

        public void DescreaseValue()
        {
            float doorWidth = 1;
            // With min 0.1, "0.10" becomes 0.09, is clamped back to 0.1 and is written as "0.1".
            if (float.TryParse(m_pWidthInputField.text, out doorWidth))
            {
                doorWidth -= m_fStep;
                if (doorWidth < m_fMinWidth)
                {
                    doorWidth = m_fMinWidth;
                }
                else if (doorWidth > m_fMaxWidth)
                {
                    doorWidth = m_fMaxWidth;
                }
                m_pWidthInputField.text = doorWidth.ToString();
            }
        }

        /// <summary>
        /// 改变字符串事件
        /// </summary>
        /// <param name="_width">门宽度</param>
        public void ChangeWidth(string _width)
        {
            float doorWidth = 1;
            // Reads the field rather than _width; both hold the same text when onValueChanged
            // fires. Unparseable or empty text leaves the door unchanged, and a typed value
            // outside the limits is passed to the door unclamped.
            if (float.TryParse(m_pWidthInputField.text, out doorWidth))
            {
                draw2DDoor.SetWidth(doorWidth);
            }
        }
        /// <summary>
        /// 改变选择的类型事件
        /// </summary>
        /// <param name="_index">选择Item</param>
        public void ChangeDoorType(int _index)
        {
            // Indices follow the order used in SetDoorData2UI: 0 single-swing, 1 double-swing, 2
            // sliding; any other index does nothing.
            if (_index == 0)
            {
                draw2DDoor.ChagType(DataDoor.DoorType.onerotate);
            }
            else if (_index == 1)
            {
                draw2DDoor.ChagType(DataDoor.DoorType.tworotatte);
            }
            else if (_index == 2)
            {
                draw2DDoor.ChagType(DataDoor.DoorType.pash);
            }
        }

        public void ChangeDoorType(DataDoor.DoorType _doorType)
        {
            draw2DDoor.ChagType(_doorType);
        }

        /// <summary>
        /// 旋转或者朝向事件
        /// </summary>
        public void ChangeRotate()
        {
            draw2DDoor.ChagRotate();
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete()
        {
            draw2DDoor.Delete();

            // Closing goes through the shared event, so every enabled editor registered for it
            // hides, this one included.
            PelteVio.SendEvent("ClosePopUIForm", null);

            // The snapshot is taken after the door is deleted and the popup is closed.
            HistoryManager.Instance.SaveCurrent();
        }

        private void KeyCopy(object obj)
        {
            Copy();
        }
        private void Copy()
        {
            GalbevelDraw2DManage.SetModeSum(ModeSum.addDoor);
            GalbevelDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.start;

            // The previous current door is captured before Create, because current refers to the
            // new door afterwards.
            GalbevelDraw2DDoor meas = GalbevelDraw2DDoor.current;
            GalbevelDraw2DDoor.Create();
            // Unlike the column editors, the bound door's data is passed without clone().
            GalbevelDraw2DDoor.current.SetData(draw2DDoor.GetData(), meas.GetBelongWall());
        }
    }
}
