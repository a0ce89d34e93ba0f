/*
 * Pages through the account's balance records. loadDataThread posts the user id, token, page size
 * and page number to the balance-list URL, checks the response code, and passes either parsed
 * BalanceListData or null to setUIData. BalanceListData fills the balance label, the pooled rows
 * in uis and the page-turn control, while null hides every row. The row pool, page size, current
 * page, listData and page-turn control are inherited from VirtualListUI2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ElraNix.DataNotConfuser;
using UnityEngine.UI;
using BestHTTP;
using LitJson;
using ElraNix;
namespace ElraNix
{
    /// <summary>
    /// 余额明细列表.
    /// </summary>
    public class BalanceListUI : VirtualListUI2<BalanceListData>
    {
        /// <summary>
        /// Assigned in Awake, so if several instances exist it refers to whichever one woke last.
        /// </summary>
        public static BalanceListUI instance;

        [SerializeField]
        private Text m_BalanceText;

        public void Awake()
        {
            instance = this;
        }
        public void Start()
        {
        }
        public override void setUIData(UIData _data)
        {
            Debuger.Log("BalanceListData.setUIData!");
            // Null clears the view by hiding every pooled row. The pager is hidden only on the
            // first page (currentPage 0); on later pages it keeps its last state. Types other than
            // null or BalanceListData are ignored.
            if(_data==null)
            {
                int listcount = uis.Count;
                for (int i = 0; i < listcount; i++)
                {
                    uis[i].gameObject.SetActive(false);
                }
                if (currentPage == 0)
                {
                    m_UITurnPage.gameObject.SetActive(false);
                }
            }else if(_data is BalanceListData)
            {
                SetBalanceListData(_data as BalanceListData);
            }
        }


        private void SetBalanceListData(BalanceListData _data)
        {
            // A missing balance shows "---" in the same formatted label rather than an empty
            // value.
            if (_data.data.balance != null)
            {
                m_BalanceText.text = string.Format("余额: <color=#ff5d5d> <size=24><b>{0}</b></size></color> 元", _data.data.balance);
            }
            else
            {
                m_BalanceText.text = string.Format("余额: <color=#ff5d5d> <size=24><b>{0}</b></size></color> 元","---");
            }

            Debuger.Log("BalanceListData!");
            // Records beyond the pool size are dropped. With 12 records and 10 rows, only the
            // first 10 are shown; with 3 records, rows 3 to 9 are hidden below.
            int count = _data.data.list.Count;
            if (count > uis.Count)
            {
                count = uis.Count;
            }
            for (int i = 0; i < count; i++)
            {
                uis[i].setUIData(_data.data.list[i]);
            }
            if (count < uis.Count)
            {
                int uicount = uis.Count;
                for (int i = count; i < uicount; i++)
                {
                    uis[i].gameObject.SetActive(false);
                }
            }
            try
            {
                // Stays 0 when count is null, which takes the branch that hides the pager.
                int countTotal = 0;
                if (_data.data.count != null)
                {
                    // Int32.Parse throws on non-numeric or out-of-range text. The catch below logs
                    // it and leaves the pager as it was.
                    countTotal = Int32.Parse(_data.data.count);
                }
                else
                {
                    Debuger.LogError("数量有问题，无法查看到~");
                }
                if (countTotal == 0)
                {
                    m_UITurnPage.gameObject.SetActive(false);
                }
                else
                {
                    // Rounds up to whole pages: 25 records with page_num 10 gives 2, and the
                    // remainder 5 adds one, making 3. Exactly 20 gives 2. A page_num of 0 throws
                    // here and lands in the catch.
                    int total_Page = countTotal / page_num;
                    if (countTotal % page_num != 0)
                    {
                        //余数不是0，用于必须多一页

                        total_Page = total_Page + 1;
                    }
                    Debuger.Log("_total_page :" + total_Page);
                    m_UITurnPage.gameObject.SetActive(true);
                    m_UITurnPage.Init(total_Page, currentPage);
                }
            }
            catch (Exception e)
            {
                Debuger.LogError(e.ToString());
            }

        }

        /// <summary>
        /// 获取加载列表数据Url
        /// </summary>
        /// <returns></returns>
        public override string getLoadUrl()
        {
            return UrlManager.GetBalanceListUrl();
        }

        public override IEnumerator loadDataThread(int _page)
        {
            // Form POST; the server gets the page number passed in, not currentPage.
            HTTPRequest request = new HTTPRequest(new Uri(getLoadUrl()), HTTPMethods.Post);


            // LoginUI.userData must already be set, since its user_id and token are read before
            // the request is sent.
            request.AddField("user_id", LoginUI.userData.data.user_id);
            request.AddField("page_num", page_num.ToString());
            request.AddField("page", _page.ToString());
            request.AddField("token", LoginUI.userData.data.token);
            request.Send();

            // Yields on the request so that Response is read only after the coroutine resumes.
            yield return StartCoroutine(request);

            // No response leaves result null, so the whole parsing block is skipped and the list
            // keeps its current contents.
            string result = request.Response != null ? request.Response.DataAsText : null;

            Debuger.Log("resutl =》" + result);
            Debuger.Log("Request url: " + getLoadUrl());
            if (result != null)
            {
                try
                {
                    // This first parse is used only to read the status code. The body is parsed
                    // again as BalanceListData only for the codes that need it.
                    PreUIData predata = JsonMapper.ToObject<PreUIData>(result);

                    // Codes 1000 and 1003 both clear the list. Any code not handled here changes
                    // nothing.
                    if (predata.code.Equals("1000"))
                    {
                        setUIData(null);
                    }
                    else if (predata.code.Equals("1001"))
                    {
                        listData = JsonMapper.ToObject<BalanceListData>(result);
                        setUIData(listData);
                    }
                    else if (predata.code.Equals("1002"))
                    {
                        listData = JsonMapper.ToObject<BalanceListData>(result);
                        // For 1002 the count is forced to "0" and the list emptied, so every row
                        // and the pager are hidden. The balance from the response is still shown.
                        listData.data.count = "0";
                        listData.data.list = new List<CostData>();
                        setUIData(listData);
                    }
                    else if (predata.code.Equals("1003"))
                    {
                        setUIData(null);
                    }
                }
                catch (Exception e)
                {
                    // JSON or display errors are only logged, and the list may be left partly
                    // updated.
                    Debuger.Log(e.ToString());
                }
            }

            yield return null;
        }
    }
}
