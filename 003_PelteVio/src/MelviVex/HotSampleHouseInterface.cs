/*
 * Queries sample houses from the vroom server in three ways: a keyword search, a ranking of styles
 * and a search by style. All three methods send their fields through HttpHelper's POST helper
 * rather than GET, and they start from empty out arrays. Codes "1001" and "1002" are mapped to
 * Successful after the infos list is copied. A null response object gives Undefined, and any other
 * code returns the response's State.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using MelviVex._jsonData;
using JsonToken = MelviVex._jsonData.JsonToken; // not Newtonsoft.Json.JsonToken

namespace MelviVex
{
    public static class HotSampleHouseInterface
    {
        /// <summary>
        /// 按关键字查询热门样板房
        /// </summary>
        public static RequestState querymultiple_bykeyword(out int allcount, out JsonSampleHouse[] samplehouses, JsonToken token, int _startindex, int _lenth, string keywords = null)
        {
            allcount = 0;
            samplehouses = new JsonSampleHouse[0];
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/hotsamplehouse/querymultiple_bykeywords";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            // keywords defaults to null and is then left out, so the request carries only the
            // token and paging fields.
            if (keywords != null)
                dicGETs.Add("keywords", keywords);

            dicGETs.Add("-startindex", _startindex.ToString());
            dicGETs.Add("-lenth", _lenth.ToString());
            JsonRequest<JsonSampleHouseMultiple> jr = HttpHelper.RequestJsonRequest_Post<JsonSampleHouseMultiple>(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code == "1001" || jr.code == "1002")
            {
                allcount = int.Parse(jr.data.allcount);
                samplehouses = jr.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jr.State;
        }
        /// <summary>
        /// 查询样板房的风格排行
        /// </summary>
        public static RequestState queryhotstyle(out  JsonSampleHouse_hotstyle[] styles, JsonToken token)
        {
            styles = new JsonSampleHouse_hotstyle[0];
            // This call goes to the samplehouse path, not hotsamplehouse, and sends only the
            // token; no count is read back, only the styles array.
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/samplehouse/queryhotstyle";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            JsonRequest<JsonSampleHouse_hotstyles> jr = HttpHelper.RequestJsonRequest_Post<JsonSampleHouse_hotstyles>(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code == "1001" || jr.code == "1002")
            {
                styles = jr.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jr.State;
        }
        /// <summary>
        /// 按风格查看样板房
        /// </summary>
        public static RequestState querymultiple_bystyle(out int allcount, out JsonSampleHouse[] samplehouses, JsonToken token, string style, int _startindex, int _lenth)
        {
            allcount = 0;
            samplehouses = new JsonSampleHouse[0];
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/hotsamplehouse/querymultiple_bystyle";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            dicGETs.Add("-startindex", _startindex.ToString());
            dicGETs.Add("-lenth", _lenth.ToString());
            // style is optional, like keywords above, and a null style sends only the token and
            // paging fields.
            if (style != null)
                dicGETs.Add("style", style);
            JsonRequest<JsonSampleHouseMultiple> jr = HttpHelper.RequestJsonRequest_Post<JsonSampleHouseMultiple>(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code == "1001" || jr.code == "1002")
            {
                // allcount is parsed from a string in the response, so "12" gives 12, and infos
                // becomes the out array.
                allcount = int.Parse(jr.data.allcount);
                samplehouses = jr.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jr.State;
        }

    }
}
