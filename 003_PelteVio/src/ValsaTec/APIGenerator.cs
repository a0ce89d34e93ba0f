/*
 * Builds GalbevelAPI request descriptions. GetAPI returns an empty one, and GetAPIofHouseSearch
 * fills in the house query URL and parameters.
 */
using BestHTTP;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ElraNix;
using ElraNix.DataNotConfuser;

namespace ValsaTec
{
    /// <summary>
    /// Factory methods for GalbevelAPI request descriptions.
    /// </summary>
    public class APIGenerator
    {
        

        public static GalbevelAPI GetAPI()
        {
            return new GalbevelAPI();
        }
        
        public static GalbevelAPI GetAPIofHouseSearch(int _index, int _length)
        {
            var api = new GalbevelAPI();
            api.URL = APIConnectionConfig.BaseUrl + "/app1/house/query_multi";
            api.Parameter = new Dictionary<string, string>();
            // Reads the logged-in user's token and id from LoginUI.userData.data, so it needs that
            // data to be present first.
            api.Parameter.Add("token", LoginUI.userData.data.token);
            api.Parameter.Add("user_id", LoginUI.userData.data.user_id);
            api.Parameter.Add("askproperty", HouseBaseData.askproperty);
            // The index and length are sent as decimal strings. The length key is spelled exactly
            // as shown, and changing it changes the request.
            api.Parameter.Add("startindex", _index.ToString());
            api.Parameter.Add("lenth", _length.ToString());
            return api;
        }
        /// <summary>
        /// Empties the dictionary in place and ignores null.
        /// </summary>
        private static void ClearParameter(IDictionary<string, string> _parameter)
        {
            if (_parameter != null)
            {
                _parameter.Clear();
            }
        }
    }
}
