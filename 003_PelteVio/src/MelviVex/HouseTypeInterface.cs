/*
 * Wraps the house type and photo album server calls. Each call builds a string dictionary that
 * starts with "-token", adds its own fields, posts it, and maps the reply to a RequestState: a
 * null reply gives Undefined, code "1001" gives Successful, and any other code gives the reply's
 * own State. Out parameters are given defaults before the request, so callers always receive a
 * value even on failure. The list queries share one helper that parses the total count and the
 * returned items.
 */
using MelviVex._jsonData;
using System.Collections.Generic;
using System.Linq;

namespace MelviVex
{
    /// <summary>
    /// House types (floor plans): query one, list by match, by keywords, by the "ui2" filters, add, update, delete,
    /// and the photo album. Written from its callers (AutoInterface, Demo), missing from the tree: it works as its
    /// sibling SampleHouseInterface does (a POST with "-token", "-startindex", "-lenth"; "1001" success), on the
    /// paths "v1705/housetype/*" and "v1705/housetypePhotoalbum/*" by the same pattern (the tree names none).
    /// </summary>
    public static class HouseTypeInterface
    {
        /// <summary>
        /// Paths are appended directly to the configured domain, so the domain is expected to end
        /// where a path can follow.
        /// </summary>
        static string Url(string path) { return GalbevelRoomConfig.runurl_domainName_vroom + path; }

        static Dictionary<string, string> Params(JsonToken token)
        {
            return new Dictionary<string, string> { { "-token", token.token } };
        }

        /// <summary>The set fields of a house type, each under its own name.</summary>
        static void AddFields(Dictionary<string, string> paramters, JsonHouseType house)
        {
            // Reflection sends every public field of JsonHouseType under its own name. Each field
            // is expected to hold a string, since the cast would throw on any other type. Null
            // fields are skipped, and the indexer replaces any key already set.
            if (house == null) return;
            foreach (var f in typeof(JsonHouseType).GetFields())
            {
                var v = (string)f.GetValue(house);
                if (v != null) paramters[f.Name] = v;
            }
        }

        /// <summary>
        /// The out values start as 0 and an empty array, so a failed call still returns something
        /// usable. int.Parse throws if allcount is not an integer string.
        /// </summary>
        static RequestState Multiple(string path, Dictionary<string, string> paramters, out int allcount, out JsonHouseType[] houseTypes)
        {
            allcount = 0;
            houseTypes = new JsonHouseType[] { };
            var jrd = HttpHelper.RequestJsonRequest_Post<JsonHouseTypeMultiple>(Url(path), paramters);
            if (jrd == null) return RequestState.Undefined;
            if (jrd.code != "1001") return jrd.State;
            allcount = int.Parse(jrd.data.allcount);
            houseTypes = jrd.data.infos.ToArray();
            return RequestState.Successful;
        }

        public static RequestState query(out JsonHouseType houseType, JsonToken token, string id)
        {
            // The caller gets an empty record, not null, when the query fails.
            houseType = new JsonHouseType();
            var paramters = Params(token);
            paramters.Add("id", id);
            var jrd = HttpHelper.RequestJsonRequest_Post<JsonHouseType>(Url("v1705/housetype/query"), paramters);
            if (jrd == null) return RequestState.Undefined;
            if (jrd.code != "1001") return jrd.State;
            houseType = jrd.data;
            return RequestState.Successful;
        }

        public static RequestState querymultiple(out int allcount, out JsonHouseType[] houseTypes, JsonToken token, JsonHouseType match, int _startindex, int _lenth)
        {
            var paramters = Params(token);
            paramters.Add("-startindex", _startindex.ToString());
            paramters.Add("-lenth", _lenth.ToString());
            // C# field names cannot start with "-", so the match fields never collide with the
            // "-token" or paging keys.
            AddFields(paramters, match);
            return Multiple("v1705/housetype/querymultiple", paramters, out allcount, out houseTypes);
        }

        public static RequestState querymultiple_bykeyword(out int allcount, out JsonHouseType[] houseTypes, JsonToken token, int _startindex, int _lenth, string keywords = "")
        {
            // Null for match and every range means only the keywords and the paging are sent.
            return querymultipleWithKeyword(out allcount, out houseTypes, token, _startindex, _lenth, keywords, null, null, null, null, null);
        }

        /// <summary>Keywords, the set fields of match, and the area and room-count ranges that are not null.</summary>
        public static RequestState querymultipleWithKeyword(out int allcount, out JsonHouseType[] houseTypes, JsonToken token, int _startindex, int _lenth,
            string keywords, JsonHouseType match, string area_min, string area_max, string room_count_min, string room_count_max)
        {
            var paramters = Params(token);
            paramters.Add("-startindex", _startindex.ToString());
            paramters.Add("-lenth", _lenth.ToString());
            // A null keywords value is sent as an empty string, so the key is always present. The
            // four range keys, by contrast, are sent only when they are non-null; an empty string
            // is still sent.
            paramters.Add("keywords", keywords ?? "");
            AddFields(paramters, match);
            if (area_min != null) paramters.Add("area_min", area_min);
            if (area_max != null) paramters.Add("area_max", area_max);
            if (room_count_min != null) paramters.Add("room_count_min", room_count_min);
            if (room_count_max != null) paramters.Add("room_count_max", room_count_max);
            return Multiple("v1705/housetype/querymultiple_bykeywords", paramters, out allcount, out houseTypes);
        }

        /// <summary>The second UI's search: every filter as a string, an empty one meaning unset.</summary>
        public static RequestState querymultiple_bykeyword_ui2(out int allcount, out JsonHouseType[] houseTypes, JsonToken token, int _startindex, int _lenth,
            string keywords, string region, string street, string housing_estate, string area_min, string area_max, string room_count_min, string room_count_max)
        {
            // Unlike the other keyword search, every filter is always sent, and null becomes an
            // empty string.
            var paramters = Params(token);
            paramters.Add("-startindex", _startindex.ToString());
            paramters.Add("-lenth", _lenth.ToString());
            paramters.Add("keywords", keywords ?? "");
            paramters.Add("region", region ?? "");
            paramters.Add("street", street ?? "");
            paramters.Add("housing_estate", housing_estate ?? "");
            paramters.Add("area_min", area_min ?? "");
            paramters.Add("area_max", area_max ?? "");
            paramters.Add("room_count_min", room_count_min ?? "");
            paramters.Add("room_count_max", room_count_max ?? "");
            return Multiple("v1705/housetype/querymultiple_ui2", paramters, out allcount, out houseTypes);
        }

        public static RequestState add(out string id, JsonToken token, JsonHouseType houseType)
        {
            id = null;
            var paramters = Params(token);
            // Only the record's set fields are posted; on success the server's new id is returned
            // through id.
            AddFields(paramters, houseType);
            var jrd = HttpHelper.RequestJsonRequest_Post<JsonID>(Url("v1705/housetype/add"), paramters);
            if (jrd == null) return RequestState.Undefined;
            if (jrd.code != "1001") return jrd.State;
            id = jrd.data.id;
            return RequestState.Successful;
        }

        public static RequestState update(JsonToken token, string id, JsonHouseType houseType)
        {
            var paramters = Params(token);
            AddFields(paramters, houseType);
            // id is set after the fields, so the argument replaces any id value carried by
            // houseType.
            paramters["id"] = id;
            JsonRequest jrd = HttpHelper.RequestJsonRequest_Post(Url("v1705/housetype/update"), paramters);
            if (jrd == null) return RequestState.Undefined;
            return jrd.code == "1001" ? RequestState.Successful : jrd.State;
        }

        public static RequestState delete(JsonToken token, string id)
        {
            var paramters = Params(token);
            paramters.Add("id", id);
            JsonRequest jrd = HttpHelper.RequestJsonRequest_Post(Url("v1705/housetype/delete"), paramters);
            if (jrd == null) return RequestState.Undefined;
            return jrd.code == "1001" ? RequestState.Successful : jrd.State;
        }

        /// <summary>A house type's photos.</summary>
        public static class PhotoAlbum
        {
            /// <summary>
            /// Only the image sizes that are non-null are posted, next to the owning housetype_id.
            /// </summary>
            public static RequestState add(out string id, JsonToken token, string houseTypeId, JsonImage jsonImage)
            {
                id = null;
                var paramters = Params(token);
                paramters.Add("housetype_id", houseTypeId);
                if (jsonImage.image_big != null) paramters.Add("image_big", jsonImage.image_big);
                if (jsonImage.image_small != null) paramters.Add("image_small", jsonImage.image_small);
                var jrd = HttpHelper.RequestJsonRequest_Post<JsonID>(Url("v1705/housetypePhotoalbum/add"), paramters);
                if (jrd == null) return RequestState.Undefined;
                if (jrd.code != "1001") return jrd.State;
                id = jrd.data.id;
                return RequestState.Successful;
            }

            public static RequestState delete(JsonToken token, string id)
            {
                var paramters = Params(token);
                paramters.Add("id", id);
                JsonRequest jrd = HttpHelper.RequestJsonRequest_Post(Url("v1705/housetypePhotoalbum/delete"), paramters);
                if (jrd == null) return RequestState.Undefined;
                return jrd.code == "1001" ? RequestState.Successful : jrd.State;
            }

            /// <summary>Sends only the image sizes that are set.</summary>
            public static RequestState update(JsonToken token, string id, JsonImage jsonImage)
            {
                var paramters = Params(token);
                paramters.Add("id", id);
                if (jsonImage.image_big != null) paramters.Add("image_big", jsonImage.image_big);
                if (jsonImage.image_small != null) paramters.Add("image_small", jsonImage.image_small);
                JsonRequest jrd = HttpHelper.RequestJsonRequest_Post(Url("v1705/housetypePhotoalbum/update"), paramters);
                if (jrd == null) return RequestState.Undefined;
                return jrd.code == "1001" ? RequestState.Successful : jrd.State;
            }

            public static RequestState query(out JsonImage jsonImage, JsonToken token, string id)
            {
                // As with the house type query, the caller gets an empty image, not null, on
                // failure.
                jsonImage = new JsonImage();
                var paramters = Params(token);
                paramters.Add("id", id);
                var jrd = HttpHelper.RequestJsonRequest_Post<JsonImage>(Url("v1705/housetypePhotoalbum/query"), paramters);
                if (jrd == null) return RequestState.Undefined;
                if (jrd.code != "1001") return jrd.State;
                jsonImage = jrd.data;
                return RequestState.Successful;
            }
        }
    }
}
