/*
 * A popup form that edits one door on a wall: the height and width slider-input pairs write
 * straight to the bound door, and its buttons delete or copy it. SetDoor must run first, because
 * it binds the door, sets each slider's range from the door's wall and loads the door's current
 * sizes. While enabled, the form listens for the close-popup event and the copy key. Copy creates
 * a new door from the bound one's data and then rebinds the form to that copy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue
{
    /// <summary>
    /// 门的编辑框
    /// </summary>
    public class DoorWayInfoEditor : BasePopUIForm
    {
        [SerializeField] SliderInputBind m_pHeightSliderInputBind;
        [SerializeField] SliderInputBind m_pWidthSliderInputBind;
        [SerializeField] Button m_pCopyBtn;
        [SerializeField] Button m_pDelBtn;
        /// <summary>
        /// Stays null until SetDoor runs; Delete and Copy dereference it, so they need a bound
        /// door.
        /// </summary>
        private GalbevelDraw2DDoor draw2DDoor;

        private float length;
        private float width;

        public void Start()
        {
            OnStart();
        }

        /// <summary>
        /// Registering on enable and unregistering on disable keeps one handler per event, even
        /// when the form is shown and hidden many times.
        /// </summary>
        void OnEnable()
        {
            PelteVio.RegisterEvent("ClosePopUIForm", HideUI);
            PelteVio.RegisterEvent(ConstEventName.KeyCopy, KeyCopy);
        }

        void OnDisable()
        {
            PelteVio.UnregisterEvent(ConstEventName.KeyCopy, KeyCopy);
            PelteVio.UnregisterEvent("ClosePopUIForm", HideUI);
        }

        /// <summary>
        /// Listeners are added here, and Start calls this once; calling it again would add each
        /// listener a second time.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            m_pHeightSliderInputBind.m_pSlider.onValueChanged.AddListener(ChangeHeight);
            m_pWidthSliderInputBind.m_pSlider.onValueChanged.AddListener(ChangeWidth);
            m_pDelBtn.onClick.AddListener(Delete);
            m_pCopyBtn.onClick.AddListener(Copy);
        }


        #region 保存修改 获取修改

        public void SetDoor(GalbevelDraw2DDoor _draw2DDoor, float _min = 0.1f, float _max = 3)
        {
            // No door takes the slider changes while the ranges are set: a range that clamps the
            // previous door's value fires the change listener, which would write it to this door.
            draw2DDoor = null;
            // Each range is set before its value, because InputFieldToSlider clamps to the current
            // slider bounds.
            m_pHeightSliderInputBind.SetSliderArea(0.1f,
                _draw2DDoor.GetBelongWall().GetHight());
            m_pWidthSliderInputBind.SetSliderArea(1.2f,
                _draw2DDoor.GetBelongWall().GetLength());
            draw2DDoor = _draw2DDoor;
            m_pHeightSliderInputBind.InputFieldToSlider(_draw2DDoor.GetHeight().ToString());
            m_pWidthSliderInputBind.InputFieldToSlider(_draw2DDoor.GetWidth().ToString());
        }

        /// <summary>
        /// Loads values into both binds without changing their ranges; _length feeds the height
        /// bind.
        /// </summary>
        public void SetData(float _length, float _width)
        {
            m_pHeightSliderInputBind.InputFieldToSlider(_length.ToString());
            m_pWidthSliderInputBind.InputFieldToSlider(_width.ToString());
        }

        #endregion

        #region 修改门的尺寸

        /// <summary>
        /// Each slider change is written straight to the door, once SetDoor has set its ranges.
        /// </summary>
        private void ChangeHeight(float _f)
        {
            if (draw2DDoor == null) return;
            draw2DDoor.SetHeight(_f);
        }

        private void ChangeWidth(float _f)
        {
            if (draw2DDoor == null) return;
            draw2DDoor.SetWidth(_f);
        }

        #endregion

        /// <summary>
        /// Registered as the ClosePopUIForm handler, so Delete's close event hides this form.
        /// </summary>
        public override void HideUI(object _obj)
        {
            base.HideUI(_obj);
        }

        #region 删除

        /// <summary>
        /// The door is removed and the form closed before the history snapshot, so the saved state
        /// no longer holds the door.
        /// </summary>
        public void Delete()
        {
            draw2DDoor.Delete();
            PelteVio.SendEvent("ClosePopUIForm", null);
            HistoryManager.Instance.SaveCurrent();
        }

        #endregion


        /// <summary>
        /// Only reached while the form is enabled, because OnEnable and OnDisable add and remove
        /// this handler.
        /// </summary>
        private void KeyCopy(object obj)
        {
            Copy();
        }


        private void Copy()
        {
            // Entering add-door mode at its start state lets the new door go through placement.
            GalbevelDraw2DManage.SetModeSum(ModeSum.addDoor);
            GalbevelDraw2DManage.modeAddDrawDoorWin = ModeAddDoorWin.start;
            // Captured before Create replaces GalbevelDraw2DDoor.current.
            GalbevelDraw2DDoor old = GalbevelDraw2DDoor.current;
            GalbevelDraw2DDoor.Create();
            // The copy takes the edited door's data but the wall of the previous current door.
            GalbevelDraw2DDoor.current.SetData(draw2DDoor.GetData(),
                old.GetBelongWall());
            // Later slider changes now go to the copy, not to the original door.
            draw2DDoor = GalbevelDraw2DDoor.current;
        }
    }
}
