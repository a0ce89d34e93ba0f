/*
 * Popup panel for one selected door or window. SetWindowData2UI binds the window, its allowed
 * width range and its type, and the controls then write width, type and rotation changes straight
 * to it. The width is held as text in the input field. The up and down buttons step that text by
 * 0.01 within the range, and every text change is parsed and sent to the window. Delete removes
 * the window, closes the popups and saves a history snapshot. Copy starts placing a new window
 * that takes the bound window's data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 门窗属性设置面板
    /// </summary>
    public class PaintWindowEditor : BasePopUIForm
    {
        private float m_fMaxWidth = 3f;                 //最大宽度
        /// <summary>
        /// Stays 0 until SetWindowData2UI assigns a range; that range defaults to 0.1 to 3.
        /// </summary>
        private float m_fMinWidth;                      //最小宽度    
        private float m_fStep = 0.01f;

        [SerializeField]               Button m_pRotateBtn;                   //旋转按钮
        [SerializeField]               Button m_pCopyBtn;                     //复制按钮
        [SerializeField]               Button m_pDelBtn;                      //删除按钮

        [SerializeField]               InputField m_pWidthInputField;         //宽度
        [SerializeField]               Dropdown m_pDropDown;                  //门窗类型  落地窗，普通窗，飘窗
        [SerializeField]               Button m_pUpBtn;                       //宽度 增加
        [SerializeField]               Button m_pDownBtn;                     //宽度 减少
        /// <summary>
        /// Bound by SetWindowData2UI. Every handler dereferences it without a null check.
        /// </summary>
        GalbevelDraw2DWindow draw2DWindow;                  //选中得门窗

        void Start()
        {
            OnStart();
        }

        public override void OnStart()
        {
            base.OnStart();
            InitUI();
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable means a hidden panel neither reacts to
        /// ClosePopUIForm nor copies on the shortcut.
        /// </summary>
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

        /// <summary>
        /// 设置要修改的门窗数据
        /// </summary>
        /// <param name="_draw2DWindow"></param>
        public void SetWindowData2UI(GalbevelDraw2DWindow _draw2DWindow, float _min = 0.1f, float _max = 3)
        {
            draw2DWindow = _draw2DWindow;

            // Once InitUI has run, assigning the text fires ChangeWidth, which writes the parsed
            // width back to the window, so draw2DWindow must be set first. The range is assigned
            // only afterwards, and this path does not clamp.
            m_pWidthInputField.text = draw2DWindow.GetWidth().ToString();
            this.m_fMinWidth = _min;
            this.m_fMaxWidth = _max;

            // The dropdown value is set without notification so that it matches the window type
            // and picking another entry fires ChangeWindowType.
            if (draw2DWindow.GetData().windowType.Equals(DataWindow.WindowType.frenchWindow))

            {
                //落地窗
                m_pDropDown.SetValueWithoutNotify(2);
                // Indices 2, 0 and 1 must match the mapping in ChangeWindowType. A window type
                // other than these three leaves the dropdown and caption as they were.
                m_pDropDown.captionText.text = "落地窗";
            }
            else if (draw2DWindow.GetData().windowType.Equals(DataWindow.WindowType.general))
            {
                //普通窗户
                m_pDropDown.SetValueWithoutNotify(0);
                m_pDropDown.captionText.text = "普通窗";
            }
            else if (draw2DWindow.GetData().windowType.Equals(DataWindow.WindowType.waveWindow))
            {
                // 飘窗
                m_pDropDown.SetValueWithoutNotify(1);
                m_pDropDown.captionText.text = "飘窗";
            }
        }

        //初始化控件
        private void InitUI()
        {
            m_pUpBtn.onClick.AddListener(IncreaseValue);

            m_pDownBtn.onClick.AddListener(DescreaseValue);
            m_pWidthInputField.onValueChanged.AddListener(ChangeWidth);
            m_pDropDown.onValueChanged.AddListener(ChangeWindowType);
            m_pRotateBtn.onClick.AddListener(ChangeRotate);
            m_pDelBtn.onClick.AddListener(Delete);
            m_pCopyBtn.onClick.AddListener(Copy);
        }

        public void IncreaseValue()
        {
            float a = 1;

            // Example: text 2.995 with a maximum of 3 becomes 3.005 and is clamped to 3. The new
            // text then reaches the window through ChangeWidth. Text that does not parse leaves
            // everything unchanged.
            if (float.TryParse(m_pWidthInputField.text, out a))
            {
                a += m_fStep;
                if (a < m_fMinWidth)
                {
                    a = m_fMinWidth;
                }
                else if (a > m_fMaxWidth)
                {
                    a = m_fMaxWidth;
                }

                m_pWidthInputField.text = a.ToString();
            }
        }

        public void DescreaseValue()
        {
            float a = 1;

            if (float.TryParse(m_pWidthInputField.text, out a))
            {
                // Example: 0.105 with the default minimum 0.1 becomes 0.095 and is clamped back to
                // 0.1.
                a -= m_fStep;
                if (a < m_fMinWidth)
                {
                    a = m_fMinWidth;
                }
                else if (a > m_fMaxWidth)
                {
                    a = m_fMaxWidth;
                }

                m_pWidthInputField.text = a.ToString();
            }
        }


        public void ChangeWidth(string _width)
        {
            float value = 1;

            // Reads the field text, which equals the argument when fired by onValueChanged. Text
            // that does not parse, such as an empty field, is skipped and the window keeps its
            // width. Typed values are not clamped to the range.
            if (float.TryParse(m_pWidthInputField.text, out value))
            {
                draw2DWindow.SetWidth(value);
            }

        }


        /// <summary>
        /// 改变门窗类型
        /// </summary>
        /// <param name="_index">0 普通窗户，1 飘窗，2 落地窗</param>
        public void ChangeWindowType(int _index)
        {
            // Any index other than 0, 1 or 2 changes nothing.
            if (_index == 0)
            {
                draw2DWindow.ChagType(DataWindow.WindowType.general);
            }
            else if (_index == 1)
            {
                draw2DWindow.ChagType(DataWindow.WindowType.waveWindow);
            }
            else if (_index == 2)
            {
                draw2DWindow.ChagType(DataWindow.WindowType.frenchWindow);
            }
        }

        public void ChangeDoorType(DataWindow.WindowType _windowtype)
        {
            // Sets the type directly without updating the dropdown.
            draw2DWindow.ChagType(_windowtype);
        }
        
        //window旋转
        public void ChangeRotate()
        {
            draw2DWindow.ChagRotate();
        }

        //delete
        public void Delete()
        {
            // While this panel is enabled, the ClosePopUIForm broadcast reaches its HideUI, which
            // also hides WindowEditorPrefab. The history snapshot is saved after that.
            draw2DWindow.Delete();

            PelteVio.SendEvent("ClosePopUIForm", null);

            HistoryManager.Instance.SaveCurrent();
        }

        public override void HideUI(object _obj)
        {
            base.HideUI(_obj);

            GalbevelUIManager.Instance.HideUI("WindowEditorPrefab");
        }

        /// <summary>
        ///响应快捷键
        /// </summary>
        /// <param name="obj"></param>
        private void KeyCopy(object obj)
        {
            Copy();
        }
        /// <summary>
        /// copy 
        /// </summary>
        private void Copy()
        {
            // Puts the drawing manager into window-adding mode at its start step, with French
            // window as the creation type. GalbevelDraw2DWindow.current is captured before Create.
            // The bound window's data is then applied to whatever current is after Create,
            // together with the wall of the captured window.
            GalbevelDraw2DManage.SetModeSum(ModeSum.addWindow);
            GalbevelDraw2DWindow.s_sCreateWindowType = DataWindow.WindowType.frenchWindow;
            GalbevelDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.start;
            GalbevelDraw2DWindow preWindow = GalbevelDraw2DWindow.current;      //原有的window的数据信息
            GalbevelDraw2DWindow.Create();
            GalbevelDraw2DWindow.current.SetData(draw2DWindow.GetData(), preWindow.GetBelongWall());
        }
    }
}
