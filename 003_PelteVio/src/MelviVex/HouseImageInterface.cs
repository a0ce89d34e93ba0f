/*
 * Fetches one house image record by id from the vroom server with a synchronous GET through
 * HttpHelper, sending the token and id.
 */
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using MelviVex._jsonData;
using JsonToken = MelviVex._jsonData.JsonToken; // not Newtonsoft.Json.JsonToken

namespace MelviVex
{
    public class HouseImageInterface
    {
        public HouseImageInterface() { }

        public static RequestState query(out JsonHouseImage item, JsonToken token, string id)
        {
            // item starts as an empty JsonHouseImage, so a null response, which returns Undefined,
            // or a code other than "1001" or "1002", which returns the response's State, hands
            // back that empty object.
            item = new JsonHouseImage();
            string targeturl = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/houseimage/query";
            Dictionary<string, string> dicGETs = new Dictionary<string, string>();
            dicGETs.Add("-token", token.token);
            dicGETs.Add("id", id);
            JsonRequest<JsonHouseImage> jr = HttpHelper.RequestJsonRequest_Get<JsonHouseImage>(targeturl, dicGETs);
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

    }
}
