/*
 * Drives a paged message inbox. It fetches one page of message summaries and fills the fixed set
 * of item views in rootview's list, and it loads a message's full text only when its view is
 * clicked. ResetUIData is the single entry point. Start, the pager, the two bulk buttons, the
 * delete confirmation and the global refresh action all call it. It hides every item, stops
 * running coroutines and starts _ResetUIData, which waits for loadDataThread to store the page in
 * m_vMessageList before it sizes the pager and binds the views. The page size always equals the
 * number of item views, and a click reads whichever list the latest load stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ElraNix.DataNotConfuser;
using ElraNix;
using ElneNix;
using PelteVio.UI;

namespace DraveVex
{
    public class mctrl_message : MonoBehaviour
    {
        public mui_message_rootview rootview;

        /// <summary>
        /// Most recently fetched page. It is written by loadDataThread and read by _ResetUIData and
        /// _loadContent, and it stays null until the first fetch finishes.
        /// </summary>
        MessageListData m_vMessageList;
        /// <summary>
        /// Page last passed to ResetUIData, so refresh, mark-all-read and single delete redraw the
        /// same page.
        /// </summary>
        int currentpage;

        /// <summary>
        /// Waits one frame, then takes the summary at index in the current page and fetches its
        /// details. index is the view's position in the list view, which matches its list position
        /// because _ResetUIData binds view i to list[i].
        /// </summary>
        IEnumerator _loadContent(mui_message_view view,int index)
        {
            yield return null;

            MessageBaseData ud = m_vMessageList.data.list[index];
            MessageDetailData detil = null;

            yield return new WaitForAction(() =>
            {
                detil = MelviVex.AutoInterface.GetMessageDetails(ud.message_id, ud.message_type);
            });

            // The content is written to the view only after the detail fetch has completed.
            view.SetUIData_content(detil.data.content);
        }

        /// <summary>
        /// Stores page _page (m_nPageMsgNum entries per page) in m_vMessageList. Callers yield on
        /// this coroutine so the field is set before they read it.
        /// </summary>
        public IEnumerator loadDataThread(int _page,int m_nPageMsgNum)
        {
            yield return new WaitForAction(() =>
            {
                m_vMessageList = MelviVex.AutoInterface.GetAllMyMessage(_page,m_nPageMsgNum);
            });
           
        }

        IEnumerator _ResetUIData(int _page,int m_nPageMsgNum)
        {
            yield return StartCoroutine(loadDataThread(_page, m_nPageMsgNum));

            int allcount = 0;
            if (m_vMessageList != null && m_vMessageList.data != null)
            {
                // count is the total across all pages, held as a string; int.Parse throws if it is
                // not numeric. If the list or its data is null, allcount stays 0.
                allcount = int.Parse(m_vMessageList.data.count);
            }

            // Pages are zero-based. With 23 messages and 5 per page, 23/5 = 4.6 rounds up to 5
            // pages, so MaxPageNumber becomes 4. With no messages it becomes -1.
            int allPageNumb = (int)Math.Ceiling(((double)allcount / m_nPageMsgNum) * 1.0);

            rootview.mui_paginationview.MinPageNumber = 0;
            rootview.mui_paginationview.MaxPageNumber = allPageNumb-1;
            rootview.mui_paginationview.CurrentPageNumber = _page;


            Debug.Log("_ResetUIData  _page=" + _page);

            // Messages from the first item of this page onward. With 23 total, page 4 and 5 per
            // page this gives 3, so views 0 to 2 are filled and 3 to 4 vanish. On earlier pages it
            // exceeds ItemCount and every view is filled.
            int pagecount = allcount - _page * m_nPageMsgNum;

            for (int i = 0; i < rootview.mui_listview.ItemCount; i++)
            {
             mui_message_view view = rootview.mui_listview.FindItemView(i);

                Debug.Log("注册事件  i=" + i);
                // Removing before adding leaves exactly one subscription, even though this runs on
                // every reload.
                view.OnPointerClickEvent -= View_OnPointerClickEvent;
                view.OnPointerClickEvent += View_OnPointerClickEvent;
                if(i < pagecount)
                {
                    MessageBaseData dt = m_vMessageList.data.list[i];
                    if(dt != null && view != null)
                    {
                        view.Show();

                        // Only "1" counts as read. SetUIData also clears the content and collapses
                        // the view.
                        view.SetUIData(dt.msgTitle, dt.content,dt.is_read=="1");
                        // Drops the handler from the previous binding, so the button deletes only
                        // the message now shown in this view.
                        view.btn_delete.onClick.RemoveAllListeners();
                        // The closure captures dt, so the confirmation removes this row's message
                        // even after the page changes.
                        view.btn_delete.onClick.AddListener(()=> {
                            if(dt != null)
                            {
                                Debug.Log("data  不为空");
                                UIOKCancelBox.Instance.ShowUI(new UIOKCancelBox.UIDataInput()
                                {
                                    title = "提示",
                                    message = "确定要删除这条信息吗？",
                                    OnClickOKButton = () => {
                                        try
                                        {
                                            Debug.Log("Try to remove message: " + dt.message_id);
                                            MelviVex.AutoInterface.RemoveSingleMsg(dt.message_id);

                                            // Reloads the current page. An exception from the
                                            // removal or from the reload is logged and not
                                            // rethrown.
                                            ResetUIData(currentpage);
                                        }
                                        catch (Exception e)
                                        {
                                            Debug.Log(e.ToString());
                                        }
                                    }
                                });
                            }
                        });
                    }

                }
                else
                {
                    view.Vanish();
                }


            }
        }

        /// <summary>
        /// Toggles the clicked view open or closed, moves the selection highlight to it alone and
        /// fetches its content. The fetch runs on every click, including the one that closes the
        /// view.
        /// </summary>
        void View_OnPointerClickEvent(object sender, EventArgs e)
        {
            Debug.Log("View_OnPointerClickEvent");
            mui_message_view view = sender as mui_message_view;

            view.IsOpened = !view.IsOpened;


            foreach (var item in rootview.mui_listview.FindAllDisplayedItemView())
            {
                item.IsSelected = false;
            }
            view.IsSelected = true;

            int index = rootview.mui_listview.FindItemIndex(view);
            StartCoroutine(_loadContent(view, index));
        }

        /// <summary>
        /// Hiding first keeps stale rows from showing during the fetch. StopAllCoroutines cancels
        /// any earlier load or content fetch, so an older page can't overwrite this one.
        /// </summary>
        public void ResetUIData(int _page=0)
        {
            Debug.Log("ResetUIData");
            currentpage = _page;
            for (int i = 0; i < rootview.mui_listview.ItemCount; i++)
            {
                mui_message_view view = rootview.mui_listview.FindItemView(i);
                view.Hide();
            }
            var m_nPageMsgNum = rootview.mui_listview.ItemCount;
            StopAllCoroutines();
            StartCoroutine(_ResetUIData(_page, m_nPageMsgNum));
        }

        /// <summary>
        /// 删除已阅主动
        /// </summary>
        /// <returns></returns>
        IEnumerator _delete_all_readed()
        {
            yield return new WaitForAction(() =>
            {
                MelviVex.AutoInterface.RemoveAllReadMessage();
            });
            // Returns to page 0 rather than currentpage, since the deletion can shrink the page
            // count.
            ResetUIData(0);
        }

        /// <summary>
        /// 阅读所有信息
        /// </summary>
        /// <returns></returns>
        IEnumerator _mark_all_as_readed()
        {
            yield return new WaitForAction(() =>
            {
                MelviVex.AutoInterface.ReadAllMessage();
            });
            ResetUIData(currentpage);
        }

        /// <summary>
        /// Wires the bulk buttons and the pager, then loads page 0.
        /// </summary>
        void Start()
        {
            rootview.btn_delete_all_readed.onClick.AddListener(()=> {
                StartCoroutine(_delete_all_readed());
            });

            rootview.btn_mark_all_as_readed.onClick.AddListener(()=> {
                StartCoroutine(_mark_all_as_readed());
            });
            rootview.mui_paginationview.OnCurrentPageNumberChangedEvent += Mui_paginationview_OnCurrentPageNumberChangedEvent;
            ResetUIData();
        }

        private void Mui_paginationview_OnCurrentPageNumberChangedEvent(object sender, EventArgs e)
        {
            ResetUIData(rootview.mui_paginationview.CurrentPageNumber);
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void Refresh()
        {
            ResetUIData(currentpage);
        }

        /// <summary>
        /// 当物体失效时
        /// </summary>
        public void OnDisable()
        {
            // Refresh is registered only while the object is enabled, so the global refresh skips
            // the inbox when it is disabled.
            PelteVio.GalbevelRefreshManager.UnRegisterRefreshAction(Refresh);
        }

        /// <summary>
        /// 当物体生效时
        /// </summary>
        public void OnEnable()
        {
            PelteVio.GalbevelRefreshManager.RegisterRefreshAction(Refresh);
        }
    }
}
