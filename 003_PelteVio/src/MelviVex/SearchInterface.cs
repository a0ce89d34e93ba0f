/*
 * Runs four keyword searches, each taking a token, a page start, a page length and a keywords
 * string, and returning a total count plus an array of JsonSearchInfo. All four build the same
 * parameter set, send it with HttpHelper's GET request rather than the POST used by the
 * sample-house calls, and differ only in the path under runurl_domainName_vroom. A null reply
 * gives Undefined, codes "1001" or "1002" fill the out values and give Successful, and any other
 * code returns the reply's State.
 */
using MelviVex._jsonData;
using System.Collections.Generic;
using System.Linq;


namespace MelviVex
{
    /// <summary>
    /// 搜索
    /// </summary>
    public class SearchInterface
    {
        /// <summary>
        /// 搜索户型图
        /// </summary>
        public static RequestState SearchHouseimage(out int allcount, out JsonSearchInfo[] searchinfos, JsonToken token, int _startindex, int _lenth, string  keywords)
        {
            // The out values are reset first, so any failed search hands back 0 and an empty array
            // rather than null.
            allcount = 0;
            searchinfos = new JsonSearchInfo[] { };

            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/search/houseimage";

            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("-token", token.token);
            // keywords has no default here and is added as given; an empty string still sends the
            // key.
            paramters.Add("keywords", keywords);
            paramters.Add("-startindex", _startindex.ToString());
            paramters.Add("-lenth", _lenth.ToString());

            // GET is used instead of POST; how the dictionary is placed into the request is left
            // to HttpHelper.
            var jrd = HttpHelper.RequestJsonRequest_Get<JsonSearchInfoMultiple>(url, paramters);

            if (jrd == null)
            {
                return RequestState.Undefined;
            }

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                // allcount and infos are read from the reply separately; a non-numeric allcount
                // throws FormatException, and a null infos list throws ArgumentNullException,
                // instead of returning a state.
                allcount = int.Parse(jrd.data.allcount);
                searchinfos = jrd.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jrd.State;
        }


        /// <summary>
        /// 搜索销售口令
        /// </summary>
        public static RequestState SearchBuy(out int allcount, out JsonSearchInfo[] searchinfos, JsonToken token, int _startindex, int _lenth, string keywords)
        {
            // Same parameters, accepted codes and out values as SearchHouseimage; only the path
            // differs.
            allcount = 0;
            searchinfos = new JsonSearchInfo[] { };

            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/search/buy";

            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("-token", token.token);
            paramters.Add("keywords", keywords);
            paramters.Add("-startindex", _startindex.ToString());
            paramters.Add("-lenth", _lenth.ToString());

            var jrd = HttpHelper.RequestJsonRequest_Get<JsonSearchInfoMultiple>(url, paramters);

            if (jrd == null)
            {
                return RequestState.Undefined;
            }

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                allcount = int.Parse(jrd.data.allcount);
                searchinfos = jrd.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jrd.State;
        }

        /// <summary>
        /// 搜索作品
        /// </summary>
        public static RequestState SearchPublish(out int allcount, out JsonSearchInfo[] searchinfos, JsonToken token, int _startindex, int _lenth, string keywords)
        {
            // Same contract as SearchHouseimage, posted to the publish search path.
            allcount = 0;
            searchinfos = new JsonSearchInfo[] { };

            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/search/publish";

            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("-token", token.token);
            paramters.Add("keywords", keywords);
            paramters.Add("-startindex", _startindex.ToString());
            paramters.Add("-lenth", _lenth.ToString());

            var jrd = HttpHelper.RequestJsonRequest_Get<JsonSearchInfoMultiple>(url, paramters);

            if (jrd == null)
            {
                return RequestState.Undefined;
            }

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                allcount = int.Parse(jrd.data.allcount);
                searchinfos = jrd.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jrd.State;
        }

        /// <summary>
        /// 搜索方案
        /// </summary>
        public static RequestState SearchDesign(out int allcount, out JsonSearchInfo[] searchinfos, JsonToken token, int _startindex, int _lenth, string keywords)
        {
            // Same contract as SearchHouseimage, posted to the design search path.
            allcount = 0;
            searchinfos = new JsonSearchInfo[] { };

            string url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/search/design";

            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("-token", token.token);
            paramters.Add("keywords", keywords);
            paramters.Add("-startindex", _startindex.ToString());
            paramters.Add("-lenth", _lenth.ToString());

            var jrd = HttpHelper.RequestJsonRequest_Get<JsonSearchInfoMultiple>(url, paramters);

            if (jrd == null)
            {
                return RequestState.Undefined;
            }

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                allcount = int.Parse(jrd.data.allcount);
                searchinfos = jrd.data.infos.ToArray();
                return RequestState.Successful;
            }
            return jrd.State;
        }
    }
}
