/*
 * Popup editor for a rectangular column, with length and width sliders and a rotate button.
 * SetData with a structure binds a GalbevelDraw2DStructural and loads its length and width into
 * the slider-and-input pairs. Each size change or rotation is written to that structure, and the
 * rotate tool is then re-initialised if it is showing. Delete removes the structure, closes the
 * popup, hides the rotate tool and saves a history snapshot. Copy, from the button or the KeyCopy
 * event, enters pillar-adding mode and creates a new structure from a clone of the bound data. A
 * structure must be bound before any control is used.
 */
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using PelteVio.DrawBlue;
using ElraNix;
using MelviVex;

namespace PelteVio.DrawBlue
{
    public class PaintRectangluarColumnEditor : BasePopUIForm
    {
        [SerializeField]
        private Button m_pRotateBtn;//旋转柱子
        [SerializeField]
        private Button m_pCopyBtn;//复制柱子
        [SerializeField]
        private Button m_pDelBtn;//删除柱子
        [SerializeField]
        private SliderInputBind m_pLengthSliderInputBind;
        [SerializeField]
        private SliderInputBind m_pWidthSliderInputBind;

        private float length;//长度
        private float width;//宽度
        
        private GalbevelDraw2DStructural structureData; //当前打开的数据类型（矩形或者圆形）

        void Start()
        {
            OnStart();
        }

        public override void OnStart()
        {
            InitUI();
        }

        private void OnEnable()
        {
            // Registered in OnEnable and removed in OnDisable, so close and copy-key events reach
            // this editor only while it is enabled.
            PelteVio.RegisterEvent("ClosePopUIForm", HideUI);
            PelteVio.RegisterEvent(ConstEventName.KeyCopy, KeyCopy);
        }

        private void OnDisable()
        {
            PelteVio.UnregisterEvent(ConstEventName.KeyCopy, KeyCopy);
            PelteVio.UnregisterEvent("ClosePopUIForm", HideUI);
        }
        /// <summary>
        /// 初始化编辑器ui
        /// </summary>
        private void InitUI()
        {
            //滑动条监听输入事件
            m_pLengthSliderInputBind.m_pSlider.onValueChanged.AddListener(ChangeLength);
            m_pWidthSliderInputBind.m_pSlider.onValueChanged.AddListener(ChangeWidth);
            //功能按钮监听事件
            m_pRotateBtn.onClick.AddListener(Rotate);
            m_pDelBtn.onClick.AddListener(Delete);
            m_pCopyBtn.onClick.AddListener(Copy);
        }

        /// <summary>
        /// 数据显示到UI上
        /// </summary>
        /// <param name="_structureData"></param>
        public void SetData(GalbevelDraw2DStructural _structureData)
        {
            this.structureData = _structureData;
            DataStructural dataStructural = structureData.GetData(); //获得Structural数据

            // Both sizes go in as text through the input side of each binding.
            m_pLengthSliderInputBind.InputFieldToSlider(dataStructural.m_fLen.ToString());
            m_pWidthSliderInputBind.InputFieldToSlider(dataStructural.m_fWidth.ToString());
        }

        /// <summary>
        /// 设置长度和宽度数据
        /// </summary>
        /// <param name="_length"></param>
        /// <param name="_width"></param>
        public void SetData(float _length, float _width)
        {
            // Only the UI pairs are updated; structureData is not rebound, so any slider change
            // this causes goes to the structure already bound.
            m_pLengthSliderInputBind.InputFieldToSlider(_length.ToString());
            m_pWidthSliderInputBind.InputFieldToSlider(_width.ToString());
        }

        /// <summary>
        /// 改变柱子尺寸(长度)
        /// </summary>
        /// <param name="_f"></param>
        private void ChangeLength(float _f)
        {
            this.length = _f;
            structureData.SetLength(_f);
            // The rotate tool is rebuilt from the updated structure after each size change.
            RefreshToolRotate();
        }

        /// <summary>
        /// 改变柱子尺寸(宽度)
        /// </summary>
        /// <param name="_f"></param>
        private void ChangeWidth(float _f)
        {
            this.width = _f;
            structureData.SetWidth(_f);
            RefreshToolRotate();
        }

        private void Rotate()
        {
            // The rotate tool is refreshed after the rotation, so it reflects the structure's new
            // state.
            structureData.Rotate();
            RefreshToolRotate();
        }

        private void Delete()
        {
            structureData.Delete();
            HideUI(null);

            // The rotate tool singleton may not exist; it is hidden because the structure it
            // served has just been deleted.
            if (GalbevelDrawToolRotate.instance != null)
            {
                GalbevelDrawToolRotate.instance.Hide();
            }

            // The snapshot is taken after the structure is deleted and the popup and tool are
            // hidden.
            HistoryManager.Instance.SaveCurrent();
        }
        public override void HideUI(object _obj)
        {
            base.HideUI(_obj);
        }

        private void KeyCopy(object obj)
        {
            Copy();
        }
        private void Copy()
        {
            GalbevelDraw2DManage.SetModeSum(ModeSum.addPillars);
            GalbevelDraw2DManage.modeAddPillars = ModeAddPillars.start;

            GalbevelDraw2DStructural.Create();

            // The new structure gets the result of clone(), not the bound structure's own data
            // object.
            GalbevelDraw2DStructural.current.SetData(structureData.GetData().clone(),false);
        }

        public void RefreshToolRotate()
        {
            // The tool is re-initialised only when it exists and is active in the hierarchy; a
            // hidden tool is left alone.
            if (GalbevelDrawToolRotate.instance != null && GalbevelDrawToolRotate.instance.gameObject.activeInHierarchy)
            { 
                GalbevelDrawToolRotate.instance.Init(structureData);
            }
        }
    }
}
