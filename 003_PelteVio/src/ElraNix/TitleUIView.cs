using System.Collections;
using ElraNix.DataNotConfuser;
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// The title bar of the main screen (missing from the tree; written from its callers): it shows the signed-in
    /// user's name and the number of unread messages, which it asks the message list for again when the message
    /// centre closes (UpdateMyMsgStatus).
    /// </summary>
    public class TitleUIView : MonoBehaviour
    {
        [SerializeField] private Text m_UserNameText;
        /// <summary>The unread count's badge (PathConst.UnreadMsgNumber); hidden when every message is read.</summary>
        [SerializeField] private GameObject m_UnreadMsgNumber;
        [SerializeField] private Text m_UnreadMsgNumberText;

        public void SetUserData(LoginData _userData)
        {
            if (_userData != null && _userData.data != null && m_UserNameText != null)
            {
                m_UserNameText.text = _userData.data.user_name;
            }
            UpdateMyMsgStatus();
        }

        public void UpdateMyMsgStatus()
        {
            if (LoginUI.userData == null || LoginUI.userData.data == null || !gameObject.activeInHierarchy)
            {
                return;
            }
            StartCoroutine(UpdateMyMsgStatusThread());
        }

        private IEnumerator UpdateMyMsgStatusThread()
        {
            MessageListData list = null;
            yield return new WaitForAction(() =>
            {
                list = MelviVex.AutoInterface.GetAllMyMessage(0, 1);
            });
            int noRead = 0;
            if (list != null && list.data != null)
            {
                int.TryParse(list.data.no_read, out noRead);
            }
            if (m_UnreadMsgNumber != null)
            {
                m_UnreadMsgNumber.SetActive(noRead > 0);
            }
            if (m_UnreadMsgNumberText != null)
            {
                m_UnreadMsgNumberText.text = noRead.ToString();
            }
        }
    }
}
