/*
 * Runs the about panel: while it is enabled, UIManager's trans-move state is turned off and the
 * client version from UpdateVersionUI is shown. Disabling the panel turns the state back on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// 我的页面 - 用来显示关于我们信息
    /// </summary>
    public class MyInfoUI : MonoBehaviour
    {
        [SerializeField] private Button m_CloseButton;    //关闭按钮
        [SerializeField] private Button m_MaskButton;    //遮罩层
        [SerializeField] private Text m_pVersionText;  //版本Text

        #region MonoBehaviour
        void Start()
        {
            // The close button is optional, but the mask button must be assigned, as it is used
            // without a check.
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.AddListener(this.OnClickCloseWindow);
            }
            m_MaskButton.onClick.AddListener(OnClickCloseWindow);
        }

        void OnEnable()
        {
            UIManager.SetTransMoveState(false);

            if (null != m_pVersionText)
            {
                m_pVersionText.text = string.Format("优选VR客户端版本号：V{0}", UpdateVersionUI.m_CurVerNum);
            }
        }

        void OnDisable()
        {
            UIManager.SetTransMoveState(true);
        }
        #endregion

        #region override
        private void OnClickCloseWindow()
        {
            // Hiding first runs OnDisable, which restores the move state before the three named
            // UIs are destroyed through the UI manager.
            this.gameObject.SetActive(false);
            PelteVio.GalbevelUIManager.Instance.DestoryUI("mui_AboutRalvoVikApp_Info");
			PelteVio.GalbevelUIManager.Instance.DestoryUI ("mui_myinfo");
			PelteVio.GalbevelUIManager.Instance.DestoryUI ("CartPanel");
        }
        #endregion
    }
}
