/*
 * Wraps the favorites endpoints under the vroom domain in static synchronous calls. Each method
 * builds a dictionary of GET parameters that starts with the caller's token under the key
 * "-token", passes it with an endpoint URL to HttpHelper, and maps the returned JsonRequest to a
 * RequestState. A null JsonRequest becomes RequestState.Undefined in every method. Methods with
 * out parameters set them to defaults first, so callers see null or empty values on every failing
 * path. The class keeps no state between calls, but delete, update and query need an id, such as
 * one returned by add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MelviVex._jsonData;
using JsonToken = MelviVex._jsonData.JsonToken; // not Newtonsoft.Json.JsonToken
using Newtonsoft.Json;
using UnityEngine;
namespace MelviVex
{
    public class FavoritesInterface
    {
        public FavoritesInterface()
        {

        }
        /// <summary>
        /// 添加收藏夹项
        /// </summary>
        public static RequestState add(out string id, JsonToken token, JsonFavoritesItem item)
        {
            // id stays null on every path except a "1001" response, where it is read from
            // jr.data.id.
            id = null;
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/favorites/add";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            // Optional fields are added only when non-null, so an item with only value_id set
            // sends just "-token" and "value_id". The item's value_name goes out under the key
            // "name", while querymultiple filters with the key "value_name".
            if (item.value_name != null)
                dicGETs.Add("name", item.value_name);
            if (item.value_type != null)
                dicGETs.Add("value_type", item.value_type.ToString());
            if (item.value_id != null)
                dicGETs.Add("value_id", item.value_id);

            JsonRequest<JsonID> jr = HttpHelper.RequestJsonRequest_Get<JsonID>(targeturl, dicGETs);
            // Splitting at the first '?' keeps only the text before any query string, so the
            // logged URL leaves out the parameters, the token among them; the text from
            // HttpHelper.GetLastData is logged next.
            UnityEngine.Debug.Log("url=" + HttpHelper.GetWantURL().Split('?')[0]);
            UnityEngine.Debug.Log("ret=" + HttpHelper.GetLastData());
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code != "1001")
            {
                return jr.State;
            }
            // Only a "1001" response reaches this line; any other code has already returned the
            // response's State with id still null.
            id = jr.data.id;
            return jr.State;
        }
        /// <summary>
        /// 删除一个收藏项
        /// </summary>
        public static RequestState delete(JsonToken token, string id)
        {
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/favorites/delete";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            dicGETs.Add("id", id);
            Console.WriteLine("开始删除   url=" + targeturl);
            // The non-generic request is used because delete reads no data back; only code "1001"
            // gives Successful.
            JsonRequest jr = HttpHelper.RequestJsonRequest_Get(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else
            if (jr.code != "1001")
            {
                return jr.State;
            }
            return RequestState.Successful;
        }
        /// <summary>
        /// 更新某个收藏项
        /// </summary>
        public static RequestState update(JsonToken token, string id, JsonFavoritesItem item)
        {
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/favorites/update";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            dicGETs.Add("id", id);
            // Unlike add, all three item fields are added without null checks, so the dictionary
            // always holds the name, value_type and value_id keys.
            dicGETs.Add("name", item.value_name);
            dicGETs.Add("value_type", item.value_type.ToString() );
            dicGETs.Add("value_id", item.value_id);

            // Both the "1001" branch and the final line return jr.State, so whenever a response
            // object exists the result is that response's own state.
            JsonRequest<JsonID> jr = HttpHelper.RequestJsonRequest_Get<JsonID>(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code != "1001")
            {
                return jr.State;
            }
            return jr.State;
        }
        /// <summary>
        /// 查询表单的某个收藏项
        /// </summary>
        public static RequestState query(out JsonFavoritesItem item, JsonToken token, string id, string _askproperty = "name,value_type,value_id")
        {
            // item starts as an empty JsonFavoritesItem, so callers get that empty object when the
            // response is null or has another code.
            item = new JsonFavoritesItem();
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/favorites/query";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            dicGETs.Add("id", id);
            JsonRequest<JsonFavoritesItem> jr = HttpHelper.RequestJsonRequest_Get<JsonFavoritesItem>(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code != "1001")
            {
                // Codes other than "1001" give Undefined here rather than the response's State,
                // unlike the other methods in this class.
                return RequestState.Undefined;
            }
            item = jr.data;
            return jr.State;
        }
        /// <summary>
        /// 查询表单的多个收藏项
        /// </summary>
        public static RequestState querymultiple(out int allcount, out JsonFavoritesItem[] items, JsonToken token, int _startindex, int _lenth, JsonFavoritesItem matcher = null)
        {
            // A null matcher is replaced by an empty one, so with no filter only the token and the
            // two paging keys are sent.
            if (matcher == null)
                matcher = new JsonFavoritesItem();
            allcount = 0;
            items = new JsonFavoritesItem[0];
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/favorites/querymultiple";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            // Example: _startindex 20 and _lenth 10 are sent as the strings "20" and "10" under
            // "-startindex" and "-lenth".
            dicGETs.Add("-startindex", _startindex.ToString());
            dicGETs.Add("-lenth", _lenth.ToString());
            if (matcher.id != null)
                dicGETs.Add("id", matcher.id);
            if (matcher.value_name != null)
                dicGETs.Add("value_name", matcher.value_name);
            if (matcher.user_id != null)
                dicGETs.Add("user_id", matcher.user_id);
            if (matcher.value_id != null)
                dicGETs.Add("value_id", matcher.value_id);
            if (matcher.value_type != null)
                dicGETs.Add("value_type", matcher.value_type.ToString());

            JsonRequest<JsonFavoritesItemMultiple> jr = HttpHelper.RequestJsonRequest_Get<JsonFavoritesItemMultiple>(targeturl, dicGETs);
            if (jr == null )
            {
                return RequestState.Undefined;
            }
            else if( jr != null && jr.code == "1001")
            {
                // On "1001", allcount is parsed from the response string, so "57" gives 57; a null
                // Infos list gives an empty array.
                allcount = int.Parse(jr.data.allcount);
                if (jr.data.Infos != null)
                    items = jr.data.Infos.ToArray();
                else
                    items = new JsonFavoritesItem[0];

                return RequestState.Successful;
            }
            else if (jr != null && jr.code == "1002")
            {
                // "1002" also returns Successful, with allcount 0 and no items; any other code
                // falls through to jr.State.
                allcount = 0;
                items = new JsonFavoritesItem[0];
                return RequestState.Successful;
            }
            return jr.State;
        }
        /// <summary>
        /// 按关键字查询表单的多个收藏项
        /// </summary>
        public static RequestState querymultiple_bykeywords(out int allcount, out JsonFavoritesItem[] items, JsonToken token, int _startindex, int _lenth, string keywords = "")
        {
            allcount = 0;
            items = new JsonFavoritesItem[0];
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/favorites/querymultiple_bykeywords";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            // The start index and length are sent for paging, as in querymultiple.
            dicGETs.Add("-startindex", _startindex.ToString());
            dicGETs.Add("-lenth", _lenth.ToString());
            // keywords defaults to the empty string and is always added, even when empty.
            dicGETs.Add("keywords", keywords);

            JsonRequest<JsonFavoritesItemMultiple> jr = HttpHelper.RequestJsonRequest_Get<JsonFavoritesItemMultiple>(targeturl, dicGETs);
            if (jr == null)
            {
                return RequestState.Undefined;
            }
            else if (jr.code != "1001")
            {
                return jr.State;
            }
            // "1002" is not special-cased here: it returns jr.State with allcount 0 and an empty
            // array.
            allcount = int.Parse(jr.data.allcount);
            // As in querymultiple, a null Infos gives an empty array.
            items = jr.data.Infos != null ? jr.data.Infos.ToArray() : new JsonFavoritesItem[0];

            return jr.State;
        }

    }
}
