// The account area's screens that the program reaches. Prefabs: the about/my-info page "mui_myinfo" (MyInfoUI: its
// version text, close and mask buttons), which the plan editor's settings menu loads (PaintUIOperation, item 1), the
// notice "NoticePrefab" (GalbevelNotice with its text), which that menu's clear-cache item and
// GalbevelNotice.DisplayNotices load, and the menu's other two screens: the about-the-app page
// "mui_AboutRalvoVikApp_Info" (mui_AboutMiaoZaiMaiApp_Info with its back button, which the about prefab's
// CloseAboutUsUI on it closes) and the feedback page "FeedbackPrefab" (CloseFeedbackUI, which wires nothing: its close
// button's click calls closeCurrentUI). The plan editor's save toolbar, an object of the editor's scene ("PaintHouse3")
// that wires itself in Start: PaintUIOperation on the editor's toolbar, with its save, complete, back, overwrite and
// save-as-new buttons (the last two hidden until save offers them) and its settings drop-down (its button shows the
// menu's eight items; choosing one calls OnSelectConfigButton). The favourites panel (FavorPanelManager) on the
// favourites prefab "mui_myfavorites". Held hidden in the main scene ("empty") until the title bar's buttons show them
// (Player/TitleBar.cs): the version label, the balance list, the message centre (MessageList); and a house card and the
// my-designs list (MyDesignListUI2) with its card.
using ElraNix;
using ElraNix.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Placeholders
    {
        static partial void RegisterAccountScreens()
        {
            // each page on a canvas of its own over the screen it opens from (the editor's toolbar): the my-info page's
            // mask over the screen behind its version text and close button, side by side above the screen's centre
            // (clear of the mask's); the notice's text at the centre; the about and feedback pages spanning the screen,
            // the about page's back button (with the about prefab's CloseAboutUsUI on it) at the top left, the feedback
            // page's close (its click calls CloseFeedbackUI.closeCurrentUI, as the inspector wired it) at the top right
            GameObject info = Page(PelteVio.PathConst.MyInfoUI);
            var page = info.AddComponent<MyInfoUI>();
            Set(page, "m_MaskButton", Scenes.Fill(ImageButton("m_MaskButton", info)));
            Set(page, "m_CloseButton", ImageButton("m_CloseButton", info));
            Set(page, "m_pVersionText", Node<Text>("m_pVersionText", info));
            Scenes.Place(info.transform.Find("m_CloseButton"), Centre, new Vector2(230, 200), new Vector2(40, 40));
            Scenes.Place(info.transform.Find("m_pVersionText"), Centre, new Vector2(0, 200), new Vector2(400, 40));
            Resources.Register("Prefabs/" + PelteVio.PathConst.MyInfoUI, info);

            GameObject notice = Page(PelteVio.PathConst.NoticePrefab);
            Set(notice.AddComponent<GalbevelNotice>(), "m_pNoticeText", Node<Text>("m_pNoticeText", notice));
            Scenes.Place(notice.transform.Find("m_pNoticeText"), Centre, Vector2.zero, new Vector2(400, 60));
            Resources.Register("Prefabs/" + PelteVio.PathConst.NoticePrefab, notice);

            GameObject about = Page(PelteVio.PathConst.AboutUsUI);
            about.AddComponent<Image>();
            Button back = ImageButton("backButton", about);
            about.AddComponent<mui_AboutMiaoZaiMaiApp_Info>().backButton = back;
            Set(back.gameObject.AddComponent<CloseAboutUsUI>(), "m_pGoBackButton", back);
            Scenes.Place(back.transform, new Vector2(0, 1), new Vector2(20, -20), new Vector2(80, 40));
            Resources.Register("Prefabs/" + PelteVio.PathConst.AboutUsUI, about);
            GameObject feedback = Page(PelteVio.PathConst.FeedbackUIPrefab);
            feedback.AddComponent<Image>();
            var close = ImageButton("CloseButton", feedback).gameObject.AddComponent<ClickCall>();
            close.target = feedback.AddComponent<CloseFeedbackUI>();
            close.method = "closeCurrentUI";
            Scenes.Place(close.transform, Vector2.one, new Vector2(-20, -20), new Vector2(40, 40));
            Resources.Register("Prefabs/" + PelteVio.PathConst.FeedbackUIPrefab, feedback);
        }

        /// <summary>A page's prefab: spanning the canvas it loads on, a canvas of its own drawn over that canvas.</summary>
        static GameObject Page(string name)
        {
            GameObject page = ScreenAsset(name);
            Scenes.Fill(page.transform);
            var canvas = page.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 1;
            return page;
        }
    }

    public static partial class Placeholders
    {
        /// <summary>The favourites panel (FavorPanelManager) on the favourites screen's prefab: its return and three tab
        /// buttons with their selected states (each a label) and tab lines, the house grid with the designs' and the
        /// houses' lists and the product grid with the products' list, each list two cards and its pager.</summary>
        static GameObject FavorPanel(GameObject screen)
        {
            var panel = screen.AddComponent<FavorPanelManager>();
            // along the screen's top the return button and the three tabs, each tab's selected state (its label) and line
            // below it; the designs' list above the houses' one, the products' list in the designs' place
            float x = -800;
            foreach (string b in new[] { "mReturnButton", "mDesignButton", "mHouseButton", "mProductButton" })
            {
                Set(panel, b, ImageButton(b, screen));
                Scenes.Place(screen.transform.Find(b), Centre, new Vector2(x, 480), new Vector2(180, 40));
                x += 200;
            }
            x = -600;
            foreach (string s in new[] { "mDesignButtonState", "mHouseButtonState", "mProductButtonState" })
            {
                var state = Node<SelectedButtonState>(s, screen);
                Scenes.Place(state.transform, Centre, new Vector2(x, 440), new Vector2(180, 20));
                x += 200;
                Set(state, "m_TextList", new System.Collections.Generic.List<Text> { Scenes.Fill(Node<Text>("Label", state.gameObject)) });
                Set(state, "m_ImageList", new System.Collections.Generic.List<Image>());
                Set(panel, s, state);
            }
            x = -600;
            foreach (string l in new[] { "mDesignLine", "mHouseLine", "mProductLine" })
            {
                Set(panel, l, Node<Image>(l, screen).gameObject);
                Scenes.Place(screen.transform.Find(l), Centre, new Vector2(x, 415), new Vector2(180, 4));
                x += 200;
            }
            GameObject houses = Node("HouseDesignGrid", screen), products = Node("ProductGrid", screen);
            Set(panel, "mHouseDesignGrid", houses);
            Set(panel, "mProductGrid", products);
            Set(panel, "views", new System.Collections.Generic.List<BriefDesignInfoView2>());
            Set(panel, "mMyFavorDesignListUI2", FavorList<MyFavorDesignListUI2, BriefFavorDesignInfoView>("Designs", houses, c =>
            {
                c.designImage = Node<Image>("Image", c.gameObject); c.designImage.gameObject.AddComponent<Button>(); c.loader = c.designImage.gameObject.AddComponent<ImageLoader>();
                c.favorButton = ImageButton("Favor", c.gameObject); c.selectButton = ImageButton("Select", c.gameObject);
                c.namesizeText = Node<Text>("Name", c.gameObject); c.briefinfoText = Node<Text>("Brief", c.gameObject);
            }));
            Set(panel, "mMyFavorHouseListUI2", FavorList<MyFavorHouseListUI2, BriefFavorHouseInfoView>("Houses", houses, c =>
            {
                c.houseImage = Node<Image>("Image", c.gameObject); c.loader = c.houseImage.gameObject.AddComponent<ImageLoader>();
                c.favorButton = ImageButton("Favor", c.gameObject); c.selectButton = ImageButton("Select", c.gameObject);
                c.namesizeText = Node<Text>("Name", c.gameObject); c.briefinfoText = Node<Text>("Brief", c.gameObject);
            }));
            ((RectTransform)houses.transform.Find("Designs")).anchoredPosition = new Vector2(0, 150);
            ((RectTransform)houses.transform.Find("Houses")).anchoredPosition = new Vector2(0, -150);
            Set(panel, "mMyFavorProductListUI2", FavorList<MyFavorProductListUI2, BriefFavorProductInfoView>("Products", products, c =>
            {
                c.productImage = Node<Image>("Image", c.gameObject); c.productImage.gameObject.AddComponent<Button>();
                c.loader = c.productImage.gameObject.AddComponent<ImageLoader>();
                c.favorButton = ImageButton("Favor", c.gameObject); c.selectButton = ImageButton("Select", c.gameObject);
                c.productNameText = Node<Text>("Name", c.gameObject); c.brandText = Node<Text>("Brand", c.gameObject);
            }));
            return screen;
        }

        static L FavorList<L, C>(string name, GameObject parent, System.Action<C> wire) where L : UIInterface where C : UIInterface
        {
            var list = Node<L>(name, parent);
            var pool = new System.Collections.Generic.List<UIInterface>();
            for (int i = 0; i < 2; i++)
            {
                var card = Node<C>(name + "Card" + i, list.gameObject);
                wire(card);
                pool.Add(card);
                // side by side, 300 x 260: the picture over the card, its select and star buttons at its top corners,
                // the name and brief (or brand) along its foot
                Scenes.Place(card.transform, Centre, new Vector2(-170 + 340 * i, 0), new Vector2(300, 260));
                foreach (var (part, x, y, w, h) in new[] { ("Image", 0, 20, 300, 220), ("Select", -120, 100, 40, 40), ("Favor", 120, 100, 40, 40),
                    ("Name", -75, -115, 150, 30), ("Brief", 75, -115, 150, 30), ("Brand", 75, -115, 150, 30) })
                    if (card.transform.Find(part) != null) Scenes.Place(card.transform.Find(part), Centre, new Vector2(x, y), new Vector2(w, h));
            }
            Set(list, "uis", pool);
            Set(list, "m_UITurnPage", Node<UITurnPage2>("Pager", list.gameObject));
            return list;
        }
    }

    public static partial class Scenes
    {
        /// <summary>The "My" area's parts that the main scene holds hidden (the title bar shows the first three): the
        /// version label, the balance list, the message centre (MessageList), a house card with its star and the
        /// my-designs list (MyDesignListUI2) with its card.</summary>
        static partial void WireAccountScreens()
        {
            Transform canvas = GameObject.Find("UICanvas").transform;
            GameObject version = Node("VersionLabel", canvas);
            version.SetActive(false);
            Placeholders.Set(version.AddComponent<SetVersionOnStart>(), "m_pVersionText", Add<Text>("Text", version.transform));

            // the balance list: its balance text, three spending rows and its pager (previous and next side by side at the
            // screen's foot, each an outer image and an inner icon)
            GameObject balanceGo = Node("BalanceList", canvas);
            balanceGo.SetActive(false);
            var balance = balanceGo.AddComponent<BalanceListUI>();
            Placeholders.Set(balance, "m_BalanceText", Add<Text>("Balance", balanceGo.transform));
            var rows = new System.Collections.Generic.List<UIInterface>();
            for (int i = 0; i < 3; i++)
            {
                var row = Add<DataNotConfuser.BriefBalanceView>("Row" + i, balanceGo.transform);
                foreach (string t in new[] { "m_ConIdText", "m_MoneyText", "m_CostTypeText", "m_CostDescText", "m_CostTimeText" })
                    Placeholders.Set(row, t, Add<Text>(t, row.transform));
                rows.Add(row);
            }
            Placeholders.Set(balance, "uis", rows);
            Placeholders.Set(balance, "page_num", 1);
            var pager = Add<SimpleTurnPage>("Pager", balanceGo.transform);
            Place(pager.transform, Placeholders.Centre, new Vector2(0, -400), new Vector2(200, 40));
            Placeholders.Set(balance, "m_UITurnPage", pager);
            foreach (string side in new[] { "Previous", "Next" })
            {
                Button b = ImageButton(side, pager.transform);
                Place(b.transform, new Vector2(side == "Previous" ? 0 : 1, 0.5f), Vector2.zero, new Vector2(90, 40));
                Placeholders.Set(pager, "mSimple" + side + "Button", b);
                Placeholders.Set(pager, "m" + side + "OuterImage", b.GetComponent<Image>());
                Placeholders.Set(pager, "m" + side + "InnerImage", Add<MaterialUI.VectorImage>("Icon", b.transform));
            }

            // the message centre: fifteen message rows (a page of MessageList's) laid out one under another in the list's
            // content (each row's unread mark, title, content and time in a line, its delete at the right end), its
            // pager, scroll list and the read-all and delete-read buttons
            GameObject messagesGo = Node("MessageList", canvas);
            messagesGo.SetActive(false);
            var messages = messagesGo.AddComponent<MessageList>();
            Transform content = Node("Content", messagesGo.transform).transform;
            Place(content, Placeholders.Centre, new Vector2(0, 40), new Vector2(800, 670));
            Grid(content, new Vector2(800, 40), new Vector2(0, 5));
            var messageRows = new System.Collections.Generic.List<MyMessage>();
            for (int i = 0; i < 15; i++)
            {
                var row = Add<MyMessage>("Message" + i, content);
                string[] texts = { "m_TitleText", "m_ContentText", "m_TimeText" };
                foreach (string t in texts)
                {
                    Text text = Add<Text>(t, row.transform);
                    Place(text.transform, new Vector2(0, 0.5f), new Vector2(40 + 230 * System.Array.IndexOf(texts, t), 0), new Vector2(220, 40));
                    Placeholders.Set(row, t, text);
                }
                Image unread = Add<Image>("NotRead", row.transform);
                Place(unread.transform, new Vector2(0, 0.5f), new Vector2(10, 0), new Vector2(20, 20));
                Placeholders.Set(row, "m_NotReadMark", unread.gameObject);
                Button delete = ImageButton("Delete", row.transform);
                Place(delete.transform, new Vector2(1, 0.5f), new Vector2(-10, 0), new Vector2(60, 30));
                Placeholders.Set(row, "m_DeleteButton", delete);
                messageRows.Add(row);
            }
            Placeholders.Set(messages, "m_szpMyMessage", messageRows);
            // its pager below the rows, bound to the list: previous and next side by side, each an outer image and an
            // inner icon
            var messagePager = Add<SimpleTurnPage>("Pager", messagesGo.transform);
            Place(messagePager.transform, Placeholders.Centre, new Vector2(0, -330), new Vector2(250, 40));
            Placeholders.Set(messagePager, "mVirtualListUI", messages);
            foreach (string side in new[] { "Previous", "Next" })
            {
                Button b = ImageButton(side, messagePager.transform);
                Place(b.transform, Placeholders.Centre, new Vector2(side == "Previous" ? -65 : 65, 0), new Vector2(120, 40));
                Placeholders.Set(messagePager, "mSimple" + side + "Button", b);
                Placeholders.Set(messagePager, "m" + side + "OuterImage", b.GetComponent<Image>());
                Placeholders.Set(messagePager, "m" + side + "InnerImage", Add<MaterialUI.VectorImage>("Icon", b.transform));
            }
            Placeholders.Set(messages, "m_pTurnPage", messagePager);
            Placeholders.Set(messages, "m_ScrollRect", Add<ScrollRect>("Scroll", messagesGo.transform));
            Placeholders.Set(messages, "m_OneKeyReadAllButton", ImageButton("ReadAll", messagesGo.transform));
            Placeholders.Set(messages, "m_pRemoveAllReadMsgsBtn", ImageButton("DeleteRead", messagesGo.transform));
            // the read-all and delete-read buttons side by side at the screen's top, clear of the rows
            Place(messagesGo.transform.Find("ReadAll"), Placeholders.Centre, new Vector2(-100, 480), new Vector2(180, 40));
            Place(messagesGo.transform.Find("DeleteRead"), Placeholders.Centre, new Vector2(100, 480), new Vector2(180, 40));

            // a house card: its picture (a button, with its loader), its star, the name and brief texts
            GameObject houseGo = Node("HouseCard", canvas);
            houseGo.SetActive(false);
            var house = houseGo.AddComponent<BriefHouseInfoView>();
            house.houseImage = Add<Image>("Image", houseGo.transform);
            house.houseImage.gameObject.AddComponent<Button>();
            house.loader = house.houseImage.gameObject.AddComponent<ImageLoader>();
            house.favorButton = ImageButton("Favor", houseGo.transform);
            house.favorButton.gameObject.AddComponent<FavorStateSetting>();
            house.namesizeText = Add<Text>("NameSize", houseGo.transform);
            house.briefinfoText = Add<Text>("Brief", houseGo.transform);

            // the my-designs list (MyDesignListUI2) with its one card
            GameObject designsGo = Node("MyDesignListUI2", canvas);
            designsGo.SetActive(false);
            var designs = designsGo.AddComponent<MyDesignListUI2>();
            var card = Add<BriefMyDesignInfoView>("Card", designsGo.transform);
            card.designImage = Add<Image>("Image", card.transform);
            card.designImage.gameObject.AddComponent<Button>();
            card.loader = card.designImage.gameObject.AddComponent<ImageLoader>();
            card.favorButton = ImageButton("Favor", card.transform);
            card.selectButton = ImageButton("Select", card.transform);
            card.namesizeText = Add<Text>("Name", card.transform);
            card.briefinfoText = Add<Text>("Brief", card.transform);
            Placeholders.Set(designs, "uis", new System.Collections.Generic.List<UIInterface> { card });
        }

        /// <summary>The plan editor's save toolbar (PaintUIOperation), on the editor's toolbar.</summary>
        static void SaveToolbar(Transform toolbarCanvas)
        {
            GameObject bar = Node("PaintUIOperation", toolbarCanvas);
            Place(bar.transform, new Vector2(1, 1), new Vector2(-160, -20), new Vector2(540, 40));   // along the top right
            bar.SetActive(false);
            var toolbar = bar.AddComponent<PaintUIOperation>();
            string[] buttons = { "SaveButton", "CompleteButton", "ReturnButton", "OverwriteSaveButton", "SaveAsNewButton" };
            foreach (string b in buttons)
            {
                Button button = Add<Button>(b, bar.transform);
                Place(button.transform, Vector2.zero, new Vector2(90 * System.Array.IndexOf(buttons, b), 0), new Vector2(80, 40));
                button.gameObject.AddComponent<Image>();
                button.gameObject.SetActive(b == "SaveButton" || !b.EndsWith("SaveButton"));
                Placeholders.Set(toolbar, b, button);
            }
            // the settings drop-down: its button shows its eight items (OnSelectConfigButton's, in its order), an item's
            // choice calls OnSelectConfigButton, as the inspector wires them
            var config = Add<MaterialUI.MaterialDropdown>("m_ConfigDropDown", bar.transform);
            Place(config.transform, Vector2.zero, new Vector2(450, 0), new Vector2(80, 40));
            config.gameObject.AddComponent<Image>();
            config.gameObject.AddComponent<Button>().onClick.AddListener(config.Show);
            foreach (string item in new[] { "充值", "设置", "检查更新", "意见反馈", "我的商城", "关于应用", "清除缓存", "退出登陆" })
                config.optionDataList.options.Add(new MaterialUI.OptionData { text = item });
            config.onItemSelected.AddListener(toolbar.OnSelectConfigButton);
            Placeholders.Set(toolbar, "m_ConfigDropDown", config);
            bar.SetActive(true);
        }
    }
}
