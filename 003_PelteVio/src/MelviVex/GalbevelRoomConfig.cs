using Newtonsoft.Json.Linq;
using UnityEngine;

namespace MelviVex
{
    /// <summary>
    /// The two server domains the program talks to: the api domain (vroom) and the mall domain. Each ends with a
    /// slash, as the callers append their paths straight to it. They are read from the settings file shipped in
    /// the Resources (GalbevelRoomConfig.json); a run may set them before the first request.
    /// </summary>
    public static class GalbevelRoomConfig
    {
        public static string runurl_domainName_vroom;
        public static string runurl_domainName_mall;
        /// <summary>Where the furniture model bundles are (UrlManager.getAbURLForAssetBundle), with its slash.</summary>
        public static string runurl_assetbundle;

        static GalbevelRoomConfig()
        {
            var settings = Resources.Load<TextAsset>("GalbevelRoomConfig");
            if (settings == null)
            {
                Debug.LogError("GalbevelRoomConfig: no settings file in the Resources");
                return;
            }
            var json = JObject.Parse(settings.text);
            runurl_domainName_vroom = (string)json["runurl_domainName_vroom"];
            runurl_domainName_mall = (string)json["runurl_domainName_mall"];
            runurl_assetbundle = (string)json["runurl_assetbundle"];
        }
    }
}
