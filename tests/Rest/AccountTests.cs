// Jobs 1 and 2: sign in and get a token (AccountInterface), the password kept out of the address; a wrong password or an unknown token is refused.
using MelviVex;
using MelviVex._jsonData;
using Xunit;

namespace Tests
{
    public class AccountTests : RestRun
    {
        [Fact]
        public void LoginAndClaimTokenGiveTheUserAndAToken()
        {
            JsonUser user;
            JsonToken token;
            // One call signs in and claims the token, filling both out values.
            Assert.Equal(RequestState.Successful, AccountInterface.Login_ClaimToken(out user, out token, "13000000001", "house-one"));
            Assert.Equal("1", user.user_id);
            Assert.Equal("13000000001", user.user_name);
            Assert.False(string.IsNullOrEmpty(token.token));
            Assert.Equal("1", token.user_id);
            Assert.DoesNotContain("house-one", HttpHelper.GetWantURL()); // the password goes in the request's body
        }

        [Fact]
        public void ThePasswordIsNotInTheAddress()
        {
            JsonUser user;
            JsonToken token;
            // The address is checked after each call on its own, so the sign-in and the token
            // claim are both covered.
            Assert.Equal(RequestState.Successful, AccountInterface.Login(out user, "13000000001", "house-one"));
            Assert.DoesNotContain("house-one", HttpHelper.GetWantURL());
            Assert.Equal(RequestState.Successful, AccountInterface.ClaimToken(out token, "13000000001", "house-one"));
            Assert.DoesNotContain("house-one", HttpHelper.GetWantURL());
        }

        [Fact]
        public void AWrongPasswordIsRefusedAndLeavesEmptyResults()
        {
            JsonUser user;
            JsonToken token;
            // A refused sign-in still sets its out value, to an object whose fields are null; the
            // next line reads user_id, which would throw if user were null.
            Assert.Equal(RequestState.IllegalRequest, AccountInterface.Login(out user, "13000000001", "wrong"));
            Assert.Null(user.user_id);
            // An unknown user name is refused with the same state as a wrong password.
            Assert.Equal(RequestState.IllegalRequest, AccountInterface.ClaimToken(out token, "nobody", "house-one"));
            Assert.Null(token.token);
        }

        [Fact]
        public void AnUnknownTokenIsInvalidAndAGuestTokenWorks()
        {
            JsonCommodity c;
            // An invalid token leaves the query's out value null itself, unlike the empty objects
            // of a refused sign-in.
            Assert.Equal(RequestState.TokenInvalid, CommodityInterface.query(out c, new JsonToken { token = "made-up" }, "501"));
            Assert.Null(c);

            JsonToken guest;
            // A guest token is claimed with no user name or password.
            Assert.Equal(RequestState.Successful, AccountInterface.ClaimToken_Tourist(out guest));
            Assert.Equal(RequestState.Successful, CommodityInterface.query(out c, guest, "501"));
            Assert.Equal("实木双人床", c.name);
        }

        [Fact]
        public void NoServerGivesUndefined()
        {
            // a loopback port that nothing listens on: the connection is refused
            var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            // Port 0 has the system pick a free port, and LocalEndpoint gives it as address and
            // port for the URL.
            port.Start();
            // Only the vroom domain is changed; RestRun's constructor sets it anew for each test,
            // so later tests are not affected.
            GalbevelRoomConfig.runurl_domainName_vroom = "http://" + port.LocalEndpoint + "/";
            port.Stop();
            JsonUser user;
            // A failed connection ends as Undefined, apart from the IllegalRequest of a refusal.
            Assert.Equal(RequestState.Undefined, AccountInterface.Login(out user, "13000000001", "house-one"));
        }
    }
}
