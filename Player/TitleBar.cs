// The main screen's title bar ("empty"), as the scene would hold it: TitleUIView along the screen's top edge, between
// the left and right sidebars, shown once a user has signed in (the login's OnAnyLoginEvent), so that LoadTitleUI sets
// the user's name on its start and the city list the search's drop-down shares (CityDropdownList, whose start reads
// the session) loads then. It is registered with the UI manager by its name, as MessageList asks it for the unread
// count by that name. Left to right: the user's name, the unread badge and one button per screen: the search and the
// favourites, loaded by their names, and the screens the scene holds hidden ("my designs", the message centre, the
// message list, the balance list, whose first page the button loads, and the version label), each shown by its
// button's ActiveOrDisactive. The favourites close by their own return button; the rest have none, so a second press
// of the button hides them. It is the main screen's (view mode's): the design page's bar stands where it does, so it
// hides in design mode and shows again in view mode, following the code's ChangeViewMode as the right sidebar does.
using ElraNix;
using PelteVio;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static GameObject s_titleBar;

        static partial void WireTitleBar()
        {
            Transform canvas = GameObject.Find("UICanvas").transform;
            GameObject bar = Node(PathConst.TitleUIView, canvas);
            bar.SetActive(false);
            Place(bar.transform, new Vector2(0.5f, 1), Vector2.zero, new Vector2(1100, 40));   // the top 40 px, clear of the screens
            var view = bar.AddComponent<TitleUIView>();
            Text name = Add<Text>("UserName", bar.transform);
            Place(name.transform, Placeholders.Centre, new Vector2(-475, 0), new Vector2(150, 40));
            GameObject badge = Add<Image>(PathConst.UnreadMsgNumber, bar.transform).gameObject;
            Place(badge.transform, Placeholders.Centre, new Vector2(-375, 0), new Vector2(40, 40));
            Placeholders.Set(view, "m_UserNameText", name);
            Placeholders.Set(view, "m_UnreadMsgNumber", badge);
            Placeholders.Set(view, "m_UnreadMsgNumberText", Fill(Add<Text>("Text", badge.transform)));
            bar.AddComponent<LoadTitleUI>();
            bar.AddComponent<CityDropdownList>();

            // the screens' buttons side by side, each with its label
            var screens = new (string, string)[] { (PathConst.SearchUIPrefab, "搜索户型"), (PathConst.MyFavorPanelPrefab, "我的收藏"),
                ("MyDesignList", "我的设计"), ("mui_message_rootview", "消息中心"), ("MessageList", "我的消息"), ("BalanceList", "余额"),
                ("VersionLabel", "版本") };
            for (int i = 0; i < screens.Length; i++)
            {
                string screen = screens[i].Item1;
                Button button = ImageButton(screen + "Button", bar.transform);
                Place(button.transform, Placeholders.Centre, new Vector2(-290 + 130 * i, 0), new Vector2(120, 40));
                Text label = Fill(Add<Text>("Label", button.transform));
                label.text = screens[i].Item2;
                label.raycastTarget = false;
                Transform held = canvas.Find(screen);
                if (held == null)   // loaded by its name: shown again if it is loaded, hidden if it shows
                    button.onClick.AddListener(() =>
                    {
                        GameObject shown = GalbevelUIManager.Instance.GetGameObjectByName(screen);
                        if (shown != null && shown.activeSelf) shown.SetActive(false);
                        else GalbevelUIManager.Instance.LoadUI(screen, CanvasType.normalUICanvas);
                    });
                else
                {
                    var toggle = button.gameObject.AddComponent<ActiveOrDisactive>();
                    Placeholders.Set(toggle, "obj", held.gameObject);
                    var balance = held.GetComponent<BalanceListUI>();   // the balance list loads its first page once shown
                    button.onClick.AddListener(() =>
                    {
                        if (held.gameObject.activeSelf) toggle.DisActive();
                        else { toggle.SetActive(); if (balance != null) balance.loadData(0); }
                    });
                }
            }

            GalbevelUIManager.Instance.AddUI(PathConst.TitleUIView, bar);
            s_titleBar = bar;
            LoginUI.OnAnyLoginEvent -= ShowTitleBar;
            LoginUI.OnAnyLoginEvent += ShowTitleBar;
            PelteVio.PelteVio.UnregisterEvent(ConstEventName.ChangeViewMode, ShowTitleBarInViewMode);
            PelteVio.PelteVio.RegisterEvent(ConstEventName.ChangeViewMode, ShowTitleBarInViewMode);
            bar.SetActive(LoginUI.userData != null && VRRoomMainUI2.instance.MInterfaceMode == InterfaceMode.ViewMode);
        }

        static void ShowTitleBar(object sender, LoginUI.LoginArgs e)
        {
            if (s_titleBar != null) s_titleBar.SetActive(VRRoomMainUI2.instance.MInterfaceMode == InterfaceMode.ViewMode);
        }

        /// <summary>Shown in view mode while a user is signed in, hidden in design mode (the design page's bar stands there).</summary>
        static void ShowTitleBarInViewMode(object mode)
        {
            if (s_titleBar != null) s_titleBar.SetActive(LoginUI.userData != null && (InterfaceMode)mode == InterfaceMode.ViewMode);
        }
    }
}
