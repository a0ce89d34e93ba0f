/*
 * Shows a short text notice. DisplayNotices loads the NoticePrefab UI under the given parent
 * through GalbevelUIManager, writes the message with SetNoticesText, then passes the prefab name
 * and _time to DestoryUI. Nothing happens unless both the GalbevelUIManager and ElraNix.UIManager
 * instances exist.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio;

/*
 * 这个控制在
 * MyDesignListUI的底下
 * 
 * 
 */

public class GalbevelNotice : MonoBehaviour
{
	[SerializeField]
	private Text 	m_pNoticeText 	= null;

	public void SetNoticesText (string _notice_str)
	{
		m_pNoticeText.text = _notice_str;
	}

	public static void DisplayNotices(string _str, Transform _parent, float _time){
		if (GalbevelUIManager.Instance != null && ElraNix.UIManager.instance != null) {
			GameObject _notice_obj = GalbevelUIManager.Instance.LoadUI ("NoticePrefab", _parent);
			_notice_obj.SetActive (true);
			GalbevelNotice	notice = _notice_obj.GetComponent<GalbevelNotice> ();
			// A prefab without this component is hidden and never passed to DestoryUI.
			if (notice == null) {
				_notice_obj.SetActive (false);
				return;
			}
			notice.SetNoticesText (_str);
			GalbevelUIManager.Instance.DestoryUI ("NoticePrefab", _time);
		}
	}
}
