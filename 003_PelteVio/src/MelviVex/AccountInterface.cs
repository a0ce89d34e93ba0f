/*
 * Wraps the account endpoints: each method builds a URL from
 * GalbevelRoomConfig.runurl_domainName_vroom plus a path, puts the form fields in a dictionary,
 * and sends them through HttpHelper as a typed POST or GET. The reply is mapped the same way every
 * time. A null reply gives Undefined. Code 1001 or 1002 copies data into the out parameter and
 * gives Successful. Any other code returns the reply's own State. Login_ClaimToken runs the login
 * request and then the token claim, and the class keeps no state between calls.
 */
using MelviVex._jsonData;
using System;
using System.Collections.Generic;


namespace MelviVex
{
    public static class AccountInterface
    {
        public static RequestState Login(out JsonUser user,string username,string password)
        {
            // Preset before any return, so on failure or an unaccepted code the caller gets a
            // fresh, empty JsonUser rather than null.
            user = new JsonUser();
            var url = GalbevelRoomConfig.runurl_domainName_vroom + "app1/index/login";
            var listparams = new Dictionary<string, string>();
            // The login endpoint takes the field user_name, while the token claims below take
            // username; keep each key matching its endpoint.
            listparams.Add("user_name", username);
            listparams.Add("password", password);

            var jrd = HttpHelper.RequestJsonRequest_Post<JsonUser>(url, listparams);
            // Only a null reply object maps to Undefined; a reply with any other code falls
            // through to the State it reports.
            if (jrd == null)
                return RequestState.Undefined;

            // Both 1001 and 1002 count as success, so data is copied for either code.
            if (jrd.code == "1001" || jrd.code == "1002")
            {
                Console.WriteLine("jrd.code =" + jrd.code);
                Console.WriteLine("Login   success");
                user = jrd.data;
                return RequestState.Successful;
            }

            return jrd.State;
        }
        /// <summary>
        /// 申请token
        /// </summary>
        public static RequestState ClaimToken(out JsonToken token,string username,string password)
        {
            token = new JsonToken();
            var url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/token/claim";
            var listparams = new Dictionary<string, string>();

            listparams.Add("username", username);
            listparams.Add("password", password);

            var jrd = HttpHelper.RequestJsonRequest_Post<JsonToken>(url, listparams);
            if (jrd == null)
                return RequestState.Undefined;

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                token = jrd.data;
                return RequestState.Successful;
            }

            return jrd.State;
        }
        /// <summary>
        /// 游客获取令牌
        /// </summary>
        public static RequestState ClaimToken_Tourist(out JsonToken token)
        {
            token = new JsonToken();
            var url = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/token/claim_tourist";
            var listparams = new Dictionary<string, string>();
            // The tourist claim sends an empty parameter dictionary and uses GET, unlike the
            // credentialed claim, which uses POST.
            var jrd = HttpHelper.RequestJsonRequest_Get<JsonToken>(url, listparams);
            if (jrd == null)
                return RequestState.Undefined;

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                token = jrd.data;
                return RequestState.Successful;
            }
            return jrd.State;
        }
        /// <summary>
        /// 登录并且申请token
        /// </summary>
        public static RequestState Login_ClaimToken(out JsonUser user, out JsonToken token, string username, string password)
        {
            // Both outs are preset, so any early return leaves empty objects; if login succeeds
            // but the claim then fails, user is already filled while token stays empty.
            user = new JsonUser();
            token = new JsonToken();
            var url = GalbevelRoomConfig.runurl_domainName_vroom + "app1/index/login";
            var listparams = new Dictionary<string, string>();
            listparams.Add("user_name", username);
            listparams.Add("password", password);

            var jrd = HttpHelper.RequestJsonRequest_Post<JsonUser>(url, listparams);
            if (jrd == null)
                return RequestState.Undefined;

            if (jrd.code == "1001" || jrd.code == "1002")
            {
                Console.WriteLine("jrd.code =" + jrd.code);
                Console.WriteLine("Login   success");
                user = jrd.data;

                var url_claim = GalbevelRoomConfig.runurl_domainName_vroom + "v1705/token/claim";
                var listparams1 = new Dictionary<string, string>();

                listparams1.Add("username", username);
                listparams1.Add("password", password);

                var jrd1 = HttpHelper.RequestJsonRequest_Post<JsonToken>(url_claim, listparams1);
                if (jrd1 == null)
                    return RequestState.Undefined;
                // Unlike the login step, this claim step accepts only code 1001; a 1002 reply is
                // returned as its own State, with no token copied.
                if (jrd1.code != "1001")
                    return jrd1.State;

                token = jrd1.data;
                return RequestState.Successful;
            }

            return jrd.State;
        }
    }
}
