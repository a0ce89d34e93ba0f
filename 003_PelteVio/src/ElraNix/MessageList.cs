/*
 * Drives a paged message list screen: each load posts the user id, token, page index and a page
 * size of 15 to the message-list endpoint, and the reply fills the row items. Every reply is first
 * read only for its code. "1001" means success, and "1000" is ignored. "1002" hides the list on a
 * load and is ignored elsewhere. Any other code sends the user back to login. Mark-all-read,
 * delete-all-read (after a confirm dialog) and single delete each post to their own endpoint and
 * reload the list on success, so the rows are rebuilt from a new server reply. loadData stops
 * every coroutine on this component before starting its own request.
 */
using ElraNix.DataNotConfuser;
using ElraNix.UI;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;


namespace ElraNix
{
	/// <summary>
	/// 消息列表
	/// </summary>
	public class MessageList : UIInterface
	{
		/// <summary>
		/// Set in Awake, so it refers to the most recently awakened list.
		/// </summary>
		public static MessageList instance;
		/// <summary>
		/// 每页消息数量
		/// </summary>
		private const int m_nPageMsgNum = 15;

		/// <summary>
		/// setUIData fills these rows by message position, so there must be at least as many rows
		/// as a page can hold (15); otherwise a full page throws and the load's catch only logs it.
		/// </summary>
		[SerializeField] private List<MyMessage> m_szpMyMessage = new List<MyMessage> ();	//消息列表中的消息项目
		[SerializeField] private UITurnPage2 m_pTurnPage;
		[SerializeField] protected ScrollRect m_ScrollRect;

		/// <summary>
		/// 消息列表数据
		/// </summary>
		private MessageListData m_vMessageList;

		/// <summary>
		/// Page index of the last requested load; read-all reloads this page and the pager is
		/// initialised with it.
		/// </summary>
		private int m_nCurrentPageNum = 0;
		/// <summary>
		/// Stays false until Start has run. OnEnable runs before Start on first activation, so only
		/// Start loads page 0 then; later re-enables reload through OnEnable.
		/// </summary>
		private bool m_IsStart = false;

		/// <summary>
		/// 全部已读
		/// </summary>
		[SerializeField] Button m_OneKeyReadAllButton;
		[SerializeField] Button m_pRemoveAllReadMsgsBtn;

		#region ---------------------MonoBehaviour---------------------
		void Awake ()
		{
			instance = this;
		}

		void Start()
		{
			loadData (0);

			m_IsStart = true;

			//全部已读按钮
			m_OneKeyReadAllButton.onClick.AddListener (OnClickOneKeyRead);
			// Listeners are added once in Start, so re-enabling the panel does not stack duplicate
			// handlers.
			m_pRemoveAllReadMsgsBtn.onClick.AddListener (OnClickRemoveAllReadMessage);
		}

        void OnEnable()
        {
            if (m_IsStart)
            {
                loadData(0);
            }
        }


		void OnDisable()
		{

            // When the list closes, the title view, if the UI manager has it, is told to update
            // its message status.
            GameObject TitleUIView = PelteVio.GalbevelUIManager.Instance.GetGameObjectByName ("TitleUIView");
			if (TitleUIView != null) {
				TitleUIView.GetComponent<TitleUIView> ().UpdateMyMsgStatus ();
			}

			Debuger.Log ("Message List OnDisable!!!");
		}
		#endregion

		public override void loadData (int _page = 0)
		{
			// Cancels any list request still waiting so an older reply cannot overwrite a newer
			// page; this also stops a read-all or delete request running on this component.
			StopAllCoroutines ();
			m_nCurrentPageNum = _page;
			StartCoroutine (loadDataThread (_page));
		}

        public override void setUIData(UIData _data)
        {
            Debuger.Log("MessageList setUIDTA");
            // A null value comes from a "1002" list reply: every row is closed and the pager
            // hidden.
            if (null == _data)
            {
                //消息体的数量显示不出来亦或时显示的状态不对，那么就给悉数关闭
                for (int i = 0; i < m_szpMyMessage.Count; ++i)
                {
                    m_szpMyMessage[i].Close();
                }
                //关闭页码的显示
                m_pTurnPage.gameObject.SetActive(false);
                return;
            }

            if (_data is MessageListData)
            {
                // A missing data or list throws here; when called from loadDataThread the
                // exception is caught and logged there.
                List<MessageBaseData> ListMessage = (_data as MessageListData).data.list;
                int i = 0;
                for (;i < ListMessage.Count;++i)
                {
                    m_szpMyMessage[i].setUIData(ListMessage[i]);
                }

                //多余的消息栏进行关闭
                while (i < m_szpMyMessage.Count)
                {
                    m_szpMyMessage[i].Close();
                    ++i;
                }

                //对页数进行计算 且 进行页码的设置
                try
                {
                    // A non-numeric count throws a FormatException that the catch below logs,
                    // leaving the pager as it was.
                    int _total_item = 0;
                    if ((_data as MessageListData).data.count != null)
                    {
                        _total_item = int.Parse((_data as MessageListData).data.count);
                    }
                    else
                    {
                        Debuger.LogError("数量有问题，无法查看到~");
                    }

                    // With zero items this returns out of the try, so the pager keeps its previous
                    // state and the scroll position is not reset.
                    if (_total_item == 0)
                    {
                        return;
                    }

                    // Rounds up: 31 items gives 31 / 15 = 2 with remainder 1, so 3 pages; 30 items
                    // gives exactly 2.
                    int _total_page = _total_item / m_nPageMsgNum;
                    if (_total_item % m_nPageMsgNum != 0)
                    {
                        ++_total_page;
                    }

                    Debuger.Log("_total_page :" + _total_page);
                    //开启页码的显示
                    m_pTurnPage.gameObject.SetActive(true);
                    m_pTurnPage.Init(_total_page, m_nCurrentPageNum);
                }
                catch(Exception e)
                {
                    Debuger.LogError(e.ToString());
                }

                //滚动条至于顶端
                m_ScrollRect.verticalNormalizedPosition = 1.0f;
            }
        }

		public IEnumerator loadDataThread (int _page)
		{
			HTTPRequest request = new HTTPRequest (new Uri (UrlManager.GetMessageListUrl ()), HTTPMethods.Post);
			request.AddField ("user_id", LoginUI.userData.data.user_id);
			request.AddField ("page", _page.ToString ());
			request.AddField ("page_num", m_nPageMsgNum.ToString ());
			request.AddField ("token", LoginUI.userData.data.token);
			request.Send ();
			// The request is yielded as a coroutine, so the method resumes only once the request
			// has finished.
			yield return StartCoroutine (request);
			
			// With no response, result stays null and nothing on screen changes.
			string result = request.Response != null ? request.Response.DataAsText : null;
			Debuger.Log ("resutl =》" + result);
			
			Debuger.Log ("Request Url: " + UrlManager.GetMessageListUrl());
			
			
			if (null != result) {
				try {
					// Only the code is read first; the full MessageListData parse happens just for
					// "1001".
					PreUIData predata = JsonMapper.ToObject<PreUIData>(result);
					if (predata.code.Equals("1000")) {
						
					} else if (predata.code.Equals("1001")) {
						m_vMessageList = JsonMapper.ToObject<MessageListData>(result);
						setUIData(m_vMessageList);
					} else if (predata.code.Equals("1002")) {
						setUIData(null);
					}
					else {
						// Any code other than the three handled ones is treated as a session lost
						// elsewhere and forces a new login.
						StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
					}
				} catch (Exception e) {
					Debuger.Log(e.ToString());
				}
			}
			yield return null;
		}


		/// <summary>
		/// 响应全部已读按钮
		/// </summary>
		void OnClickOneKeyRead()
		{
			StartCoroutine(ReadAllMessageThread());
		}

		IEnumerator ReadAllMessageThread()
		{
			HTTPRequest request = new HTTPRequest(new System.Uri(UrlManager.GetMessageAllReadUrl()), HTTPMethods.Post);
			request.AddField("user_id", LoginUI.userData.data.user_id);
			request.AddField("token", LoginUI.userData.data.token);
			
			request.Send();
			yield return StartCoroutine(request);

			string result = request.Response != null ? request.Response.DataAsText : null;
			Debuger.Log("resutl =》" + result);

			Debuger.Log("Request Url: " + UrlManager.GetMessageAllReadUrl());


			if (null != result)
			{
				try
				{
					ElraNix.DataNotConfuser.PreUIData predata = JsonMapper.ToObject<PreUIData>(result);
					if (predata.code.Equals("1000"))
					{
						
					}
					else if (predata.code.Equals("1001"))
					{
                        MaterialUI.SnackbarManager.Show("全部已读", 0.5f, new Color(0, 0, 0, 1.0f), new Color(255, 255, 255, 255), 18, string.Empty, () =>
                        {
                            Debuger.Log("Action clicked");
                        });

						// Reloads the page the user is on, so the rows show their new read state.
						loadData(m_nCurrentPageNum);
					}
					else if (predata.code.Equals("1002"))
					{

					}
					else
					{
						StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
					}
				}
				catch (Exception e)
				{
					Debuger.Log(e.ToString());
				}
			}

		}


		/// <summary>
		/// 响应删除全部已读按钮
		/// </summary>
		void OnClickRemoveAllReadMessage()
		{
			// The dialog is created under the main canvas; if it has no TwoCallBacksDialog
			// component it is destroyed again and nothing is asked.
			GameObject MyDialog = PelteVio.GalbevelUIManager.Instance.LoadUI ("TwoCallBackDialog", UIManager.instance.m_pMainCanvas.transform);
			MyDialog.SetActive (true);
			TwoCallBacksDialog myMessage = MyDialog.GetComponent<TwoCallBacksDialog> ();

			if (myMessage == null) {
				PelteVio.GalbevelUIManager.Instance.DestoryUI ("TwoCallBackDialog");
				return;
			}

			// Confirming starts the delete request; cancelling only destroys the dialog.
			myMessage.SetDialogInfo ("是否删除所有已读消息？", RemoveAllReadMessage,CancelRemoveAllReadMessage);

		}

		void CancelRemoveAllReadMessage()
		{
			PelteVio.GalbevelUIManager.Instance.DestoryUI ("TwoCallBackDialog");
		}

		void RemoveAllReadMessage()
		{
			StartCoroutine (RemoveAllReadMessageThread ());
		}

		IEnumerator RemoveAllReadMessageThread()
		{
			HTTPRequest request = new HTTPRequest(new System.Uri(UrlManager.GetRemoveAllReadMsgsUrl()), HTTPMethods.Post);
			request.AddField("user_id", LoginUI.userData.data.user_id);
			request.AddField("token", LoginUI.userData.data.token);
			
			request.Send();
			yield return StartCoroutine(request);
			
			string result = request.Response != null ? request.Response.DataAsText : null;
			Debuger.Log("resutl =》" + result);
			
			Debuger.Log("Request Url: " + UrlManager.GetRemoveAllReadMsgsUrl());
			
			
			if (null != result)
			{
				try
				{
					ElraNix.DataNotConfuser.PreUIData predata = JsonMapper.ToObject<PreUIData>(result);
					if (predata.code.Equals("1000"))
					{
						
					}
					else if (predata.code.Equals("1001"))
					{
						MaterialUI.SnackbarManager.Show("删除全部已读成功", 0.5f, new Color(0, 0, 0, 1.0f), new Color(255, 255, 255, 255), 18, string.Empty, () =>
                        {
                            Debuger.Log("Action clicked");
                        });
						
						// Goes back to page 0, since removing messages can shrink the page count
						// below the current page.
						loadData(0);
					}
					else if (predata.code.Equals("1002"))
					{

					}
					else
					{
						StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
					}
				}
				catch (Exception e)
				{
					Debuger.Log(e.ToString());
				}
			}
		}

		/// <summary>
		/// 删除单项消息
		/// </summary>
		/// <param name="_message_id">消息的ID</param>
		public void RemoveSingleMsg(string _message_id)
		{
			StartCoroutine(RemoveSingleMsgThread(_message_id));
		}

		IEnumerator RemoveSingleMsgThread(string _message_id)
		{
			HTTPRequest request = new HTTPRequest(new System.Uri(UrlManager.GetRemoveSingleMsgUrl()), HTTPMethods.Post);
			request.AddField("user_id", LoginUI.userData.data.user_id);
			request.AddField("token", LoginUI.userData.data.token);
			// Same fields as the bulk calls plus the id of the message to delete.
			request.AddField("message_id", _message_id);

			request.Send();
			yield return StartCoroutine(request);

			string result = request.Response != null ? request.Response.DataAsText : null;
			Debuger.Log("resutl =》" + result);

			Debuger.Log("Request Url: " + UrlManager.GetRemoveSingleMsgUrl());


			if (null != result)
			{
				try
				{
					ElraNix.DataNotConfuser.PreUIData predata = JsonMapper.ToObject<PreUIData>(result);
					if (predata.code.Equals("1000"))
					{

					}
					else if (predata.code.Equals("1001"))
					{
						// A successful delete reloads page 0, as after a bulk removal.
						loadData(0);
					}
					else if (predata.code.Equals("1002"))
					{

					}
					else
					{
						StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
					}
				}
				catch (Exception e)
				{
					Debuger.Log(e.ToString());
				}
			}
				
				
			
		}
	}
}
