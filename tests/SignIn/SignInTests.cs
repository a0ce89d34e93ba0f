// The login page from the Player's start: the first scene ("empty", through the Player's scene table) shows the page
// while no one is signed in; a test types into its fields and presses its button with the mouse, against a fresh backend stand-in
// (RestRun). Signing in sets the session and hides the page, a refusal shows the server's message, signing out and
// a second sign-in of the same user elsewhere bring the page back, and an old client gets the update screen.
using System;
using System.Linq;
using System.Threading;
using ElraNix;
using MelviVex;
using MelviVex._jsonData;
using Tests.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests.SignIn
{
    public class SignInTests : RestRun
    {
        readonly LoginUI page;

        public SignInTests()
        {
            Player.Placeholders.Register();
            RunStartHooks();
            AutoInterface.token = null;
            AutoInterface.user = null;
            LoginUI.userData = null;
            SceneManager.s_sceneBuilder = Player.Scenes.Build;
            SceneManager.DoLoad(Player.Scenes.First);
            Frames(1);
            page = UIManager.instance.LogInPage.GetComponent<LoginUI>();
        }

        public override void Dispose()
        {
            LoginUI.userData = null;
            AutoInterface.Logout();
            UpdateVersionUI.m_CurVerNum = Application.version;
            Input.mousePosition = Vector3.zero;
            base.Dispose();
        }

        /// <summary>Types the user name and password into the page's fields and presses its sign-in button with the
        /// mouse (at the button's centre), then runs frames until the server has answered (the session set or a
        /// message shown).</summary>
        void SignIn(string user, string password)
        {
            page.m_MessageText.text = "";
            page.m_UserNameInput.text = user;
            page.m_PasswordInput.text = password;
            Ui.Press(page.m_LoginButton);
            Until(() => LoginUI.userData != null || page.m_MessageText.text != "");
        }

        static void Until(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < 30) { Frames(1); Thread.Sleep(1); }
            Assert.True(done());
        }

        [Fact]
        public void EachOfTwoUsersSignsInAndThePageHides()
        {
            Assert.True(page.gameObject.activeInHierarchy);
            SignIn("13000000001", "house-one");
            Assert.Equal("1", LoginUI.userData.data.user_id);
            Assert.False(page.gameObject.activeInHierarchy);
            Assert.Equal(LoginUI.userData.data.token, CategorySystem.s_token);   // OnAnyLoginEvent raised

            VRRoomMainUI2.instance.QuitLogin();
            Assert.True(page.gameObject.activeInHierarchy);
            SignIn("13000000002", "house-two");
            Assert.Equal("2", LoginUI.userData.data.user_id);
            Assert.Equal("13000000002", LoginUI.userData.data.user_name);
            Assert.Equal(LoginUI.userData.data.token, CategorySystem.s_token);
            Assert.False(page.gameObject.activeInHierarchy);
        }

        [Fact]
        public void AWrongPasswordAndAnEmptyFieldAreRefusedWithTheServersMessage()
        {
            SignIn("13000000001", "house-two");
            Assert.Equal("用户名或密码错误", page.m_MessageText.text);
            SignIn("13000000001", "");
            Assert.Equal("用户名和密码不能为空", page.m_MessageText.text);
            Assert.Null(LoginUI.userData);
            Assert.True(page.gameObject.activeInHierarchy);
        }

        [Fact]
        public void SigningOutEndsTheSessionAndTheRestClientsToken()
        {
            SignIn("13000000001", "house-one");
            JsonToken before = AutoInterface.GetToken();   // the page signed the REST client in too
            Assert.Equal("1", before.user_id);
            Assert.NotEmpty(AutoInterface.GetAllCommodityCatalog());

            VRRoomMainUI2.instance.QuitLogin();
            Assert.Null(LoginUI.userData);
            Assert.True(page.gameObject.activeInHierarchy);
            Assert.NotEqual(before.token, AutoInterface.GetToken().token);
            Assert.Empty(AutoInterface.GetAllCommodityCatalog());
        }

        [Fact]
        public void ASecondSignInOfTheSameUserSendsTheFirstBackToThePage()
        {
            SignIn("13000000001", "house-one");
            Assert.Equal("1", AutoInterface.GetToken().user_id);
            JsonUser elsewhere;
            Assert.Equal(RequestState.Successful, AccountInterface.Login(out elsewhere, "13000000001", "house-one"));

            AutoInterface.ReadAllMessage();   // the first client's next request
            Assert.Null(LoginUI.userData);
            Assert.True(page.gameObject.activeInHierarchy);
            Assert.Equal("Oops, 帐号在别处登录，请重新登录！", page.m_MessageText.text);

            // another user signs in on the page: the REST client takes their token, not the first one's
            SignIn("13000000002", "house-two");
            Assert.Equal("2", AutoInterface.GetToken().user_id);
        }

        [Fact]
        public void AnOldClientGetsTheUpdateScreenTheCurrentOneDoesNot()
        {
            SignIn("13000000001", "house-one");
            for (int i = 0; i < 30; i++) { Frames(1); Thread.Sleep(10); }   // the check answers meanwhile
            Assert.Null(GameObject.Find("UpdateBG"));

            VRRoomMainUI2.instance.QuitLogin();
            UpdateVersionUI.m_CurVerNum = "0.9";
            SignIn("13000000001", "house-one");
            Until(() => GameObject.Find("UpdateBG") != null);
            Assert.Same(UIManager.instance.m_pMainCanvas.transform, GameObject.Find("UpdateBG").transform.parent);
            Assert.NotNull(GameObject.Find("UpdateBG").GetComponent<UpdateVersionUI>());
        }
    }
}
