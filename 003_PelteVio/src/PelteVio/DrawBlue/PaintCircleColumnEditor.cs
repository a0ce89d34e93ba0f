/*
 * Popup editor for a round column. SetData binds a GalbevelDraw2DStructural and loads its radius
 * into a slider-and-input pair, and slider changes write the radius back to that structure. Delete
 * removes the structure, closes the popup and saves a history snapshot. Copy, from the button or
 * the KeyCopy event, puts the drawing manager into pillar-adding mode and creates a new structure
 * from a clone of the bound data. SetData must run before any control is used, since every handler
 * works on structureData.
 */
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using PelteVio.DrawBlue;
using ElraNix;
using MelviVex;

namespace PelteVio.DrawBlue
{
    public class PaintCircleColumnEditor : BasePopUIForm
    {
        [SerializeField]
        private Button m_pCopyBtn;//复制柱子
        [SerializeField]
        private Button m_pDelBtn;//删除柱子
        [SerializeField]
        private SliderInputBind m_pRadiusSliderInputBind;
        private float radius;//半径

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
            // Registered in OnEnable and removed in OnDisable, so the shared close and copy-key
            // events reach this editor only while it is enabled.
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
            m_pRadiusSliderInputBind.m_pSlider.onValueChanged.AddListener(ChangeRadius);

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

            // The radius goes in as text through the input side of the binding.
            m_pRadiusSliderInputBind.InputFieldToSlider(dataStructural.m_fRadius.ToString());
        }

        /// <summary>
        /// 改变柱子尺寸
        /// </summary>
        /// <param name="_f"></param>
        private void ChangeRadius(float _f)
        {
            this.radius = _f;
            // The bound structure changes on every slider step; no history snapshot is taken here.
            structureData.SetRadius(_f);

        }

        /// <summary>
        /// 删除
        /// </summary>
        private void Delete()
        {
            structureData.Delete();
            // The popup hides before the snapshot, and the snapshot is taken after the structure
            // is gone.
            HideUI(null);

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
            // Both the mode and the sub-mode are set before Create, so the new structure starts in
            // the pillar-placing state.
            GalbevelDraw2DManage.SetModeSum(ModeSum.addPillars);
            GalbevelDraw2DManage.modeAddPillars = ModeAddPillars.start;

            GalbevelDraw2DStructural.Create();
            // The new structure gets the result of clone(), not the bound structure's own data
            // object.
            GalbevelDraw2DStructural.current.SetData(structureData.GetData().clone(), false);
        }
    }
}
