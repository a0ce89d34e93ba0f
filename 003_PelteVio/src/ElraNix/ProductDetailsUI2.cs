/*
 * Loads one product's details from the shop server by goods id and shows its name, price and
 * picture list. The first picture is also sent to ProductDetailsUI's large display. loadDataById
 * starts the request coroutine; a successful reply is parsed with LitJson and passed to setUIData.
 */
using System;
using System.Collections;
using BestHTTP;
using ElraNix.DataNotConfuser;
using ElraNix.ImageList;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// The product details panel (missing from the tree; written from its callers): loadDataById shows it and asks
    /// for the product's details (app1 product details, by goods_id); it shows the name and price, and the
    /// product's pictures in its picture list, whose pictures show large in the panel's ProductDetailsUI.
    /// </summary>
    public class ProductDetailsUI2 : UIInterface
    {
        public Text m_NameText;
        public Text m_PriceText;
        public ImageIconList m_ImageIconList;

        public override void loadDataById(string _id, int _type)
        {
            gameObject.SetActive(true);
            // Stopping earlier loads keeps a slower reply for a previous product from overwriting
            // this one's details.
            StopAllCoroutines();
            StartCoroutine(loadProductDetailsDataThread(_id));
        }

        /// <summary>
        /// Anything other than ProductDetailsBaseData is logged and ignored. Each UI element is
        /// optional, and the large display is updated only when there is at least one picture.
        /// </summary>
        public override void setUIData(UIData _data)
        {
            ProductDetailsBaseData details = _data as ProductDetailsBaseData;
            if (details == null)
            {
                Debuger.LogError("ProductDetailsUI2: the data is not ProductDetailsBaseData");
                return;
            }
            if (m_NameText != null)
            {
                m_NameText.text = details.goods_name;
            }
            if (m_PriceText != null)
            {
                // For example, a shop_price of "99" shows as "￥ 99".
                m_PriceText.text = "￥ " + details.shop_price;
            }
            if (m_ImageIconList != null)
            {
                m_ImageIconList.setDataList(details);
            }
            if (ProductDetailsUI.instance != null && details.goods_pictures != null && details.goods_pictures.Count != 0)
            {
                ProductDetailsUI.instance.setDisplayImage(UrlManager.GetMallImageUrl(details.goods_pictures[0].img_url));
            }
        }

        private IEnumerator loadProductDetailsDataThread(string _goods_id)
        {
            HTTPRequest request = new HTTPRequest(new Uri(UrlManager.GetProductDetailsUrl()), HTTPMethods.Post);
            request.AddField("user_id", LoginUI.userData.data.user_id);
            request.AddField("token", LoginUI.userData.data.token);
            request.AddField("goods_id", _goods_id);
            request.Send();
            // An HTTPRequest can be yielded as a coroutine; this waits until the request has
            // finished.
            yield return StartCoroutine(request);

            // With no response the coroutine just ends, and the panel keeps what it showed before.
            string result = request.Response != null ? request.Response.DataAsText : null;
            Debuger.Log("ProductDetailsUI2 result: " + result);
            if (result == null)
            {
                yield break;
            }
            try
            {
                // The reply is parsed twice: first only for its code, then as full details on
                // "1001", where only the first element is shown. Codes "1003" and "1009" force a
                // new login; other codes do nothing, and parse errors are logged.
                PreUIData predata = JsonMapper.ToObject<PreUIData>(result);
                if (predata.code.Equals("1001"))
                {
                    ProductDetailsData2 details = JsonMapper.ToObject<ProductDetailsData2>(result);
                    if (details.data != null && details.data.Count != 0)
                    {
                        setUIData(details.data[0]);
                    }
                }
                else if (predata.code.Equals("1003") || predata.code.Equals("1009"))
                {
                    StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                }
            }
            catch (Exception e)
            {
                Debuger.LogError(e.ToString());
            }
        }
    }
}
