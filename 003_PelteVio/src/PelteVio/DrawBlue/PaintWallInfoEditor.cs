/*
 * Popup panel that edits one selected wall. SetData binds the wall, loads its type, height,
 * thickness and length into two toggles and three slider bindings, and then marks the wall
 * selected. After that, moving a slider writes the value straight into the wall, and switching a
 * toggle changes the wall's type. The buttons delete the wall or pass it to the Bezier tool.
 * OnStart subscribes HideUI to the ClosePopUIForm event; HideUI returns the wall to its drawn
 * state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 墙属性设置面板
    /// </summary>
    public class PaintWallInfoEditor : BasePopUIForm
    {
        [SerializeField]          Toggle m_pMainWallToggle;           //墙类型开关
        [SerializeField]          Toggle m_pLowWallToggle;           //墙类型开关
        [SerializeField]          SliderInputBind m_pLengthBind;         //长度滑动条
        [SerializeField]          SliderInputBind m_widthBind;       //宽度滑动条
        [SerializeField]          SliderInputBind m_heightBind;      //高度滑动条

        [SerializeField]          Button m_pDeleteBtn;               //删除按钮
        [SerializeField]          Button m_pCurveBtn;                //曲线按钮

        /// <summary>
        /// The wall bound by SetData. The handlers use it without a null check, so SetData must run
        /// before any control is used.
        /// </summary>
        private GalbevelDraw2DWall galbevelDraw2DWall;
        private bool m_bFilling;

        private void Start()
        {
            OnStart();
        }

        private void Update()
        {
        }

        public override void OnStart()
        {
            base.OnStart();

            InitUI();

            PelteVio.RegisterEvent("ClosePopUIForm", HideUI);
        }

        public override void HideUI(object _obj)
        {
            base.HideUI(_obj);

            if (galbevelDraw2DWall)
                galbevelDraw2DWall.SetStateDrawOk();
        }

        public void SetData(GalbevelDraw2DWall _galbevelDraw2DWall)
        {
            galbevelDraw2DWall = _galbevelDraw2DWall;
            // Example: a wall 12 long shows as 10 on the length slider, whose range is 0.1 to 10.
            // ChangeLength returns early, so the wall keeps 12.
            m_bFilling = true;


            // Once listeners exist, the toggle assignments below also fire ChangeToMainWall and
            // ChangeToLowWall. Those handlers ignore m_bFilling, but they call SetWallType only
            // when the type differs, and here it already matches.
            if (galbevelDraw2DWall.GetWallType().Equals(DataWall.wallType.mainWall))
            {
                m_pMainWallToggle.isOn = true;
                m_pLowWallToggle.isOn = false;

                m_heightBind.SetDisable();
                // A main wall shows the house height, not its own height, in a range from 0.8 up
                // to that height.
                m_heightBind.SetSliderArea(0.8f, GalbevelDraw2DManage.s_fHouseHeight);
                m_heightBind.InputFieldToSlider(GalbevelDraw2DManage.s_fHouseHeight.ToString());
            }
            else if (galbevelDraw2DWall.GetWallType().Equals(DataWall.wallType.parapet))
            {
                m_heightBind.SetEnable();

                m_pMainWallToggle.isOn = false;
                m_pLowWallToggle.isOn = true;

                m_heightBind.SetSliderArea(0.8f, GalbevelDraw2DManage.s_fHouseHeight);
                m_heightBind.InputFieldToSlider(galbevelDraw2DWall.GetHight().ToString());
            }

            if (galbevelDraw2DWall.IsCanModify())
            {
                m_pLengthBind.SetEnable();
            }
            else
            {
                m_pLengthBind.SetDisable();
            }


            // Each range is set before its value, because InputFieldToSlider clamps against the
            // slider's current minimum and maximum.
            m_widthBind.SetSliderArea(0.01f, 0.5f);
            m_widthBind.InputFieldToSlider(galbevelDraw2DWall.GetThickness().ToString());

            m_pLengthBind.SetSliderArea(0.1f, 10f);
            m_pLengthBind.InputFieldToSlider(galbevelDraw2DWall.GetLength().ToString());

            m_bFilling = false;
            galbevelDraw2DWall.SetStateSelect();
        }

        private void InitUI()
        {
            m_pMainWallToggle.onValueChanged.AddListener(ChangeToMainWall);
            m_pLowWallToggle.onValueChanged.AddListener(ChangeToLowWall);
            // Slider changes write straight to the wall. Setting a slider value in SetData fires
            // these handlers too, but they write nothing to the wall while the panel is being filled.
            m_pLengthBind.m_pSlider.onValueChanged.AddListener(ChangeLength);
            m_widthBind.m_pSlider.onValueChanged.AddListener(ChangeWidth);
            m_heightBind.m_pSlider.onValueChanged.AddListener(ChangeHeight);
            m_pDeleteBtn.onClick.AddListener(Delete);
            m_pCurveBtn.onClick.AddListener(DrawCurve);
        }

        private void OnDiselected()
        {
            Debug.LogError("On Deselect!");
        }
        private void ChangeToMainWall(bool _is)
        {
            if (_is)
            {
                m_heightBind.SetDisable();

                Debug.Log("Change Wall Height to " + GalbevelDraw2DManage.s_fHouseHeight);
                
                // When the user picks main wall, this fires ChangeHeight if the slider value
                // changes. The house height is then written to the wall before its type switches.
                m_heightBind.InputFieldToSlider(GalbevelDraw2DManage.s_fHouseHeight.ToString());

                if (galbevelDraw2DWall.GetWallType() != DataWall.wallType.mainWall)
                    galbevelDraw2DWall.SetWallType(DataWall.wallType.mainWall);
            }
        }

        private void ChangeToLowWall(bool _is)
        {
            if (_is)
            {
                m_heightBind.SetEnable();
                m_heightBind.InputFieldToSlider(galbevelDraw2DWall.GetHight().ToString());

                if (galbevelDraw2DWall.GetWallType() != DataWall.wallType.parapet)
                    galbevelDraw2DWall.SetWallType(DataWall.wallType.parapet);
            }
        }

        //改变墙的长度
        private void ChangeLength(float _s)
        {
            if (m_bFilling) return;
            galbevelDraw2DWall.SetLength(_s);
        }

        //改变墙的宽度
        private void ChangeWidth(float _s)
        {
            if (m_bFilling) return;
            galbevelDraw2DWall.SetThickness(_s);
        }

        //改变墙的高度
        private void ChangeHeight(float _s)
        {
            if (m_bFilling) return;
            galbevelDraw2DWall.SetHight(_s);
        }

        //删除
        public void Delete()
        {
            // The wall is deleted first. The ClosePopUIForm broadcast and RefRoom follow, and only
            // then is the history snapshot saved.
            galbevelDraw2DWall.Delete();

            PelteVio.SendEvent("ClosePopUIForm", null);
            GalbevelDraw2DManage.RefRoom();

            HistoryManager.Instance.SaveCurrent();
        }

        //画墙曲线
        private void DrawCurve()
        {
            // The panel is deactivated directly rather than through HideUI, so SetStateDrawOk is
            // not called before the Bezier tool receives the wall.
            gameObject.SetActive(false);
            MiaoDrawTool2DWallBezier.instance.Init(galbevelDraw2DWall);
        }
    }
}
