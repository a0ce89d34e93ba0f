/*
 * Progress overlay with a fill image, a percentage text and a description. While it is enabled,
 * UIManager.SetTransMoveState is switched off, and it is switched back on when the overlay is
 * disabled. ShowUploadProgress loads the "ProgressBar" UI; ShowProgress resets it to 0 and shows
 * the description; SetProgress updates the fill; HideProgress resets it, deactivates it and
 * destroys the loaded UI.
 */
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// 进度指示器
    /// </summary>
    public class GalbevelProgressIndicator : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it refers to the most recently awakened indicator. It is never cleared.
        /// </summary>
        public static GalbevelProgressIndicator  instance;
        public LinearProgressIndicator m_LinearProgressIndicator;

        [SerializeField] Image m_ProgressImage;
        [SerializeField] Text m_ProgressText;
        [SerializeField] Text m_DescText;
        [SerializeField] GameObject m_CircleProgressBar;

        private void Awake()
        {
            instance = this;
        }

        private void OnEnable()
        {
            UIManager.SetTransMoveState(false);
        }

        private void OnDisable()
        {
            UIManager.SetTransMoveState(true);
        }

        public static GalbevelProgressIndicator ShowUploadProgress()
        {
            // Loads the "ProgressBar" UI under the normal canvas and activates it; the result is
            // null if the loaded object has no GalbevelProgressIndicator.
            GameObject progressInterface = PelteVio.GalbevelUIManager.Instance.LoadUI("ProgressBar", PelteVio.GalbevelUIManager.Instance.NormalUICanvas.transform);
            progressInterface.SetActive(true);
            GalbevelProgressIndicator progressBar = progressInterface.GetComponent<GalbevelProgressIndicator>();
            return progressBar;
        }

        /// <summary>
        /// 显示进度
        /// </summary>
        /// <param name="_desc"></param>
        public void ShowProgress(string _desc = "正在上传")
        {
            if (this.gameObject != null)
            {
                // Resetting to 0 before showing hides any value left from an earlier upload.
                SetCircleProgressValue(0);
                m_CircleProgressBar.SetActive(true);
            }
            if (this.gameObject != null)
            {
                this.gameObject.SetActive(true);
                m_DescText.text = _desc;
            }
           
        }

        /// <summary>
        /// 设置进度值
        /// </summary>
        /// <param name="_value"></param>
        public void SetProgress(float _value)
        {
            SetCircleProgressValue(_value);
        }

        /// <summary>
        /// 隐藏进度
        /// </summary>
        public void HideProgress()
        {
            m_CircleProgressBar.SetActive(false);
            SetCircleProgressValue(0);
            this.gameObject.SetActive(false);

            // Destroys the loaded "ProgressBar" UI with no delay, so a later upload has to call
            // ShowUploadProgress again.
            PelteVio.GalbevelUIManager.Instance.DestoryUI("ProgressBar", 0f);
        }


        /// <summary>
        /// Expects 0 to 1. For 0.456 the fill is 0.456 and the text is "45%" because the cast
        /// truncates. Any exception, such as one from an unassigned field, is logged and not
        /// thrown.
        /// </summary>
        private void SetCircleProgressValue(float _value)
        {
            try
            {
                m_ProgressImage.fillAmount = _value;
                m_ProgressText.text = (int)(100 * _value) + "%";
            }catch(System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }
}
