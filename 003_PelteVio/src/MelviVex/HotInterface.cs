/*
 * Wraps the hot-item endpoints under the vroom domain in static synchronous calls. Each method
 * starts a dictionary with the token under "-token", adds the id and any item fields that are set,
 * sends it through HttpHelper's GET helper, and maps the JsonRequest to a RequestState. A null
 * response gives Undefined. The codes "1001" and "1002" both give Successful, after any data is
 * copied into the out parameters. Any other code returns the response's own State. The class holds
 * no state, and methods with out parameters give them defaults before the request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MelviVex._jsonData;
using JsonToken = MelviVex._jsonData.JsonToken; // not Newtonsoft.Json.JsonToken
using Newtonsoft.Json;
namespace MelviVex
{
    public class HotInterface
    {
        public HotInterface()
        {

        }

        /// <summary>
        /// Only value_type and value_id are sent, each only when non-null.
        /// </summary>
        public static RequestState add( out string id, JsonToken token, JsonHotItem item)
        {
            id = null;
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/hot/add";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);

            if(item.value_type != null)
                dicGETs.Add("value_type", item.value_type.ToString());

            if(item.value_id != null)
                dicGETs.Add("value_id", item.value_id);


            JsonRequest<JsonID> jr = HttpHelper.RequestJsonRequest_Get<JsonID>(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code == "1001" || jr.code == "1002")
            {
                // Both accepted codes read jr.data.id into id, which otherwise stays null.
                id = jr.data.id;
                return RequestState.Successful;
            }
           return jr.State;
        }
        public static RequestState delete(JsonToken token, string id)
        {
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/hot/delete";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            dicGETs.Add("id", id);

            // The non-generic request is used because delete reads no data back.
            JsonRequest jr = HttpHelper.RequestJsonRequest_Get(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code == "1001" || jr.code == "1002")
            {
                return RequestState.Successful;
            }
            return jr.State;
        }
        public static RequestState update(JsonToken token,string id, JsonHotItem item)
        {
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/hot/update";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            dicGETs.Add("id", id);
            // Null fields are skipped, so an update with an empty JsonHotItem sends only "-token"
            // and "id".
            if( item.value_type != null)
                dicGETs.Add("value_type", item.value_type.ToString());

            if (item.value_id != null)
                dicGETs.Add("value_id", item.value_id);


            JsonRequest<JsonID> jr = HttpHelper.RequestJsonRequest_Get<JsonID>(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code == "1001" || jr.code == "1002")
            {
                return RequestState.Successful;
            }
            return jr.State;
        }
        public static RequestState query(out JsonHotItem item, JsonToken token, string id)
        {
            // item starts empty, so every path other than "1001" or "1002" leaves callers an empty
            // JsonHotItem.
            item = new JsonHotItem();
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/hot/query";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            dicGETs.Add("id", id);
            JsonRequest<JsonHotItem> jr = HttpHelper.RequestJsonRequest_Get<JsonHotItem>(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code == "1001" || jr.code == "1002")
            {
                item = jr.data;
                return RequestState.Successful;
            }
            return jr.State;
        }
        public static RequestState querymultiple(out int allcount, out JsonHotItem[] items, JsonToken token, int _startindex, int _lenth,JsonHotItem matcher = null)
        {
            // With a null matcher only the token and paging keys are sent; the id, user_id,
            // value_id and value_type filters are added when set, and this method has no
            // value_name filter.
            if (matcher == null)
                matcher = new JsonHotItem();
            allcount = 0;
            items = new JsonHotItem[0];
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/hot/querymultiple";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            // Example: _startindex 0 and _lenth 10 are sent as the strings "0" and "10".
            dicGETs.Add("-startindex", _startindex.ToString());
            dicGETs.Add("-lenth", _lenth.ToString());
            if (matcher.id != null)
                dicGETs.Add("id", matcher.id);
            if (matcher.user_id != null)
                dicGETs.Add("user_id", matcher.user_id);
            if (matcher.value_id != null)
                dicGETs.Add("value_id", matcher.value_id);
            if (matcher.value_type != null)
                dicGETs.Add("value_type", matcher.value_type.ToString());

            JsonRequest<JsonHotItemMultiple> jr = HttpHelper.RequestJsonRequest_Get<JsonHotItemMultiple>(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code == "1001" || jr.code == "1002")
            {
                // On either accepted code allcount is parsed from a string, so "0" gives 0, and
                // the lower-case infos list is copied into the out array.
                allcount = int.Parse(jr.data.allcount);
                items = jr.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jr.State;


        }

        public static RequestState querymultiple_bykeywords(out int allcount, out JsonHotItem[] items, JsonToken token, int _startindex, int _lenth, string keywords = "")
        {
            allcount = 0;
            items = new JsonHotItem[0];
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/hot/querymultiple_bykeywords";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            // Paging arguments are sent with the token and keywords.
            dicGETs.Add("-startindex", _startindex.ToString());
            dicGETs.Add("-lenth", _lenth.ToString());
            // keywords defaults to "" and is always sent, even when empty.
            dicGETs.Add("keywords", keywords );

            JsonRequest<JsonHotItemMultiple> jr = HttpHelper.RequestJsonRequest_Get<JsonHotItemMultiple>(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code == "1001" || jr.code == "1002")
            {
                allcount = int.Parse(jr.data.allcount);
                items = jr.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jr.State;


        }

    }
}
