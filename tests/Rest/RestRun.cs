// Test helpers for the REST client: a fresh backend stand-in (stubs/Server) for each test, started in-process on a
// free loopback port, with GalbevelRoomConfig's domains pointed at it; and tokens got through the client's own calls.
using System;
using System.IO;
using System.Linq;
using System.Net;
using MelviVex;
using MelviVex._jsonData;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Tests
{
    public abstract class RestRun : EngineRun
    {
        readonly WebApplication server;
        protected readonly string BaseUrl;

        protected RestRun()
        {
            server = Server.Backend.Start("http://" + IPAddress.Loopback + ":0", Path.Combine(AppContext.BaseDirectory, "data.json")).GetAwaiter().GetResult();
            BaseUrl = server.Urls.First() + "/";
            GalbevelRoomConfig.runurl_domainName_vroom = BaseUrl;
            GalbevelRoomConfig.runurl_domainName_mall = BaseUrl;
            GalbevelRoomConfig.runurl_assetbundle = BaseUrl + "windows54/";
        }
        public override void Dispose()
        {
            server.StopAsync().GetAwaiter().GetResult();
            base.Dispose();
        }

        /// <summary>A token of a user of the stand-in's data file.</summary>
        protected static JsonToken TokenOf(string user, string password)
        {
            JsonToken token;
            Assert.Equal(RequestState.Successful, AccountInterface.ClaimToken(out token, user, password));
            return token;
        }
        protected static JsonToken One { get { return TokenOf("13000000001", "house-one"); } }
        protected static JsonToken Two { get { return TokenOf("13000000002", "house-two"); } }
    }
}
