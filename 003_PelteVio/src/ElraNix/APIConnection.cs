/*
 * Sends the app's account, favourite, order, design, image and version requests to the server with
 * BestHTTP. Each one runs as a Unity coroutine: it posts form fields, waits for the reply, parses
 * the JSON with LitJson and acts on the returned code. Almost every request reads the user id,
 * token, user name or password from LoginUI.userData, so login must fill that object before these
 * calls run; ReLoginThread refreshes it in place. Each reply is first decoded as PreUIData only to
 * read its code, and only the chosen code decodes it again into a richer type. Some flows chain:
 * OneKeyConfirm runs OneKeyOrder only after its check passes, AddEffectImage may run
 * SetCoverImage, and sendDesignContentToServerThread reloads what it saved.
 */
namespace ElraNix
{
    using LitJson;
    using PelteVio;
    using ElraNix.DataNotConfuser;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Every coroutine here is started with this component's StartCoroutine, so Unity stops all
    /// pending requests' handling when this GameObject is deactivated or destroyed. The response is
    /// then never processed, even if the server received the request.
    /// </summary>
    public class APIConnection : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. If several instances exist, the last one to wake wins, and the field stays
        /// null until any instance has woken.
        /// </summary>
        public static APIConnection instance;
        private BestHTTP.HTTPRequest request;
        public string error;
        /// <summary>
        /// Backing store for m_GalbevelProgressIndicator, which fills it lazily. The upload methods
        /// can also replace it directly.
        /// </summary>
        private GalbevelProgressIndicator indicator;
        /// <summary>
        /// Last upload fraction computed by OnUploadProgress, in the range 0 to 1 when the reported
        /// length is positive.
        /// </summary>
        private float load_progress;
        /// <summary>
        /// Hidden by BuySingleProductThread just before it opens the mall page for a code 1003
        /// reply.
        /// </summary>
        public GameObject m_CartUI;

        public void Awake()
        {
            instance = this;
        }

        public void BuySingleProduct(string _product_id)
        {
            // Fire and forget: the caller cannot wait for the result. Yield on
            // BuySingleProductThread directly when the next step must follow the order.
            base.StartCoroutine(this.BuySingleProductThread(_product_id));
        }

        public IEnumerator BuySingleProductThread(string _product_id)
        {
            // Orders authenticate with user name and password instead of user id and token, unlike
            // most other requests in this class.
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetOrderUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("user_name", LoginUI.userData.data.user_name);
            req.AddField("password", LoginUI.userData.data.password);
            // Quantity is fixed at 1 here. DesignJson builds the order payload string for that
            // single product.
            req.AddField("order_data", DesignJson.GenerateOneProductOrderString(_product_id, 1));
            req.Send();
            // A BestHTTP request is itself an enumerator, so starting it as a coroutine and
            // yielding on it suspends until the request completes in any state.
            yield return base.StartCoroutine(req);
            // With no response object the text stays null and the whole handling block is skipped,
            // so a network failure produces no user feedback here.
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("UrlManager.GetOrderUrl():" + UrlManager.GetOrderUrl());
            Debug.Log("BuySingleProductThread resutl =》" + text);
            if (text != null)
            {
                try
                {
                    // This first parse only reads code. A reply that is not valid JSON throws and
                    // lands in the catch below, which just logs it.
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    // Codes 1000 and 1001 fall through with no action. Only 1002 and 1003 change
                    // anything in this method.
                    if (data.code.Equals("1000"))
                    {
                    }
                    else if (data.code.Equals("1001"))
                    {
                    }
                    else if (data.code.Equals("1002"))
                    {
                        // Code 1002 hands control to StaticFunction.ReLogIn with the shared
                        // message used throughout this class.
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                    else if (data.code.Equals("1003"))
                    {
                        // The same text is parsed a second time into OrderUsernamePassword to
                        // reach data.url_code. The cart is hidden first, and then the browser
                        // opens the mall URL built from that code.
                        OrderUsernamePassword password = JsonMapper.ToObject<OrderUsernamePassword>(text);
                        this.m_CartUI.SetActive(false);
                        Application.OpenURL(UrlManager.GetGoToMallUrl(password.data.url_code));
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            // Yielding one more frame means a caller waiting on this coroutine resumes a frame
            // after the handling above.
            yield return null;
        }

        /// <summary>
        /// Nothing in this class starts this coroutine, so the caller must run it with
        /// StartCoroutine. Every code other than 1001, including 1000, triggers a re-login and an
        /// error log.
        /// </summary>
        public IEnumerator ChangeDesignToVirtual(string _house_id)
        {
            string changeUrl = UrlManager.GetChangeDesignToVirtualUrl();
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(changeUrl), BestHTTP.HTTPMethods.Post);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("house_id", _house_id);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("ChangeDesignToVirtual result =》" + text);
            Debug.Log("url =》" + changeUrl);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    // Code 1001 is the only reply that counts as a quiet success.
                    if (data.code.Equals("1001"))
                    {
                    }
                    else
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                        Debug.LogError("保存的过程中遇到问题！！！");
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Captures the current user id and token into a ChangeFavorStateData at call time and
        /// shows the result snackbar.
        /// </summary>
        public void changeFavorState(int _type, string _id, bool _isFavor)
        {
            base.StartCoroutine(this.changeFavorStateThread(new ChangeFavorStateData(LoginUI.userData.data.user_id, _type, _id, LoginUI.userData.data.token, _isFavor), true));
        }

        /// <summary>
        /// isFavor chooses between the add and delete endpoints. Both receive exactly the same four
        /// fields, so only the URL differs between favouring and unfavouring.
        /// </summary>
        public IEnumerator changeFavorStateThread(ChangeFavorStateData _data, bool _isDisplayResult = true)
        {
            BestHTTP.HTTPRequest request;
            string url = string.Empty;
            if (_data.isFavor)
            {
                url = UrlManager.GetAddFavorUrl();
            }
            else
            {
                url = UrlManager.GetDeleteFavorUrl();
            }
            request = new BestHTTP.HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Post);
            request.AddField("user_id", _data.user_id);
            // The numeric type is sent as its decimal string, for example 3 becomes "3".
            request.AddField("type", _data.type.ToString());
            request.AddField("id", _data.id);
            request.AddField("token", _data.token);
            request.Send();
            yield return base.StartCoroutine(request);
            string result = (request.Response != null) ? request.Response.DataAsText : null;
            Debug.Log("FavorState resutl =》" + result);
            Debug.Log("change state to : " + _data.isFavor.ToString());
            if (result != null)
            {
                try
                {
                    PreUIData predata = JsonMapper.ToObject<PreUIData>(result);
                    // Only code 1001 counts as success. Every other code, or a reply the parse
                    // above rejects, gets the failure text or nothing.
                    if (predata.code.Equals("1001"))
                    {
                        // The success snackbar stays for 0.5 seconds, against 1 second for the
                        // failure one below.
                        string tip = "收藏成功";
                        if (!_data.isFavor)
                            tip = "取消收藏成功";
                        // Batch callers pass false so a run over many ids does not stack one
                        // snackbar per item.
                        if (_isDisplayResult)
                        {
                            MaterialUI.SnackbarManager.Show(tip, 0.5f, new Color(0f, 0f, 0f, 1f), new Color(255f, 255f, 255f, 255f), 18, string.Empty, delegate
                            {
                                Debug.Log("Action clicked");
                            });
                        }
                    }
                    else
                    {
                        string tip = "收藏失败";
                        if (!_data.isFavor)
                            tip = "取消收藏失败";
                        if (_isDisplayResult)
                        {
                            MaterialUI.SnackbarManager.Show(tip, 1f, new Color(0f, 0f, 0f, 1f), new Color(255f, 255f, 255f, 255f), 18, string.Empty, delegate
                            {
                                Debug.Log("Action clicked");
                            });
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Parse errors are only logged, so the caller sees no difference between a bad
                    // reply and no reply.
                    Debug.Log(exception.ToString());
                }
            }
            yield return null;
        }

        /// <summary>
        /// Runs one request per id strictly in sequence: each yield waits for the previous
        /// request's full handling before the next is sent. The loop bound is read once at the
        /// start. An empty list sends nothing and just yields a frame.
        /// </summary>
        public IEnumerator changeFavorStateThreads(int _type, List<string> _ids, bool _isFavor)
        {
            int count = _ids.Count;
            for (int i = 0; i < count; i++)
            {
                Debug.Log("Remove Favor Product Id : " + _ids[i]);
                // Results are not displayed per item; this batch gives the user no summary either.
                yield return base.StartCoroutine(this.changeFavorStateThread(new ChangeFavorStateData(LoginUI.userData.data.user_id, _type, _ids[i], LoginUI.userData.data.token, _isFavor), false));
            }
            yield return null;
        }

        /// <summary>
        /// Same as changeFavorState but returns the enumerator, so a caller can yield until the
        /// change has been handled and shown.
        /// </summary>
        public IEnumerator changeFavorStateThread(int _type, string _id, bool _isFavor)
        {
            yield return base.StartCoroutine(this.changeFavorStateThread(new ChangeFavorStateData(LoginUI.userData.data.user_id, _type, _id, LoginUI.userData.data.token, _isFavor), true));
        }

        /// <summary>
        /// _list is posted unchanged as house_ids, so the caller decides how multiple ids are
        /// joined. Only code 1001 reacts (a success snackbar); any other code is silently ignored,
        /// unlike RemoveWorkFromWorkList.
        /// </summary>
        public IEnumerator RemovePersonVirtual(string _list)
        {
            string removeUrl = UrlManager.GetRemovePersonVirtualUrl();
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(removeUrl), BestHTTP.HTTPMethods.Post);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("house_ids", _list);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("URL:" + UrlManager.GetRemovePersonVirtualUrl());
            Debug.Log("RemovePersonVirtual resutl =》" + text);
            Debug.Log("house_ids =》" + _list);
            Debug.Log("url =》" + removeUrl);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1001"))
                    {
                        MaterialUI.SnackbarManager.Show("删除成功", 2f, new Color(0f, 0f, 0f, 1f), new Color(255f, 255f, 255f, 255f), 18, string.Empty, delegate
                        {
                            Debug.Log("Action clicked");
                        });
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Posts the same field set as RemovePersonVirtual to a different endpoint. Here any code
        /// other than 1001 triggers a re-login.
        /// </summary>
        public IEnumerator RemoveWorkFromWorkList(string _list)
        {
            string removeUrl = UrlManager.GetRemoveWorkUrl();
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(removeUrl), BestHTTP.HTTPMethods.Post);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("house_ids", _list);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("RemoveWorkFromWorkList resutl =》" + text);
            Debug.Log("house_ids =》" + _list);
            Debug.Log("url =》" + removeUrl);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1001"))
                    {
                        MaterialUI.SnackbarManager.Show("移除设计成功", 2f, new Color(0f, 0f, 0f, 1f), new Color(255f, 255f, 255f, 255f), 18, string.Empty, delegate
                        {
                            Debug.Log("Action clicked");
                        });
                    }
                    else
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Removes a single uploaded house by id. Success shows a snackbar, and any other code
        /// triggers a re-login.
        /// </summary>
        public IEnumerator RemoveHouseFromUploadList(string _remove_house_id)
        {
            string removeUrl = UrlManager.GetDelUserUploadContent();
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(removeUrl), BestHTTP.HTTPMethods.Post);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("house_id", _remove_house_id);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("Remove upload house id  resutl =》" + text);
            Debug.Log("remove upload house id  =》" + _remove_house_id);
            Debug.Log("url =》" + removeUrl);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1001"))
                    {
                        MaterialUI.SnackbarManager.Show("删除成功！", 2f, new Color(0f, 0f, 0f, 1f), new Color(255f, 255f, 255f, 255f), 18, string.Empty, delegate
                        {
                            Debug.Log("Action clicked");
                        });
                    }
                    else
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Reports through the caller's PayOrderResult instead of a return value, so the caller
        /// reads _payOrderResult after yielding on this coroutine. _payOrderResult.data must
        /// already exist; if it is null, the write throws, is caught and logged, and the object
        /// keeps its previous values.
        /// </summary>
        public IEnumerator CheckOrderStatusThread(string _order_number, PayOrderResult _payOrderResult)
        {
            string url = UrlManager.GetCheckOrderStatusUrl();
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Post);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("order_number", _order_number);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = req.Response.DataAsText;
            Debug.Log("Order: " + _order_number + "CheckOrderStatusThread resutl =》" + text);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    // On 1001 only the status, code and message are copied into the caller's
                    // object, leaving any other fields as they were.
                    if (data.code.Equals("1001"))
                    {
                        PayOrderResult result2 = JsonMapper.ToObject<PayOrderResult>(text);
                        _payOrderResult.data.status = result2.data.status;
                        _payOrderResult.code = result2.code;
                        _payOrderResult.message = result2.message;
                    }
                    else
                    {
                        // Every code other than 1001 writes this fixed status and blanks the code
                        // and message. A caller polling status can therefore tell this outcome
                        // apart from a reply that carried a real status.
                        _payOrderResult.data.status = "1010";
                        _payOrderResult.code = string.Empty;
                        _payOrderResult.message = string.Empty;
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Version check: it sends the current version number and a bitness flag, and only code
        /// 1002 loads the UpdateBG UI under the main canvas.
        /// </summary>
        public IEnumerator CheckUpdateVersion()
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetVersionUpdateUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("version_number", UpdateVersionUI.m_CurVerNum);
            // Example: GetWinBit returning 64 sends "2"; any other value, such as 32, sends "1".
            string digit = "1";
            if (StaticFunction.GetWinBit() == 64)
            {
                digit = "2";
            }
            req.AddField("digit", digit);
            Debug.Log("update URL: " + UrlManager.GetVersionUpdateUrl());
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("update resutl =》" + text);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1002"))
                    {
                        // Every other code, including a parse failure, leaves the user on the
                        // current screen with nothing shown.
                        GalbevelUIManager.Instance.LoadUI("UpdateBG", UIManager.instance.m_pMainCanvas.transform);
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Uses HouseDesignManager's userid instead of LoginUI.userData. Results go only into the
        /// optional objects passed in; with both left null the request is made and parsed but
        /// nothing is stored. Unlike the PreUIData-based methods, there is no try/catch, so a JSON
        /// or number parse failure propagates out of the coroutine.
        /// </summary>
        public IEnumerator loadDesignContentFromServerThread(string _designcontentid, DataNotConfuser.DesignData _designdata = null, DataNotConfuser.HouseDesignContent _designcontent = null)
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.getFetchHouseDesignUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("housdedesigncontentid", _designcontentid);
            req.AddField("userid", HouseDesignManager.instance.userid);
            req.Send();
            Debug.Log("StartCoroutine(request)");
            yield return base.StartCoroutine(req);
            // A missing response ends the coroutine at once, before any parsing.
            if (req.Response == null) yield break;
            string text = req.Response.DataAsText;
            Debug.Log("loadDesignContentFromServerThread finished! Download Data: ");
            Debug.Log(text);
            // The reply is trimmed before this first parse but not before the second parse below,
            // so leading or trailing whitespace must also be acceptable to that one.
            ReceiveData data = JsonMapper.ToObject<ReceiveData>(text.Trim());
            Debug.Log("deserilize correct!");
            // This endpoint is accepted on a numeric code of 0, not the string codes used
            // elsewhere. int.Parse throws if code is not an integer.
            if (int.Parse(data.code) == 0)
            {
                if (_designdata != null)
                {
                    // The reply is parsed again into the full result type, and its data is copied
                    // into the caller's DesignData.
                    FetchDesignContentDataResult result = JsonMapper.ToObject<FetchDesignContentDataResult>(text);
                    _designdata.setDesignData(result.data);
                }
                // Filling the content needs _designdata as well, because the content arrives as a
                // JSON string inside the design data rather than as a nested object.
                if ((_designcontent != null) && (_designdata != null))
                {
                    // The embedded JSON comes with escaped quotes, which are unescaped before
                    // parsing. Example: {\"name\":\"A\"} becomes {"name":"A"}.
                    string _designype = _designdata.housedesigncontent.Replace("\\\"", "\"");
                    Debug.Log("s: " + _designype);
                    _designcontent.setHouseDesignContent(JsonMapper.ToObject<DataNotConfuser.HouseDesignContent>(_designype));
                    Debug.Log("Design Content: " + _designcontent.housemessage.name);
                    Debug.Log("Design Content: " + _designcontent.housemessage.outline);
                    // Keeps the requested id when the server's data left it null, so the design
                    // stays tied to the content it was loaded from.
                    if (_designdata.housdedesigncontentid == null)
                    {
                        _designdata.housdedesigncontentid = _designcontentid;
                    }
                }
            }
        }

        /// <summary>
        /// BestHTTP finish callback for image downloads. The request's Tag must hold the Texture2D
        /// to fill, and LoadImage replaces that texture's contents with the decoded bytes.
        /// </summary>
        private void ScrollerDataDownloaded(BestHTTP.HTTPRequest req, BestHTTP.HTTPResponse resp)
        {
            switch (req.State)
            {
                case BestHTTP.HTTPRequestStates.Finished:
                    // Finished only means the HTTP exchange completed. A non-success status still
                    // arrives here and is logged with its status, message and body instead of
                    // being loaded.
                    if (resp.IsSuccess)
                    {
                        Texture2D texture = req.Tag as Texture2D;
                        texture.LoadImage(resp.Data);
                    }
                    else
                    {
                        Debug.LogWarning(string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}", resp.StatusCode, resp.Message, resp.DataAsText));
                    }
                    break;

                case BestHTTP.HTTPRequestStates.Error:
                    // Prints the exception's message and stack when BestHTTP recorded one, and a
                    // placeholder text otherwise.
                    Debug.LogError("Request Finished with Error! " + ((req.Exception != null) ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
                    break;

                case BestHTTP.HTTPRequestStates.Aborted:
                    Debug.LogWarning("Request Aborted!");
                    break;

                case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
                    Debug.LogError("Connection Timed Out!");
                    break;

                case BestHTTP.HTTPRequestStates.TimedOut:
                    Debug.LogError("Processing the request Timed Out!");
                    break;
            }
        }

        /// <summary>
        /// Fills the passed ProductBaseData in place from the details reply. The caller reads
        /// _basedata after yielding on this coroutine.
        /// </summary>
        public IEnumerator loadProductDetailsDataThread(DataNotConfuser.ProductBaseData _basedata)
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetProductDetailsUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("goods_id", _basedata.goods_id);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("resutl =》" + text);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1000"))
                    {
                    }
                    else if (data.code.Equals("1001"))
                    {
                        ProductDetailsData2 data2 = JsonMapper.ToObject<ProductDetailsData2>(text);
                        // Only the first entry is used. A null or empty list leaves _basedata
                        // untouched, and other codes do nothing.
                        if ((data2.data != null) && (data2.data.Count != 0))
                        {
                            Debug.Log("这里可能需要重新对一下！ 如果商品信息错误的话！");
                            data2.data[0].getProductBaseData(_basedata);
                        }
                    }
                    else if (data.code.Equals("1002"))
                    {
                    }
                    else if (data.code.Equals("1003"))
                    {
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Loads the house style list and builds the style buttons on the given DesignSave. Code
        /// 1009, not 1002 as in some other methods, triggers a re-login here.
        /// </summary>
        public IEnumerator LoadHouseType(DesignSave _save)
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetHouseStyleUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("MutipleLabel resutl =》" + text);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1000"))
                    {
                    }
                    else if (data.code.Equals("1001"))
                    {
                        // The inner try keeps a failure while building buttons apart from a
                        // failure to read the code. Both are only logged.
                        try
                        {
                            HouseStyleListData data2 = JsonMapper.ToObject<HouseStyleListData>(text);
                            if (data2.data != null)
                            {
                                _save.DynamicLoadStyleBtn(data2.data, HouseDesignManager.instance.GetHouseSelectedStyleList());
                                // Set only after DynamicLoadStyleBtn returns without throwing, so
                                // a failure while building leaves the flag false.
                                _save.m_IsStyleLoaded = true;
                            }
                        }
                        catch (Exception exception)
                        {
                            Debug.Log(exception);
                        }
                    }
                    else if (data.code.Equals("1002"))
                    {
                    }
                    else if (data.code.Equals("1009"))
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                }
                catch (Exception exception2)
                {
                    Debug.Log(exception2);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Two-step order: this check request must return 1001 before OneKeyOrder is sent. Code
        /// 1000 silently stops, and every other code triggers a re-login.
        /// </summary>
        public IEnumerator OneKeyConfirm()
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetCheckOrderUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = req.Response.DataAsText;
            Debug.Log("OneKeyConfirm resutl =》" + text);
            Debug.Log("OneKeyConfirm Url: " + UrlManager.GetCheckOrderUrl());
            bool isconfirm = false;
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1000"))
                    {
                    }
                    else if (data.code.Equals("1001"))
                    {
                        isconfirm = true;
                    }
                    else
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            // Evaluated after the try block, so a parse failure leaves isconfirm false and no
            // order is placed.
            if (isconfirm)
            {
                yield return base.StartCoroutine(this.OneKeyOrder());
            }
            yield return null;
        }

        /// <summary>
        /// Posts the whole design's order payload from DesignJson with user name and password. On
        /// 1003 it opens the mall page for url_code and removes the CartPanel UI with no delay.
        /// </summary>
        public IEnumerator OneKeyOrder()
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetOrderUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("user_name", LoginUI.userData.data.user_name);
            req.AddField("password", LoginUI.userData.data.password);
            req.AddField("order_data", DesignJson.GenerateOneKeyOrderString());
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("OneKeyOrder resutl =》" + text);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1000"))
                    {
                    }
                    else if (data.code.Equals("1001"))
                    {
                    }
                    else if (data.code.Equals("1002"))
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                    else if (data.code.Equals("1003"))
                    {
                        OrderUsernamePassword password = JsonMapper.ToObject<OrderUsernamePassword>(text);
                        Application.OpenURL(UrlManager.GetGoToMallUrl(password.data.url_code));
                        GalbevelUIManager.Instance.DestoryUI("CartPanel", 0f);
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Same confirm step as OneKeyConfirm, but on success it orders the given product instance
        /// list instead of the whole design.
        /// </summary>
        public IEnumerator OneKeyOrderWithProductInstanceList(List<DataNotConfuser.ProductInstanceList> _productinstancelist, string house_id = null)
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetCheckOrderUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = req.Response.DataAsText;
            Debug.Log("OneKeyConfirm resutl =》" + text);
            Debug.Log("OneKeyConfirm Url: " + UrlManager.GetCheckOrderUrl());
            bool isconfirm = false;
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1000"))
                    {
                    }
                    else if (data.code.Equals("1001"))
                    {
                        isconfirm = true;
                    }
                    else
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            if (isconfirm)
            {
                // house_id is passed through unchanged, and may be null, to the order builder.
                yield return base.StartCoroutine(this.OneKeyOrderWithProductInstanceList2(_productinstancelist, house_id));
            }
            yield return null;
        }

        /// <summary>
        /// Order step for an explicit product list. Unlike OneKeyOrder, a 1003 reply opens the mall
        /// page but leaves the cart UI in place.
        /// </summary>
        public IEnumerator OneKeyOrderWithProductInstanceList2(List<DataNotConfuser.ProductInstanceList> _productinstancelist, string house_id = null)
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetOrderUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("user_name", LoginUI.userData.data.user_name);
            req.AddField("password", LoginUI.userData.data.password);
            req.AddField("order_data", DesignJson.GenerateOneKeyOrderStringWithProductInstanceList(_productinstancelist, house_id));
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("OneKeyOrder resutl =》" + text);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1000"))
                    {
                    }
                    else if (data.code.Equals("1001"))
                    {
                    }
                    else if (data.code.Equals("1002"))
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                    else if (data.code.Equals("1003"))
                    {
                        OrderUsernamePassword password = JsonMapper.ToObject<OrderUsernamePassword>(text);
                        Application.OpenURL(UrlManager.GetGoToMallUrl(password.data.url_code));
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Fire-and-forget entry point that starts the designer profit page request.
        /// </summary>
        public void OpenMyBalance()
        {
            base.StartCoroutine(this.OpenDesignerProfitListUrl());
        }

        /// <summary>
        /// Logs in by user name and password to get a url_code. Only a 1003 reply opens the
        /// designer profit list page built from it; 1002 triggers a re-login, and 1000 and 1001 do
        /// nothing.
        /// </summary>
        public IEnumerator OpenDesignerProfitListUrl()
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetAutoLoginForDesignerProfitList()), BestHTTP.HTTPMethods.Post);
            req.AddField("user_name", LoginUI.userData.data.user_name);
            req.AddField("password", LoginUI.userData.data.password);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("OneKeyOrder resutl =》" + text);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1000"))
                    {
                    }
                    else if (data.code.Equals("1001"))
                    {
                    }
                    else if (data.code.Equals("1002"))
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                    else if (data.code.Equals("1003"))
                    {
                        OrderUsernamePassword password = JsonMapper.ToObject<OrderUsernamePassword>(text);
                        Application.OpenURL(UrlManager.GetGoToDesignerProfitListUrl(password.data.url_code));
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Fire-and-forget wrapper; only the user name is logged.
        /// </summary>
        public void ReLogin(string _user_name, string _password)
        {
            Debug.Log("user_name: " + _user_name);
            base.StartCoroutine(this.ReLoginThread(_user_name, _password));
        }

        /// <summary>
        /// Logs in with the credentials given, not those stored. On 1001 it updates
        /// LoginUI.userData, which every other request here reads. Any other code calls
        /// StaticFunction.ReLogIn again, so repeated failures keep returning the user to that flow.
        /// </summary>
        public IEnumerator ReLoginThread(string _user_name, string _password)
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetLoginUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("user_name", _user_name);
            req.AddField("password", _password);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("Login Url: " + UrlManager.GetLoginUrl());
            Debug.Log("result=>" + ((text != null) ? "received" : "empty"));
            Debug.Log("user_name==>" + _user_name);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1001"))
                    {
                        Debug.Log("登录成功");
                        // When no login data exists yet, the parsed object becomes the shared one
                        // outright.
                        if (LoginUI.userData == null)
                        {
                            LoginUI.userData = JsonMapper.ToObject<LoginData>(text);
                        }
                        else
                        {
                            // Otherwise the fields are copied into the existing object so that any
                            // code holding that reference sees the new token. Only code, message
                            // and these four data fields change; other data fields keep their old
                            // values.
                            LoginData data2 = JsonMapper.ToObject<LoginData>(text);
                            LoginUI.userData.code = data2.code;
                            LoginUI.userData.message = data2.message;
                            LoginUI.userData.data.user_name = data2.data.user_name;
                            LoginUI.userData.data.password = data2.data.password;
                            LoginUI.userData.data.user_id = data2.data.user_id;
                            LoginUI.userData.data.token = data2.data.token;
                        }
                        MaterialUI.SnackbarManager.Show("重新登录成功", 0.5f, new Color(0f, 0f, 0f, 1f), new Color(255f, 255f, 255f, 255f), 18, string.Empty, delegate
                        {
                            Debug.Log("Action clicked");
                        });
                    }
                    else
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Loads the ProgressBar prefab under NormalUICanvas on first use and caches its component.
        /// Unity treats a destroyed component as equal to null, so after DestoryUI("ProgressBar")
        /// the next access loads a fresh one.
        /// </summary>
        public GalbevelProgressIndicator m_GalbevelProgressIndicator
        {
            get
            {
                if (indicator == null)
                {
                    GameObject obj2 = GalbevelUIManager.Instance.LoadUI("ProgressBar", GalbevelUIManager.Instance.NormalUICanvas.transform);
                    obj2.SetActive(true);
                    indicator = obj2.GetComponent<GalbevelProgressIndicator>();
                }
                return indicator;
            }
        }

        /// <summary>
        /// BestHTTP upload progress callback. Example: 512 of 2048 bytes gives 0.25. A length of 0
        /// makes the float division 0/0, which is NaN and is passed on unchanged.
        /// </summary>
        private void OnUploadProgress(BestHTTP.HTTPRequest request, long uploaded, long length)
        {
            // The getter creates the indicator when missing, so this is null only if loading the
            // prefab did not yield the component.
            if ((this.m_GalbevelProgressIndicator == null))
            {
                return;
            }
            this.load_progress = ((float)uploaded) / ((float)length);

            this.m_GalbevelProgressIndicator.SetProgress(this.load_progress);
            Debug.Log("Uploaded: " + this.load_progress.ToString());
        }

        /// <summary>
        /// Fire-and-forget: the result reaches the user only through the snackbar shown at the end.
        /// </summary>
        public void SaveImageToDisk(string _image_url, string _save_path)
        {
            base.StartCoroutine(this.SaveImageThread(_image_url, _save_path));
        }

        private IEnumerator SaveImageThread(string _image_url, string _save_path)
        {

            // Waits one frame before creating the request and showing the progress dialog.
            yield return null;
             bool isSave = false;
            BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(_image_url));
            // Setting DisableCache to false allows BestHTTP to answer from its cache, so the same
            // URL may be saved without a new download.
            request.DisableCache = false;
            // This dialog is hidden after the switch whatever the request state, so it never stays
            // on screen after the request ends.
            MaterialUI.DialogProgress dialog = MaterialUI.DialogManager.ShowProgressLinear("正在下载图片", "运行中", MaterialUI.MaterialIconHelper.GetIcon(MaterialUI.MaterialIconEnum.HOURGLASS_EMPTY), false);
            request.Send();
            yield return base.StartCoroutine(request);
            BestHTTP.HTTPResponse response = request.Response;
            switch (request.State)
            {
                case BestHTTP.HTTPRequestStates.Finished:
                    // A finished request with a non-success status writes nothing and falls
                    // through to the failure snackbar.
                    if (response.IsSuccess)
                    {
                        try
                        {
                            // WriteAllBytes replaces any existing file at the path. A missing
                            // directory or denied access throws here and is only logged, leaving
                            // isSave false.
                            System.IO.File.WriteAllBytes(_save_path, response.Data);
                            isSave = true;
                        }
                        catch (Exception exception)
                        {
                            Debug.Log(exception.ToString());
                        }
                    }
                    break;

                case BestHTTP.HTTPRequestStates.Error:
                    Debug.LogError("Request Finished with Error! " + ((request.Exception != null) ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "No Exception"));
                    break;

                // Abort and both timeout states log nothing, but still end in the failure snackbar
                // because isSave stays false.
                case BestHTTP.HTTPRequestStates.Aborted:
                    break;

                case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
                    break;

                case BestHTTP.HTTPRequestStates.TimedOut:
                    break;
            }
            dialog.Hide();
            if (isSave)
            {
                MaterialUI.SnackbarManager.Show("保存图片成功！", 1f, new Color(0f, 0f, 0f, 1f), new Color(255f, 255f, 255f, 255f), 18, string.Empty, delegate
                {
                    Debug.Log("Action clicked");
                });
            }
            else
            {
                MaterialUI.SnackbarManager.Show("保存图片失败！", 1f, new Color(0f, 0f, 0f, 1f), new Color(255f, 255f, 255f, 255f), 18, string.Empty, delegate
                {
                    Debug.Log("Action clicked");
                });
            }
            yield return null;
        }

        /// <summary>
        /// Uploads every DesignData field, with productid sent under the name modelid. On a code of
        /// 0 it reloads by the returned content id with no target objects, so that reload only
        /// fetches and parses the reply.
        /// </summary>
        public IEnumerator sendDesignContentToServerThread(DataNotConfuser.DesignData _design)
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.getSendHouseDesignUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("housdedesigncontentid", _design.housdedesigncontentid);
            req.AddField("userdefinename", _design.userdefinename);
            req.AddField("housename", _design.housename);
            req.AddField("modelid", _design.productid);
            req.AddField("style", _design.style);
            req.AddField("pictures", _design.pictures);
            req.AddField("vrpictures", _design.vrpictures);
            req.AddField("description", _design.description);
            req.AddField("housedesigncontent", _design.housedesigncontent);
            req.AddField("userid", _design.userid);
            Debug.Log("userid:" + _design.userid);
            req.Send();
            yield return base.StartCoroutine(req);
            // A missing response ends the coroutine before parsing; the same numeric-code rules as
            // loadDesignContentFromServerThread apply.
            if (req.Response == null) yield break;
            string text = req.Response.DataAsText;
            Debug.Log("sendDesignContentToServerThread finished! Download Data: ");
            Debug.Log(text);
            ReceiveData data = JsonMapper.ToObject<ReceiveData>(text.Trim());
            if (int.Parse(data.code) == 0)
            {
                SendDesignContentDataResult result = JsonMapper.ToObject<SendDesignContentDataResult>(text);
                Debug.Log("Design Content id is " + result.data.housdedesigncontentid);
                Debug.Log("Design Content qrcode url is " + result.data.imageurl);
                // The reload is waited on, so a caller yielding on this save also waits for it.
                yield return base.StartCoroutine(this.loadDesignContentFromServerThread(result.data.housdedesigncontentid));
            }
            yield return null;
        }

        /// <summary>
        /// Uses the house currently open in HouseDesignManager. Success goes through
        /// GalbeZo.Api.PromptBoxView_Show, and no code triggers a re-login. AddEffectImage calls
        /// this overload.
        /// </summary>
        public IEnumerator SetCoverImage(string _effect_id)
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetSetupCoverImageUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("effect_id", _effect_id);
            req.AddField("house_id", HouseDesignManager.instance.house_id);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("SetCoverImage resutl =》" + text);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1000"))
                    {
                    }
                    else if (data.code.Equals("1001"))
                    {
                        // The prompt call sits in its own try so a failure to show it is logged
                        // without hiding the fact that the cover was set.
                        try
                        {
                            GalbeZo.Api.PromptBoxView_Show("设置封面成功！", 1f, null);
                            Debug.Log("设置封面成功！");
                        }
                        catch (Exception exception)
                        {
                            Debug.Log(exception);
                        }
                    }
                }
                catch (Exception exception2)
                {
                    Debug.Log(exception2);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Same request for an explicit house, reporting success by snackbar. The branches below
        /// reduce to: 1000 and 1002 do nothing, 1001 shows success, and any other code triggers a
        /// re-login.
        /// </summary>
        public IEnumerator SetCoverImage(string _effect_id, string _house_id)
        {
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetSetupCoverImageUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("effect_id", _effect_id);
            req.AddField("house_id", _house_id);
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("SetCoverImage resutl =》" + text);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1000"))
                    {
                    }
                    else if (data.code.Equals("1001"))
                    {
                        try
                        {
                            MaterialUI.SnackbarManager.Show("设置封面成功！", 1f, new Color(0f, 0f, 0f, 1f), new Color(255f, 255f, 255f, 255f), 18, string.Empty, delegate
                            {
                                Debug.Log("Action clicked");
                            });
                            Debug.Log("设置封面成功！");
                        }
                        catch (Exception exception)
                        {
                            Debug.Log(exception);
                        }
                    }
                    else if (!data.code.Equals("1002"))
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                }
                catch (Exception exception2)
                {
                    Debug.Log(exception2);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Uploads the texture as PNG for the current house and records the returned large-image
        /// URL under _url in HouseDesignManager.m_EffectImage_Dict. If that makes it the only
        /// entry, the image also becomes the cover. The progress UI is destroyed at the end on
        /// every path.
        /// </summary>
        public IEnumerator AddEffectImage(Texture2D _texture, string _url)
        {
            string url = UrlManager.GetAddEffectImageUrl();
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Post);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("house_id", HouseDesignManager.instance.house_id);
            // EncodeToPNG runs on the calling frame before sending, so a large texture delays this
            // frame.
            req.AddBinaryData("img_effect", _texture.EncodeToPNG(), "image.png");
            req.OnUploadProgress = new BestHTTP.OnUploadProgressDelegate(this.OnUploadProgress);
            req.Send();
            // Reading the property creates the indicator when missing, so the first branch runs
            // only if that creation did not produce one.
            if ((this.m_GalbevelProgressIndicator == null))
            {
                this.indicator = GalbevelProgressIndicator.ShowUploadProgress();
            }
            else
            {
                this.m_GalbevelProgressIndicator.ShowProgress("正在上传");
            }
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("url =》" + url);
            Debug.Log("AddEffectImage result =》" + text);
            string save_img_id = null;
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1001"))
                    {
                        SaveImageData data2 = JsonMapper.ToObject<SaveImageData>(text);
                        Debug.Log("Return url is : " + UrlManager.GetImageUrl(data2.data.effect_img_big));
                        // Dictionary.Add throws on a key that is already present. The throw
                        // happens before save_img_id is set, so a repeated _url is logged, gets no
                        // snackbar and cannot become the cover.
                        HouseDesignManager.instance.m_EffectImage_Dict.Add(_url, UrlManager.GetImageUrl(data2.data.effect_img_big));
                        save_img_id = data2.data.id;

                        MaterialUI.SnackbarManager.Show("图片保存成功！", 2f, new Color(0f, 0f, 0f, 1f), new Color(255f, 255f, 255f, 255f), 18, string.Empty, delegate
                        {
                            Debug.Log("Action clicked");
                        });
                    }
                    else if (data.code.Equals("1009"))
                    {
                        StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            // Example: the first image saved gives Count 1 and an id, so it becomes the cover; a
            // second one gives Count 2 and is skipped. A failed upload leaves save_img_id null and
            // skips it too.
            if ((HouseDesignManager.instance.m_EffectImage_Dict.Count == 1) && (save_img_id != null))
            {
                // Waits for the cover request before the progress UI is removed below.
                yield return base.StartCoroutine(this.SetCoverImage(save_img_id));
            }
            // Destroying the prefab turns the cached indicator into a destroyed object, so the
            // next upload's property access loads a new one.
            GalbevelUIManager.Instance.DestoryUI("ProgressBar", 0f);
            yield return null;
        }


        /// <summary>
        /// Uploads two PNGs in one request: the effect texture as img_panorama and the VR texture
        /// as img_panorama_soure. It only hides the shared progress bar instead of destroying it.
        /// On 1001 it maps _effect_url to the panorama id and opens the share QR code UI for that
        /// id.
        /// </summary>
        public IEnumerator AddVRImage(Texture2D _effect_texture, string _effect_url, Texture2D _vr_texture, string _vr_url)
        {
            string url = UrlManager.GetAddVRImageUrl();
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Post);

            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("house_id", HouseDesignManager.instance.house_id);
            req.AddBinaryData("img_panorama", _effect_texture.EncodeToPNG(), "image1.png");
            req.AddBinaryData("img_panorama_soure", _vr_texture.EncodeToPNG(), "image2.png");
            req.OnUploadProgress = this.OnUploadProgress;
            req.Send();
            if ((this.m_GalbevelProgressIndicator == null))
            {
                this.indicator = GalbevelProgressIndicator.ShowUploadProgress();
            }
            else
            {
                this.m_GalbevelProgressIndicator.ShowProgress("正在上传");
            }
            yield return base.StartCoroutine(req);
            // Runs whatever the outcome, before the reply is examined.
            this.m_GalbevelProgressIndicator.HideProgress();
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("GetAddVRImageUrl result =》" + text);
            Debug.Log("url =》" + url);
            if (text != null)
            {
                try
                {
                    PreUIData data = JsonMapper.ToObject<PreUIData>(text);
                    if (data.code.Equals("1001"))
                    {
                        SavePanoramImageData data2 = JsonMapper.ToObject<SavePanoramImageData>(text);
                        Debug.Log("Return url is : " + UrlManager.GetImageUrl(data2.data.panorama_img));
                        // A repeated _effect_url throws here before the QR UI or snackbar appears,
                        // and the exception is only logged.
                        HouseDesignManager.instance.m_VRImage_Dict.Add(_effect_url, data2.data.id);
                        GameObject _obj = GalbevelUIManager.Instance.LoadUI("ShareQRCodeUI", GalbevelUIManager.Instance.GetGameObjectByName("MainUIPrefabsLoader").transform);
                        _obj.SetActive(true);
                        ShareQRCodeUI _ui = _obj.GetComponent<ShareQRCodeUI>();
                        _ui.SetData("panorama", data2.data.id);


                        MaterialUI.SnackbarManager.Show("全景图保存成功！", 2f, new Color(0f, 0f, 0f, 1f), new Color(255f, 255f, 255f, 255f), 18, string.Empty, delegate
                        {
                            Debug.Log("Action clicked");
                        });

                    }
                    else
                    {
                        Debug.LogError("保存全景图错误！");
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }





        /// <summary>
        /// Reports the server's code through _preUIData. It is preset to "1000" so a caller sees
        /// that value when there is no reply or the reply cannot be parsed. If the caller passes
        /// null, a local object receives the result and the caller cannot see it.
        /// </summary>
        public IEnumerator RemoveEffectImageThread(string _effect_id, DataNotConfuser.PreUIData _preUIData)
        {
            if (_preUIData != null)
            {
                _preUIData.code = "1000";
            }
            else
            {
                _preUIData = new DataNotConfuser.PreUIData();
                _preUIData.code = "1000";
            }
            BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new Uri(UrlManager.GetRemoveEffectImageUrl()), BestHTTP.HTTPMethods.Post);
            req.AddField("user_id", LoginUI.userData.data.user_id);
            req.AddField("token", LoginUI.userData.data.token);
            req.AddField("effect_id", _effect_id);
            Debug.Log("URL" + UrlManager.GetRemoveEffectImageUrl());
            req.Send();
            yield return base.StartCoroutine(req);
            string text = (req.Response != null) ? req.Response.DataAsText : null;
            Debug.Log("RemoveEffectImageThread resutl =》" + text);
            if (text != null)
            {
                try
                {
                    DataNotConfuser.PreUIData data = JsonMapper.ToObject<DataNotConfuser.PreUIData>(text);
                    // Only code is copied; the caller decides what each code means.
                    _preUIData.code = data.code;
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Snapshot of one favourite change, taken when the request is built, so a later change to
        /// LoginUI.userData does not alter a request already in flight.
        /// </summary>
        public class ChangeFavorStateData
        {
            public string user_id;
            /// <summary>
            /// Sent as its decimal string in the type field.
            /// </summary>
            public int type;
            public string id;
            public string token;
            public bool isFavor;

            public ChangeFavorStateData(string _user, int _type, string _id, string _token, bool _isFavor)
            {
                this.user_id = _user;
                this.type = _type;
                this.id = _id;
                this.token = _token;
                this.isFavor = _isFavor;
            }
        }
    }
}
