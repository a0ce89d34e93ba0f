/*
 * Wraps the sample-house and sample-house photo album HTTP endpoints as static calls that return a
 * RequestState plus out values. Each method follows the same path: reset its out values, build a
 * string dictionary starting with the caller's token, add only the non-null fields of any object
 * passed in, post it through HttpHelper to a path under
 * GalbevelRoomConfig.runurl_domainName_vroom, then map the reply. A null reply becomes
 * RequestState.Undefined, an accepted code copies the reply data into the out values, and any
 * other code returns the reply's own State. The class holds no fields, so no state is kept between
 * calls.
 */
using MelviVex._jsonData;
using System;
using System.Collections.Generic;
using System.Linq;
namespace MelviVex
{
    /// <summary>
    /// 样板房
    /// </summary>
    public static class SampleHouseInterface
    {
        /// <summary>
        /// 查询
        /// </summary>
        public static RequestState query(out JsonSampleHouse samplehouse, JsonToken token, string id)
        {
            // Fetches one sample house by id; the console lines trace each stage up to the copy of
            // the reply data.
            Console.WriteLine(" query   0 ");
            // The out value is set before any exit, so a caller that gets a failure state still
            // holds an empty JsonSampleHouse rather than null.
            samplehouse = new JsonSampleHouse();

            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/samplehouse/query";

            Dictionary<string, string> paramters = new Dictionary<string, string>();
            // token.token is read directly, so a null token throws NullReferenceException before
            // any request is sent; every method in this class does the same.
            paramters.Add("-token", token.token);
            // Calling ToString on a null id throws NullReferenceException here, before any request
            // is made.
            paramters.Add("id", id.ToString());

            // The typed call returns a wrapper whose code, State and data members drive the checks
            // below.
            var jrd = HttpHelper.RequestJsonRequest_Post<JsonSampleHouse>(url, paramters);

            // The conditional keeps this log line from dereferencing a null reply.
            Console.WriteLine(" query   1 jrd=" + jrd + "  code=" + (jrd == null ? null : jrd.code));
            if (jrd == null)
            {
                return RequestState.Undefined;
            }
            // Only code "1001" is accepted here, so a "1002" reply returns its State, unlike the
            // catalog, keyword, write and photo album calls, which accept both.
            if (jrd.code != "1001")
            {
                return jrd.State;
            }
            Console.WriteLine(" query   2 ");
            // samplehouse is replaced by the reply data only on the accepted code, so the empty
            // object from the start survives any failure.
            samplehouse = jrd.data;
            Console.WriteLine(" 返回了  success ");
            return RequestState.Successful;
        }

        /// <summary>
        /// 查询
        /// </summary>
        public static RequestState querymultiple(out int allcount, out JsonSampleHouse[] samplehouses, JsonToken token,  JsonSampleHouse match,int _startindex,int _lenth)
        {
            // Both out values are set first because C# requires out parameters to be assigned
            // before return, and so a failing call hands back a count of 0 and an empty array
            // rather than null.
            allcount = 0;
            samplehouses = new JsonSampleHouse[] { };

            // This call posts to the v1706 path, while the other sample-house endpoints use v1705.
            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1706/samplehouse/querymultiple";

            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("-token", token.token);
            // Paging values travel as decimal strings; for example _startindex 20 and _lenth 10
            // become "-startindex"="20" and "-lenth"="10". Token and paging keys carry a leading
            // dash, while the filter keys below do not.
            paramters.Add("-startindex", _startindex.ToString());
            paramters.Add("-lenth", _lenth.ToString());
            // match acts as a filter template: each non-null field adds one key, so a field left
            // null adds no condition; a null match throws NullReferenceException here.
            if (match.id !=null)
            {
                paramters.Add("id", match.id);
            }
            if (match.belong_user != null)
            {
                paramters.Add("belong_user", match.belong_user);
            }
            // The field from_id is sent under the key "house_id", and from_id2 further down is
            // sent as "from_id"; add and update use the same mapping, so keep them in step.
            if (match.from_id != null)
            {
                paramters.Add("house_id", match.from_id);
            }
            if (match.name != null)
            {
                paramters.Add("name", match.name);
            }
            if (match.area != null)
            {
                paramters.Add("area", match.area);
            }
            if (match.outline != null)
            {
                paramters.Add("outline", match.outline);
            }
            if (match.if_collect != null)
            {
                paramters.Add("if_collect", match.if_collect);
            }
            if (match.style != null)
            {
                paramters.Add("style", match.style);
            }
            if (match.original_id != null)
            {
                paramters.Add("original_id", match.original_id);
            }
            if (match.from_id2 != null)
            {
                paramters.Add("from_id", match.from_id2);
            }
            if (match.is_public != null)
            {
                paramters.Add("is_public", match.is_public);
            }
            if (match.is_buy != null)
            {
                paramters.Add("is_buy", match.is_buy);
            }
            // The reply type is JsonSampleHouseMultiple, whose data holds an allcount string and
            // an infos list.
            var jrd = HttpHelper.RequestJsonRequest_Post<JsonSampleHouseMultiple>(url, paramters);

            if (jrd == null)
            {
                return RequestState.Undefined;
            }
            // As in query, only "1001" is accepted; any other code, including "1002", returns the
            // reply's State with the out values left at 0 and empty.
            if (jrd.code != "1001")
            {
                return jrd.State;
            }
            // allcount is parsed from the reply's own string, so a non-numeric or null value
            // throws FormatException or ArgumentNullException instead of returning a state. It is
            // read separately from the infos list, so the count need not equal the array length.
            allcount = int.Parse(jrd.data.allcount);
            // ToArray copies the infos list into a new array; a null list throws
            // ArgumentNullException.
            samplehouses = jrd.data.infos.ToArray();
            return RequestState.Successful;
        }

        /// <summary>
        /// 查询按分类
        /// </summary>
        public static RequestState querymultiple_bycatalog(out int allcount, out JsonSampleHouse[] samplehouses, JsonToken token, string catlog, int _startindex, int _lenth)
        {
            // Uses the same reset-then-fill contract as querymultiple: 0 and an empty array are
            // what the caller sees on any reply that is not accepted.
            allcount = 0;
            samplehouses = new JsonSampleHouse[] { };

            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/samplehouse/querymultiple_bycatalog";

            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("-token", token.token);
            // The catalog value is added unchecked, so a null catlog is sent as a null value.
            paramters.Add("-catlog", catlog);
            paramters.Add("-startindex", _startindex.ToString());
            paramters.Add("-lenth", _lenth.ToString());

            var jrd = HttpHelper.RequestJsonRequest_Post<JsonSampleHouseMultiple>(url, paramters);

            if (jrd == null)
            {
                return RequestState.Undefined;
            }
            // Both "1001" and "1002" are accepted here; either one fills the out values and
            // returns Successful, while every other code returns the reply's State.
            if (jrd.code == "1001" || jrd.code == "1002")
            {
                allcount = int.Parse(jrd.data.allcount);
                samplehouses = jrd.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jrd.State;
        }

        /// <summary>
        /// 查询按关键词
        /// </summary>
        public static RequestState querymultiple_bykeyword(out int allcount, out JsonSampleHouse[] samplehouses, JsonToken token, int _startindex, int _lenth, string keywords = "")
        {
            allcount = 0;
            samplehouses = new JsonSampleHouse[] { };

            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/samplehouse/querymultiple_bykeywords";

            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("-token", token.token);
            // keywords defaults to an empty string, so a caller that omits it still sends a
            // "keywords" key, just with no text.
            paramters.Add("keywords", keywords);
            paramters.Add("-startindex", _startindex.ToString());
            paramters.Add("-lenth", _lenth.ToString());
          
            var jrd = HttpHelper.RequestJsonRequest_Post<JsonSampleHouseMultiple>(url, paramters);

            if (jrd == null)
            {
                return RequestState.Undefined;
            }
            // Accepts "1001" or "1002" like the catalog query, and allcount and infos are parsed
            // under the same rules and exceptions.
            if (jrd.code == "1001" || jrd.code == "1002")
            {
                allcount = int.Parse(jrd.data.allcount);
                samplehouses = jrd.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jrd.State;
        }

        /// <summary>
        /// 创建
        /// </summary>
        public static RequestState add(out string id, JsonToken token, JsonSampleHouse samplehouse)
        {
            // id stays null unless the reply carries an accepted code, so callers can test it for
            // null after a failure.
            id = null;

            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/samplehouse/add";

            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("-token", token.token);
            // Only non-null fields of samplehouse are sent, so a field left null is absent from
            // the request rather than sent empty; each check adds a distinct key, so their order
            // does not matter.
            if (samplehouse.area != null)
            {
                // The area key here is "samplehouse.area", not the "area" used by the filter
                // query; update uses the same key.
                paramters.Add("samplehouse.area", samplehouse.area);
            }
            if (samplehouse.effect_ids != null)
            {
                paramters.Add("effect_ids", samplehouse.effect_ids);
            }
            if (samplehouse.from_id != null)
            {
                paramters.Add("house_id", samplehouse.from_id);
            }
            // A caller-supplied id is forwarded only when set; the id the call reports back comes
            // from the reply, not from this field.
            if (samplehouse.id != null)
            {
                paramters.Add("id", samplehouse.id);
            }
            if (samplehouse.if_collect != null)
            {
                paramters.Add("if_collect", samplehouse.if_collect);
            }
         
            if (samplehouse.img_house != null)
            {
                paramters.Add("img_house", samplehouse.img_house);
            }
            if (samplehouse.name != null)
            {
                paramters.Add("name", samplehouse.name);
            }
            if (samplehouse.outline != null)
            {
                paramters.Add("outline", samplehouse.outline);
            }

            if (samplehouse.panorama_ids != null)
            {
                paramters.Add("panorama_ids", samplehouse.panorama_ids);
            }

            if (samplehouse.good_ids != null)
            {
                paramters.Add("good_ids", samplehouse.good_ids);
            }

            if (samplehouse.style != null)
            {
                paramters.Add("style", samplehouse.style);
            }
           
            if (samplehouse.styles != null)
            {
                paramters.Add("styles", samplehouse.styles);
            }
            if (samplehouse.belong_user != null)
            {
                paramters.Add("belong_user", samplehouse.belong_user);
            }
            if (samplehouse.is_public != null)
            {
                paramters.Add("is_public", samplehouse.is_public);
            }
            if (samplehouse.original_id != null)
            {
                paramters.Add("original_id", samplehouse.original_id);
            }
            if (samplehouse.from_id2 != null)
            {
                paramters.Add("from_id", samplehouse.from_id2);
            }
            if (samplehouse.is_buy != null)
            {
                paramters.Add("is_buy", samplehouse.is_buy);
            }
            if (samplehouse.designer_id != null)
            {
                paramters.Add("designer_id", samplehouse.designer_id);
            }
            if (samplehouse.designer_name != null)
            {
                paramters.Add("designer_name", samplehouse.designer_name);
            }
            if (samplehouse.softdecoration_totalprice != null)
            {
                paramters.Add("softdecoration_totalprice", samplehouse.softdecoration_totalprice);
            }
            if (samplehouse.commission_total != null)
            {
                paramters.Add("commission_total", samplehouse.commission_total);
            }
            if (samplehouse.house_json != null)
            {
                paramters.Add("house_json", samplehouse.house_json);
            }
            if (samplehouse.samplehouse_3DJson != null)
            {
                paramters.Add("samplehouse_3DJson", samplehouse.samplehouse_3DJson);
            }

            // The reply type is JsonID, whose data carries the id read below.
            var jrd = HttpHelper.RequestJsonRequest_Post<JsonID>(url, paramters);
        
            if (jrd == null)
            {
                return RequestState.Undefined;
            }
            // On "1001" or "1002" the id is copied out, but the value returned is jrd.State itself
            // rather than RequestState.Successful, so the result depends on how the reply maps its
            // code to a state.
            if (jrd.code == "1001" || jrd.code == "1002")
            {
                id = jrd.data.id;
                return jrd.State;
            }
            // Every other code returns the same State, with id left null.
            return jrd.State;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static RequestState delete(JsonToken token, string id)
        {
            // Removes one sample house by id; there are no out values, so the returned state is
            // the only result.
            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/samplehouse/delete";

            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("-token", token.token);
            paramters.Add("id", id);
            Console.WriteLine(" del  id ="+id);
            // Uses the untyped request overload, since only code and State are read from the
            // reply.
            JsonRequest jrd = HttpHelper.RequestJsonRequest_Post(url, paramters);

            if (jrd == null)
            {
                return RequestState.Undefined;
            }
            // "1001" and "1002" both map to Successful; a null reply maps to Undefined as
            // elsewhere.
            if (jrd.code == "1001" || jrd.code == "1002")
            {
                return RequestState.Successful;
            }
            return jrd.State;
        }

        /// <summary>
        /// 修改
        /// </summary>
        public static RequestState update(JsonToken token, string id, JsonSampleHouse samplehouse)
        {
            // Unlike add, samplehouse.id is never read; the target record comes only from the id
            // argument, and fields left null are omitted from the request.
            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/samplehouse/update";

            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("-token", token.token);
            // id is added as given, so a null id is sent as a null value.
            paramters.Add("id", id);
            if (samplehouse.area != null)
            {
                paramters.Add("samplehouse.area", samplehouse.area);
            }
            if (samplehouse.effect_ids != null)
            {
                paramters.Add("effect_ids", samplehouse.effect_ids);
            }
            if (samplehouse.from_id != null)
            {
                paramters.Add("house_id", samplehouse.from_id);
            }
            if (samplehouse.if_collect != null)
            {
                paramters.Add("if_collect", samplehouse.if_collect);
            }
         
            if (samplehouse.img_house != null)
            {
                paramters.Add("img_house", samplehouse.img_house);
            }
            if (samplehouse.name != null)
            {
                paramters.Add("name", samplehouse.name);
            }
            if (samplehouse.outline != null)
            {
                paramters.Add("outline", samplehouse.outline);
            }

            if (samplehouse.panorama_ids != null)
            {
                paramters.Add("panorama_ids", samplehouse.panorama_ids);
            }

            if (samplehouse.style != null)
            {
                paramters.Add("style", samplehouse.style);
            }
          
            if (samplehouse.styles != null)
            {
                paramters.Add("styles", samplehouse.styles);
            }
            if (samplehouse.belong_user != null)
            {
                paramters.Add("belong_user", samplehouse.belong_user);
            }
            if (samplehouse.is_public != null)
            {
                paramters.Add("is_public", samplehouse.is_public);
            }
            if (samplehouse.original_id != null)
            {
                paramters.Add("original_id", samplehouse.original_id);
            }
            if (samplehouse.from_id2 != null)
            {
                paramters.Add("from_id", samplehouse.from_id2);
            }
            if (samplehouse.good_ids != null)
            {
                paramters.Add("good_ids", samplehouse.good_ids);
            }
            if (samplehouse.is_buy != null)
            {
                paramters.Add("is_buy", samplehouse.is_buy);
            }
            if (samplehouse.designer_id != null)
            {
                paramters.Add("designer_id", samplehouse.designer_id);
            }
            if (samplehouse.designer_name != null)
            {
                paramters.Add("designer_name", samplehouse.designer_name);
            }
            if (samplehouse.softdecoration_totalprice != null)
            {
                paramters.Add("softdecoration_totalprice", samplehouse.softdecoration_totalprice);
            }
            if (samplehouse.commission_total != null)
            {
                paramters.Add("commission_total", samplehouse.commission_total);
            }
            if (samplehouse.house_json != null)
            {
                paramters.Add("house_json", samplehouse.house_json);
            }
            if (samplehouse.samplehouse_3DJson != null)
            {
                paramters.Add("samplehouse_3DJson", samplehouse.samplehouse_3DJson);
            }

            // A JsonID reply is requested, but its data is not read; only code and State decide
            // the result.
            var jrd = HttpHelper.RequestJsonRequest_Post<JsonID>(url, paramters);

            if (jrd == null)
            {
                return RequestState.Undefined;
            }
            // Accepts "1001" or "1002" as Successful, the same rule as delete.
            if (jrd.code == "1001" || jrd.code == "1002")
            {
                return RequestState.Successful;
            }
            return jrd.State;
        }

        /// <summary>
        /// 自己的照片相册
        /// </summary>
        public static class PhotoAlbum
        {

            /// <summary>
            /// 创建
            /// </summary>
            public static RequestState add(out string id, JsonToken token, string sampleHouseId, JsonImage jsonImage)
            {
                // Adds an image to the album of the sample house named by sampleHouseId; id
                // receives the new record id only on an accepted code and stays null otherwise.
                id = null;

                string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/samplehousePhotoalbum/add";

                Dictionary<string, string> paramters = new Dictionary<string, string>();
                paramters.Add("-token", token.token);
                paramters.Add("samplehouse_id", sampleHouseId);
                // image_big and image_small are each optional, so an image with both null posts
                // only the token and samplehouse_id; a null jsonImage throws
                // NullReferenceException here.
                if (jsonImage.image_big != null)
                {
                    paramters.Add("image_big", jsonImage.image_big);
                }
                if (jsonImage.image_small != null)
                {
                    paramters.Add("image_small", jsonImage.image_small);
                }

                var jrd = HttpHelper.RequestJsonRequest_Post<JsonID>(url, paramters);

                if (jrd == null)
                {
                    return RequestState.Undefined;
                }
                // Unlike the outer add, this returns Successful on "1001" or "1002" rather than
                // the reply's State.
                if (jrd.code == "1001" || jrd.code == "1002")
                {
                    id = jrd.data.id;
                    return RequestState.Successful;
                }
                return jrd.State;
            }

            /// <summary>
            /// 删除
            /// </summary>
            public static RequestState delete(JsonToken token, string id)
            {
                // Removes one album image by its own id, not by the sample house id; the accepted
                // codes match the outer delete.
                string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/samplehousePhotoalbum/delete";

                Dictionary<string, string> paramters = new Dictionary<string, string>();
                paramters.Add("-token", token.token);
                paramters.Add("id", id);

                JsonRequest jrd = HttpHelper.RequestJsonRequest_Post(url, paramters);

                if (jrd == null)
                {
                    return RequestState.Undefined;
                }
                if (jrd.code == "1001" || jrd.code == "1002")
                {
                    return RequestState.Successful;
                }
                return jrd.State;
            }

            /// <summary>
            /// 修改
            /// </summary>
            public static RequestState update(JsonToken token, string id, JsonImage jsonImage)
            {
                // Only the non-null image fields are sent for the album entry with this id, as in
                // PhotoAlbum.add.
                string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/samplehousePhotoalbum/update";

                Dictionary<string, string> paramters = new Dictionary<string, string>();
                paramters.Add("-token", token.token);
                paramters.Add("id", id);
                if (jsonImage.image_big != null)
                {
                    paramters.Add("image_big", jsonImage.image_big);
                }
                if (jsonImage.image_small != null)
                {
                    paramters.Add("image_small", jsonImage.image_small);
                }

                // The reply's data is not read; only code and State decide the result.
                var jrd = HttpHelper.RequestJsonRequest_Post<JsonID>(url, paramters);

                if (jrd == null)
                {
                    return RequestState.Undefined;
                }
                if (jrd.code == "1001" || jrd.code == "1002")
                {
                    return RequestState.Successful;
                }
                return jrd.State;
            }

            /// <summary>
            /// 查询
            /// </summary>
            public static RequestState query(out JsonImage jsonImage, JsonToken token, string id)
            {
                // Reads one album image by id; jsonImage starts as a new empty JsonImage, so a
                // failed call still returns a non-null object.
                Console.WriteLine(" query   0 ");
                jsonImage = new JsonImage();

                string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/samplehousePhotoalbum/query";

                Dictionary<string, string> paramters = new Dictionary<string, string>();
                paramters.Add("-token", token.token);
                paramters.Add("id", id);
    

                var jrd = HttpHelper.RequestJsonRequest_Post<JsonImage>(url, paramters);

                if (jrd == null)
                {
                    return RequestState.Undefined;
                }
                // Unlike the outer query, this also accepts "1002"; only on these codes is
                // jsonImage replaced with the reply data.
                if (jrd.code == "1001" || jrd.code == "1002")
                {
                    jsonImage = jrd.data;
                    Console.WriteLine(" 返回了  success ");
                    return RequestState.Successful;
                }
                return jrd.State;
            }
        }
    }
}
