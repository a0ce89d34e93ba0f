/*
 * Two-button confirmation dialog. SetDialogInfo sets the message, stores the confirm and cancel
 * actions and rewires both buttons. Confirm runs its action and then asks GalbevelUIManager to
 * destroy the TwoCallBackDialog UI with no delay; cancel only runs its action.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using MaterialUI;
using PelteVio;

public class TwoCallBacksDialog : MonoBehaviour
{
	//肯定按钮的方法
	public System.Action  	m_OnAffirmativeButtonClicked 	= null;
	//取消按钮的方法
	public System.Action 	m_OnCancalButtonClicked 	= null;

	[SerializeField]
	private Button			m_pConffirmButton			= null;
	[SerializeField]
	private Button			m_pCancelButton 			= null;
	[SerializeField]
	private Text			m_pAlertMsgText 			= null;

	public void SetDialogInfo (string _alertMsg, Action _confirmAction, System.Action _cancelAction)
	{
		m_pAlertMsgText.text = _alertMsg;
		m_OnAffirmativeButtonClicked = _confirmAction;
		m_OnCancalButtonClicked = _cancelAction;

		// Removing the listeners added by earlier SetDialogInfo calls makes each click invoke only
		// the latest actions.
		m_pConffirmButton.onClick.RemoveAllListeners ();
		// 添加监听
		m_pConffirmButton.onClick.AddListener (OnAffirmativeButtonClicked);
		m_pCancelButton.onClick.RemoveAllListeners ();
		// 添加监听
		m_pCancelButton.onClick.AddListener (OnDismissiveButtonClicked);
	}

	/// <summary>
	/// Raises the affirmative button clicked event.
	/// </summary>
	public void OnAffirmativeButtonClicked ()
	{
		//确定功能的方法
		m_OnAffirmativeButtonClicked.InvokeIfNotNull ();
		// Destruction comes after the callback, so the action runs while the dialog still exists.
		// The cancel handler below makes no such call.
		PelteVio.GalbevelUIManager.Instance.DestoryUI ("TwoCallBackDialog", 0f);
	}

	/// <summary>
	/// Raises the dismissive button clicked event.
	/// </summary>
	public void OnDismissiveButtonClicked ()
	{
		//取消功能的方法
		m_OnCancalButtonClicked.InvokeIfNotNull ();
	}
}
