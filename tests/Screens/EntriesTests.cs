// The main screen's title bar (TitleUIView, shown once signed in): a sign-in by pointer on the login page shows it
// with the user's name, and each of its buttons, pressed by pointer, opens its screen filled from the backend
// stand-in; the favourites close by their own return button, a held screen by its button pressed again.
// TitleBar: the sign-in and the "open through the title bar" that the job tests share.
using System.Linq;
using ElneNix;
using ElraNix;
using PelteVio;
using Tests.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    static class TitleBar
    {
        /// <summary>Types the user and password into the login page's fields and presses its sign-in button by pointer,
        /// then runs frames until signed in.</summary>
        public static void SignIn(string user = "13000000001", string password = "house-one")
        {
            var page = UIManager.instance.LogInPage.GetComponent<LoginUI>();
            Ui.Press(page.m_UserNameInput);
            page.m_UserNameInput.text = user;
            Ui.Press(page.m_PasswordInput);
            page.m_PasswordInput.text = password;
            Ui.Press(page.m_LoginButton);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (LoginUI.userData == null && clock.Elapsed.TotalSeconds < 30) { Engine.Frame(1f / 60); System.Threading.Thread.Sleep(1); }
            Assert.NotNull(LoginUI.userData);
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>Presses the title bar's button of a screen (the name it is held or loaded by) with the pointer and
        /// returns the screen.</summary>
        public static GameObject Open(string screen)
        {
            Ui.Press(Button(screen));
            return GameObject.Find("UICanvas").transform.Find(screen).gameObject;
        }

        public static Button Button(string screen)
        {
            return GalbevelUIManager.Instance.GetGameObjectByName(PathConst.TitleUIView).transform.Find(screen + "Button").GetComponent<Button>();
        }
    }

    public class EntriesTests : ElraNixRun
    {
        public override void Dispose() { Input.mousePosition = Vector3.zero; base.Dispose(); }

        [Fact]
        public void AfterASignInByPointerEachTitleBarButtonOpensItsScreen()
        {
            StartMain();
            Frames(1);
            GameObject bar = GameObject.Find("UICanvas").transform.Find(PathConst.TitleUIView).gameObject;
            Assert.False(bar.activeSelf);
            TitleBar.SignIn();
            Assert.True(bar.activeSelf);
            RunUntil(() => Get<Text>(bar.GetComponent<TitleUIView>(), "m_UserNameText").text == "13000000001", "the user's name");

            // the search: its result screen's city drop-down lists the server's cities
            GameObject search = TitleBar.Open(PathConst.SearchUIPrefab);
            Dropdown cities = search.GetComponentInChildren<HouseSearchResultManager>(true).GetComponentInChildren<Dropdown>(true);
            RunUntil(() => cities.options.Count == 4, "the cities");
            TitleBar.Open(PathConst.SearchUIPrefab);
            Assert.False(search.activeSelf);

            // the favourites (a design among them), closed by their own return button
            APIConnection.instance.changeFavorState(3, "101", true);
            GameObject favourites = TitleBar.Open(PathConst.MyFavorPanelPrefab);
            var favour = favourites.GetComponent<FavorPanelManager>();
            RunUntil(() => Get<MyFavorDesignListUI2>(favour, "mMyFavorDesignListUI2").listData != null, "favourites");
            Ui.Press(Get<Button>(favour, "mReturnButton"));
            Frames(1);
            Assert.False(favourites);

            // the held screens, each hidden again by its button
            foreach (var (screen, filled) in new (string, System.Func<GameObject, bool>)[] {
                ("MyDesignList", s => s.GetComponentsInChildren<MyDesignPrefabView>().Length == 1),
                ("mui_message_rootview", s => s.GetComponentInChildren<mui_message_listview>().FindAllDisplayedItemView().Any(v => v.title_close.text == "欢迎")),
                ("MessageList", s => s.GetComponentsInChildren<MyMessage>().Any(m => Get<Text>(m, "m_TitleText").text == "欢迎")),
                ("BalanceList", s => Get<Text>(s.GetComponent<BalanceListUI>(), "m_BalanceText").text.Contains("80.00")),
                ("VersionLabel", s => s.GetComponentInChildren<Text>().text.EndsWith(UpdateVersionUI.m_CurVerNum)) })
            {
                GameObject shown = TitleBar.Open(screen);
                Assert.True(shown.activeSelf, screen);
                RunUntil(() => filled(shown), screen);
                TitleBar.Open(screen);
                Assert.False(shown.activeSelf, screen);
            }
        }
    }
}
