/*
 * Queries the furniture catalog service. Each static method puts the token's string under
 * "-token", adds its query fields, issues a GET through HttpHelper typed to a response class, and
 * maps the reply. A null reply gives Undefined, code 1001 or 1002 fills the outs and gives
 * Successful, and any other code returns the reply's State. Callers first obtain a JsonToken, as
 * with AccountInterface.ClaimToken, and pass it into every call. token.token is read before the
 * request is sent, so a null token throws before anything goes out. List queries page by start
 * index and length, and report the server's total separately from the page they return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelviVex._jsonData;

namespace MelviVex
{
    /// <summary>
    /// 家具接口，关于家具的所有资料，包括请求家具的目录，按关键字查询家具，按id查询单个家具
    /// 目录查询，获取网络流行的目录，家具-卧室-柜子。。。
    /// 按关键字查询，查询平台上的关于关键字的家具，由于文档没有给出具体的效果，作者大概的
    /// 实现是，可以精确查找目录（目录由softwareinfo给出，产品暂时没有想好具体怎么样的界面），按关键字
    /// 模糊匹配，按属性过滤。属性是品牌，价格区域，风格等。
    /// </summary>
    public class CommodityInterface
    {
        public CommodityInterface() { }
        /// <summary>
        /// The defaults ask for 200 entries from index 0; allcount is the server's total, so a
        /// reply can report allcount 500 while catalogs holds only the 200-entry page.
        /// </summary>
        public static RequestState queryall_catalog(out int allcount , out string[] catalogs,JsonToken _token,int _startindex =0 ,int _lenth = 200)
        {
            allcount = 0;
            catalogs = new string[] { };
            var url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/commodity/queryall_catalog";
            var listparams = new Dictionary<string, string>();
            // Token and paging keys carry a leading dash, while filter keys such as catalog do
            // not; keep the exact spelling, including lenth.
            listparams.Add("-token", _token.token);
            listparams.Add("-startindex", _startindex.ToString());
            listparams.Add("-lenth", _lenth.ToString());
            var jrd = HttpHelper.RequestJsonRequest_Get<JsonCommodityCatlogs>(url, listparams);
            if (jrd == null)
                return RequestState.Undefined;

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                allcount = jrd.data.allcount;
                // Entries are copied one by one into a new list and then into an array, so
                // catalogs does not share the response object's collection.
                List<string> container = new List<string>();
                foreach (var i in jrd.data.infos)
                    container.Add(i);
                catalogs = container.ToArray();
                return RequestState.Successful;
            }
            return jrd.State;
        }

        public static RequestState queryall_propertypartition_bycatalog(out string[] key_brands,out string[] key_price_regions, JsonToken _token,string catalog = "")
        {
            // Unlike the other queries, these outs start as null rather than empty arrays, so
            // callers must null-check them whenever the state is not Successful.
            key_brands = null;
            key_price_regions = null;
            var url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/commodity/queryall_propertypartition_bycatalog";
            var listparams = new Dictionary<string, string>();
            listparams.Add("-token", _token.token);
            // catalog is always sent, as an empty string when the caller leaves out the argument.
            listparams.Add("catalog", catalog);
            var jrd = HttpHelper.RequestJsonRequest_Get<JsonPropertyPartition>(url, listparams);
            if (jrd == null)
                return RequestState.Undefined;

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                key_brands = jrd.data.key_brands;
                key_price_regions = jrd.data.key_price_regions;
                return RequestState.Successful;
            }
            return jrd.State;
        }

        public static RequestState query(out JsonCommodity commodity, JsonToken token, string id)
        {
            commodity = null;
            var url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/commodity/query";
            var listparams = new Dictionary<string, string>();
            listparams.Add("-token", token.token);
            // id is already a string; ToString returns it as is, and throws NullReferenceException
            // if id is null.
            listparams.Add("id", id.ToString());

            var jrd = HttpHelper.RequestJsonRequest_Get<JsonCommodity>(url, listparams);
            if (jrd == null)
                return RequestState.Undefined;

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                commodity = jrd.data;
                return RequestState.Successful;
            }
            return jrd.State;
        }

        public static RequestState querymultiple_bycatalog(out int allcount, out JsonCommodity[] commoditys, JsonToken token, int _startindex, int _lenth,string catalog = "")
        {
            allcount = 0;
            commoditys = new JsonCommodity[] { };
            var url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/commodity/querymultiple_bycatalog";
            var listparams = new Dictionary<string, string>();
            listparams.Add("-token", token.token);
            listparams.Add("catalog", catalog);
            listparams.Add("-startindex", _startindex.ToString());
            listparams.Add("-lenth", _lenth.ToString());
            var jrd = HttpHelper.RequestJsonRequest_Get<JsonCommodityMultiple>(url, listparams);

            if (jrd == null)
                return RequestState.Undefined;

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                // Here the total arrives as a string and is parsed, so a non-numeric value throws
                // FormatException out of this method and a null one throws ArgumentNullException.
                allcount = int.Parse(jrd.data.allcount);
                commoditys = jrd.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jrd.State;
        }

        /// <summary>
        /// 按关键字和分类查询家具
        /// </summary>
        /// <param name="keywords">关键字</param>
        /// <param name="catalog">目录（从softwareinfo获取）</param>
        /// <param name="brand">品牌</param>
        /// <param name="price_region">家具价格</param>
        /// <param name="style">风格</param>
        /// <param name="color">颜色</param>
        public static RequestState querymultiple_bykeyword(out int allcount, out JsonCommodity[] commoditys, JsonToken token, int _startindex, int _lenth, string keywords = "",string catalog = null,
            string brand = null,string price_region = null,string style = null,string color=null)
        {
            allcount = 0;
            commoditys = new JsonCommodity[] { };
            var url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/commodity/querymultiple_bykeywords";
            var listparams = new Dictionary<string, string>();
            listparams.Add("-token", token.token);
            listparams.Add("keywords", keywords);
            listparams.Add("-startindex", _startindex.ToString());
            listparams.Add("-lenth", _lenth.ToString());
            // Optional filters are added only when non-null: null leaves a filter out of the
            // query, while an empty string sends it with an empty value; keywords and paging are
            // always sent.
            if (catalog != null) listparams.Add("catalog", catalog);
            if (brand != null) listparams.Add("brand", brand);
            if (price_region != null) listparams.Add("price_region", price_region);
            if (style != null) listparams.Add("style", style);
            if (color != null)  listparams.Add("color", color);

            var jrd = HttpHelper.RequestJsonRequest_Get<JsonCommodityMultiple>(url, listparams);

            if (jrd == null)
                return RequestState.Undefined;

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                allcount = int.Parse(jrd.data.allcount);
                // If converting infos throws, commoditys becomes null and the error goes to the
                // Unity console, yet the method still returns Successful with allcount already
                // set, so callers should null-check commoditys.
                try
                {
                    commoditys = jrd.data.infos.ToArray();
                }
                catch (Exception e)
                {
                    commoditys = null;
                    UnityEngine.Debug.LogError(e.ToString());
                }
                return RequestState.Successful;
            }
            return jrd.State;
        }
    }
}
