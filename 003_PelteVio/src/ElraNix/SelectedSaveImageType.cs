/*
 * Size-choice button for the save dialog. Each instance carries a resolution and its colours, and
 * a static field holds the one selected instance that the save coroutines read. Selecting one
 * deselects the previous choice, and ReleaseSelected clears the choice entirely.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// 记载选择图片的类型，是选择的效果图还是全景图。
    /// </summary>
    public class SelectedSaveImageType : MonoBehaviour
    {
        [SerializeField]
        private Outline m_Outline;
        [SerializeField]
        private Text m_ResolutionText;
        [SerializeField]
        private Text m_PayTypeText;

        [SerializeField]
        private Color m_UnSelectedColor;
        [SerializeField]
        private Color m_SelectedColor;

        public SaveImageType m_SaveImageType;
        [SerializeField]
        private Button m_ThisButton;

        /// <summary>
        /// Defaults to 800 by 600. The x value becomes the width of saved images; for flat images,
        /// y becomes the height.
        /// </summary>
        public Vector2 m_ResolutionSize = new Vector2(800, 600);

        /// <summary>
        /// Shared by all instances, so at most one size is selected at a time; null means nothing
        /// is chosen.
        /// </summary>
        public static SelectedSaveImageType m_SelectedSaveImageType = null;

        #region Unity CallBack

        // Use this for initialization
        void Start()
        {
            m_ThisButton.onClick.AddListener(OnClickThisButton);

        }

        #endregion

        #region Private MethodList

        /// <summary>
        /// 当重子按钮的时候
        /// </summary>
        void OnClickThisButton()
        {
            SetSelectedState(true);
        }

        #endregion

        #region Public API

        /// <summary>
        /// 设置选中状态。
        /// </summary>
        /// <param name="_isSelected"></param>
        public void SetSelectedState(bool _isSelected)
        {
            // Re-selecting the current choice returns early instead of deselecting and reselecting
            // itself.
            if (this == m_SelectedSaveImageType && _isSelected)
            {
                return;
            }

            if (_isSelected)
            {
                if (m_SelectedSaveImageType != null)
                {
                    // Deselecting the old choice only recolours it; the static field is then
                    // overwritten with this instance.
                    m_SelectedSaveImageType.SetSelectedState(false);
                }

                m_SelectedSaveImageType = this;
                m_Outline.effectColor = m_SelectedColor;
                m_ResolutionText.color = m_SelectedColor;
                m_PayTypeText.color = m_SelectedColor;
            }
            else
            {
                // Deselecting does not clear the static field; ReleaseSelected does both.
                m_Outline.effectColor = m_UnSelectedColor;
                m_ResolutionText.color= m_UnSelectedColor;
                m_PayTypeText.color = m_UnSelectedColor;
            }
        }
        
        /// <summary>
        /// 释放选中状态
        /// </summary>
        public static void ReleaseSelected()
        {
            if (m_SelectedSaveImageType != null)
            {
                m_SelectedSaveImageType.SetSelectedState(false);
                m_SelectedSaveImageType = null;
            }
        }

        #endregion

    }
}
