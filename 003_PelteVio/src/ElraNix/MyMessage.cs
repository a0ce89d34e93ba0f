using ElraNix.DataNotConfuser;
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// One message of the message centre's list (missing from the tree; written from its callers): it shows the
    /// message's title, text and time, and whether it was read; its delete button removes the message
    /// (MessageList.RemoveSingleMsg). Close hides the row when the page has no message for it.
    /// </summary>
    public class MyMessage : UIInterface
    {
        [SerializeField] private Text m_TitleText;
        [SerializeField] private Text m_ContentText;
        [SerializeField] private Text m_TimeText;
        /// <summary>Shown while the message is unread.</summary>
        [SerializeField] private GameObject m_NotReadMark;
        [SerializeField] private Button m_DeleteButton;

        private MessageBaseData m_MessageData;

        void Start()
        {
            if (m_DeleteButton != null)
            {
                m_DeleteButton.onClick.AddListener(OnClickDelete);
            }
        }

        public override void setUIData(UIData _data)
        {
            m_MessageData = _data as MessageBaseData;
            if (m_MessageData == null)
            {
                Close();
                return;
            }
            gameObject.SetActive(true);
            m_TitleText.text = m_MessageData.msgTitle;
            m_ContentText.text = m_MessageData.content;
            if (m_TimeText != null)
            {
                m_TimeText.text = StaticFunction.GetStringDayTime(m_MessageData.add_time);
            }
            if (m_NotReadMark != null)
            {
                m_NotReadMark.SetActive(m_MessageData.is_read != "1");
            }
        }

        public void Close()
        {
            m_MessageData = null;
            gameObject.SetActive(false);
        }

        private void OnClickDelete()
        {
            if (m_MessageData != null && MessageList.instance != null)
            {
                MessageList.instance.RemoveSingleMsg(m_MessageData.message_id);
            }
        }
    }
}
