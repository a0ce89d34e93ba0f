// The mall's and the root folder's screens beyond the sidebar, as the scenes and prefabs would hold them. In the main
// scene ("empty"): the left panel that a product card is dragged out of (MiaoUI2_MainPart_LeftPanel, with one card,
// BriefProductInfoView2), and, hidden until shown, the message centre (mctrl_message over mui_message_rootview) and the
// "my designs" list (MyDesignListManager). In the plan editor ("PaintHouse3"): its toolbar. Prefabs: the favourites screen
// (mui_myfavorites) and the floor-plan search screen (SearchUIPrefab). Each part has the
// fields its script reads set and nothing more.
using DraveVex;
using ElneNix;
using ElraNix;
using GalbeZo.UIView;
using MaterialUI;
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static partial void WireMallScreens()
        {
            Transform canvas = GameObject.Find("UICanvas").transform;
            // the main screen's left panel (the screen's left 400 px, under the sidebar that shows over it) with a
            // product card
            GameObject panel = Node("MainPart_LeftPanel", canvas);
            panel.transform.SetSiblingIndex(0);
            panel.AddComponent<Image>();
            panel.AddComponent<MiaoUI2_MainPart_LeftPanel>();
            ((RectTransform)panel.transform).anchoredPosition = new Vector2(-760, 0);
            ((RectTransform)panel.transform).sizeDelta = new Vector2(400, 1080);
            Add<Image>("product", panel.transform).gameObject.AddComponent<BriefProductInfoView2>();

            // the message centre, hidden: its buttons (at the screen's top), the list of two message slots (one below the
            // other, each with its delete button at its right end) and the page bar (at the screen's foot)
            GameObject messages = Node("mui_message_rootview", canvas);
            messages.SetActive(false);
            var root = messages.AddComponent<mui_message_rootview>();
            root.btn_mark_all_as_readed = Add<Image>("mark_all_read", messages.transform).gameObject.AddComponent<UnityEngine.UI.Button>();
            root.btn_delete_all_readed = Add<Image>("delete_all_read", messages.transform).gameObject.AddComponent<UnityEngine.UI.Button>();
            Place(root.btn_mark_all_as_readed.transform, Placeholders.Centre, new Vector2(-100, 480), new Vector2(180, 40));
            Place(root.btn_delete_all_readed.transform, Placeholders.Centre, new Vector2(100, 480), new Vector2(180, 40));
            root.mui_listview = Add<mui_message_listview>("listview", messages.transform);
            for (int i = 0; i < 2; i++)
            {
                var v = Add<mui_message_view>("message" + i, root.mui_listview.transform);
                Place(v.transform, Placeholders.Centre, new Vector2(0, 300 - 120 * i), new Vector2(600, 100));
                v.obj_open = Node("open", v.transform);
                v.obj_close = Node("close", v.transform);
                v.title_open = Add<Text>("title", v.obj_open.transform);
                v.content = Add<Text>("content", v.obj_open.transform);
                v.title_close = Add<Text>("title", v.obj_close.transform);
                v.btn_delete = Add<Image>("delete", v.transform).gameObject.AddComponent<UnityEngine.UI.Button>();
                Place(v.btn_delete.transform, new Vector2(1, 0.5f), new Vector2(-10, 0), new Vector2(40, 40));
                v.icon_readed = Add<VectorImage>("readed", v.transform).gameObject;
                v.icon_noreaded = Add<VectorImage>("noreaded", v.transform).gameObject;
                v.color_selected = Color.green;
                v.color_noselected = Color.black;
            }
            root.mui_paginationview = Placeholders.Pager(messages.transform);
            ((RectTransform)root.mui_paginationview.transform).anchoredPosition = new Vector2(0, -400);
            messages.AddComponent<mctrl_message>().rootview = root;

            // the "my designs" list, hidden: the manager and its tab view, the three tabs (side by side above the cards)
            // with their selected states, the cards' container (its parent takes the "no data" notices) and the page bar
            // below the cards
            GameObject designs = Node("MyDesignList", canvas);
            designs.SetActive(false);
            var list = designs.AddComponent<MyDesignListManager>();
            var tabs = designs.AddComponent<MyDesignListView>();
            float x = -200;
            foreach (var (tab, state) in new[] { ("MyDesignButton", "MyDesignButtonState"), ("MyPublishButton", "MyUploadButtonState"), ("MyShopButton", "MyShopButtonState") })
            {
                var button = ImageButton(tab, designs.transform);
                Place(button.transform, Placeholders.Centre, new Vector2(x, 200), new Vector2(180, 40));
                x += 200;
                var selected = button.gameObject.AddComponent<SelectedButtonState>();
                Placeholders.Set(selected, "m_TextList", new System.Collections.Generic.List<Text>());
                Placeholders.Set(selected, "m_ImageList", new System.Collections.Generic.List<Image>());
                Placeholders.Set(tabs, state, selected);
                Placeholders.Set(list, tab, button);
            }
            GameObject cards = Node("List", designs.transform);
            Place(cards.transform, Placeholders.Centre, Vector2.zero, new Vector2(940, 260));
            Grid(cards.transform, new Vector2(300, 260), new Vector2(20, 20));   // three cards (300 x 260) side by side
            Placeholders.Set(list, "m_pListContainer", cards);
            list.miaoUIPaginationView = Placeholders.Pager(designs.transform);
            ((RectTransform)list.miaoUIPaginationView.transform).anchoredPosition = new Vector2(0, -200);   // below the cards
        }
    }

    public static partial class Scenes
    {
        /// <summary>The plan editor's toolbar, on its canvas (a root of the scene table), each part at the screen's edge:
        /// along the top the undo, redo and clear-canvas buttons (each a button with its label and icon), the length
        /// unit menu (its open button, the choice panel with the metre and millimetre buttons, and the label), the save toolbar and the
        /// 3D decoration button (its image coloured by state); down the left the mode buttons (walls, rooms, the three
        /// doors, the opening, the three windows, the two pillars: each an image with the outline that marks it chosen)
        /// and the tools (tape, the two flips, the quarter turn, insert picture); and two panels over the editor,
        /// hidden: the mode panel that holds the editor's keys and wheel while it shows (CtrlPaintUIKeyOperation), and
        /// the scroll list that holds its pan (PaintHouseScrollerController).</summary>
        static partial void WireEditorToolbar()
        {
            GameObject toolbar = GameObject.Find("Toolbar");
            Vector2 topLeft = new Vector2(0, 1), topRight = new Vector2(1, 1), button = new Vector2(80, 40);
            SaveToolbar(toolbar.transform);
            Place(ToolButton<PreviousHistoryButton>(toolbar.transform), topLeft, new Vector2(20, -20), button);
            Place(ToolButton<NextHistoryButton>(toolbar.transform), topLeft, new Vector2(110, -20), button);
            Place(ToolButton<CleanCanvasButton>(toolbar.transform), topLeft, new Vector2(200, -20), button);

            GameObject menu = Node("UnitDropDown", toolbar.transform);
            Place(menu.transform, topLeft, new Vector2(290, -20), new Vector2(120, 40));
            var unit = menu.AddComponent<UnitDropDownUI>();
            // the open button is the menu's face under its label (which takes no press); the choice panel below it
            // holds the two choices, one under the other
            Placeholders.Set(unit, "m_pOpenSelectPanelBtn", Fill(ImageButton("Open", menu.transform)));
            GameObject choices = Node("SelectPanel", menu.transform);
            Place(choices.transform, Vector2.zero, new Vector2(0, -80), new Vector2(120, 80));
            Placeholders.Set(unit, "m_pUseMeterBtn", ImageButton("Meter", choices.transform));
            Placeholders.Set(unit, "m_pUseMilimeterBtn", ImageButton("MiliMeter", choices.transform));
            Place(choices.transform.Find("Meter"), Vector2.zero, new Vector2(0, 40), new Vector2(120, 40));
            Place(choices.transform.Find("MiliMeter"), Vector2.zero, Vector2.zero, new Vector2(120, 40));
            Placeholders.Set(unit, "m_pSelectPanel", choices);
            Placeholders.Set(unit, "m_pDisplayText", Fill(Add<Text>("Label", menu.transform)));
            menu.transform.Find("Label").GetComponent<Text>().raycastTarget = false;

            GameObject decoration = Node("DecorationButton", toolbar.transform);
            Place(decoration.transform, topRight, new Vector2(-20, -20), new Vector2(120, 40));
            var state = decoration.AddComponent<DecorationButtonState>();
            Placeholders.Set(state, "m_pDecorationBtn", decoration.AddComponent<UnityEngine.UI.Button>());
            Placeholders.Set(state, "m_pImage", decoration.AddComponent<Image>());

            GameObject modeButtons = Node("ModeButtons", toolbar.transform);
            string[] names = { "PaintWallIconButton", "PaintHouseIconButton", "SingleDoorIconButton", "DoubleDoorIconButton",
                "MoveDoorIconButton", "DoorOpeningIconButton", "WindowIconButton", "BayWindowIconButton", "FrenchWindowIconButton",
                "RectangularColumnIconButton", "CircleColumnIconButton" };
            Place(modeButtons.transform, topLeft, new Vector2(10, -70), new Vector2(100, 10 + 50 * names.Length));
            for (int i = 0; i < names.Length; i++)
            {
                GameObject mode = Node(names[i], modeButtons.transform);
                Place(mode.transform, topLeft, new Vector2(10, -10 - 50 * i), button);
                mode.AddComponent<Image>();
                mode.AddComponent<Outline>();
                mode.AddComponent<PelteVio.UI.DrawBlue.UI.UIGalbevelDraw2DStateButton>();
            }
            GameObject toolsPanel = Node("Draw2DToolbar", toolbar.transform);
            var tools = toolsPanel.AddComponent<PelteVio.DrawBlue.UI.UIGalbevelDraw2DToolbar>();
            var clicks = new (string, UnityEngine.Events.UnityAction)[] { ("MeasurementButton", tools.Click_Measurement),
                ("ReversalUpDownButton", tools.Click_ReversalUpDown), ("ReversalLeftRightButton", tools.Click_ReversalLeftRight),
                ("ReversalRightAngleButton", tools.Click_ReversalRightAngle), ("InsertPictureButton", tools.Click_InsertPicture) };
            Place(toolsPanel.transform, topLeft, new Vector2(10, -90 - 50 * names.Length), new Vector2(100, 10 + 50 * clicks.Length));
            for (int i = 0; i < clicks.Length; i++)
            {
                var tool = Add<UnityEngine.UI.Button>(clicks[i].Item1, toolsPanel.transform);
                Place(tool.transform, topLeft, new Vector2(10, -10 - 50 * i), button);
                tool.gameObject.AddComponent<Image>();
                tool.onClick.AddListener(clicks[i].Item2);
            }

            GameObject modes = Node("mui_paint_talor", toolbar.transform), list = Node("ScrollList", toolbar.transform);
            Place(modes.transform, topRight, new Vector2(-20, -80), new Vector2(300, 400));
            Place(list.transform, Vector2.zero, new Vector2(20, 20), new Vector2(300, 150));
            modes.SetActive(false);
            list.SetActive(false);
            modes.AddComponent<CtrlPaintUIKeyOperation>();
            list.AddComponent<PaintHouseScrollerController>();
        }

        /// <summary>A container's layout group, as its prefab holds it: the cards or rows the code fills it with in cells
        /// of the given size, spacing apart, rows from the top left.</summary>
        internal static GridLayoutGroup Grid(Transform container, Vector2 cell, Vector2 spacing)
        {
            var grid = container.gameObject.AddComponent<GridLayoutGroup>();
            grid.cellSize = cell;
            grid.spacing = spacing;
            return grid;
        }

        static Transform ToolButton<T>(Transform toolbar) where T : Component
        {
            GameObject go = Node(typeof(T).Name, toolbar);
            go.AddComponent<Image>();
            go.AddComponent<UnityEngine.UI.Button>();
            Fill(Add<Text>("Text", go.transform));
            Fill(Add<VectorImage>("Icon", go.transform));
            go.AddComponent<T>();
            return go.transform;
        }
    }

    public static partial class Placeholders
    {
        static partial void RegisterMallScreens()
        {
            Resources.Register("Prefabs/" + PelteVio.PathConst.MyFavorPanelPrefab, FavorPanel(Favourites()));
            Resources.Register("Prefabs/" + PelteVio.PathConst.SearchUIPrefab, SearchScreen());
        }

        /// <summary>The favourites screen: its tab, previous and next buttons (with labels) and tab lines, the sample-house
        /// grid of one tile (picture, delete, the two download buttons, the old one with its download-state panel) and
        /// the furniture grid of two tiles (picture, delete and info buttons), and the three controls.</summary>
        static GameObject Favourites()
        {
            GameObject screen = ScreenAsset(PelteVio.PathConst.MyFavorPanelPrefab);
            var view = screen.AddComponent<mui_myfavorites_view>();
            view.btn_mysamplehouse = LabelledButton("btn_mysamplehouse", screen);
            view.btn_myfurniture = LabelledButton("btn_myfurniture", screen);
            view.line_mysamplehouse = Node<Image>("line_mysamplehouse", screen);
            view.line_myfurniture = Node<Image>("line_myfurniture", screen);
            view.btn_previous = LabelledButton("btn_previous", screen);
            view.btn_next = LabelledButton("btn_next", screen);
            float x = 200;
            foreach (Button b in new[] { view.btn_mysamplehouse, view.btn_myfurniture, view.btn_previous, view.btn_next })
            {
                b.gameObject.AddComponent<Image>();
                Scenes.Place(b.transform, Centre, new Vector2(x, 480), new Vector2(180, 40));   // along the screen's top right
                x += 200;
            }
            view.mui_samplehouse_gridview = Node<mui_myfavorites_samplehouse_gridview>("samplehouse_grid", screen);
            var house = Node<mui_myfavorites_samplehouse_itemview>("house", view.mui_samplehouse_gridview.gameObject);
            house.img_display = Node<Image>("img", house.gameObject);
            house.btn_del = ImageButton("del", house.gameObject);
            house.btn_download_now = ImageButton("download_now", house.gameObject);
            house.btn_download_old = Node("download_old", house.gameObject).transform;
            var state = house.btn_download_old.gameObject.AddComponent<HouseDesignDownloadState>();
            state.m_DownloadButton = ImageButton("download", house.btn_download_old.gameObject).gameObject;
            state.mDownloadContainter = ImageButton("loaded", house.btn_download_old.gameObject).gameObject;
            state.m_DownloadProgressObj = Node("progress", house.btn_download_old.gameObject);
            state.mDownloadProgressImage = state.m_DownloadProgressObj.AddComponent<Image>();
            state.m_DesignButton = Node("design", house.btn_download_old.gameObject);
            // the tiles right of the screen's centre, clear of the favourites panel's cards: the house tile's picture over
            // it, its delete button at its top right, the two download buttons along its foot (the old one's download and
            // downloaded buttons side by side, its progress a bar below them)
            Scenes.Place(house.transform, Centre, new Vector2(650, 150), new Vector2(300, 260));
            Scenes.Fill(house.img_display);
            Scenes.Place(house.btn_del.transform, Vector2.one, new Vector2(-10, -10), new Vector2(40, 40));
            Scenes.Place(house.btn_download_now.transform, new Vector2(0.5f, 0), new Vector2(-75, 10), new Vector2(140, 40));
            Scenes.Place(house.btn_download_old, new Vector2(0.5f, 0), new Vector2(75, 10), new Vector2(140, 40));
            Scenes.Place(state.m_DownloadButton.transform, Vector2.zero, Vector2.zero, new Vector2(68, 40));
            Scenes.Place(state.mDownloadContainter.transform, new Vector2(1, 0), Vector2.zero, new Vector2(68, 40));
            Scenes.Place(state.m_DownloadProgressObj.transform, new Vector2(0.5f, 0), new Vector2(0, -6), new Vector2(140, 4));
            view.mui_furniture_gridview = Node<mui_myfavorites_furniture_gridview>("furniture_grid", screen);
            for (int i = 0; i < 2; i++)
            {
                var item = Node<mui_myfavorites_furniture_itemview>("furniture" + i, view.mui_furniture_gridview.gameObject);
                item.img_display = Node<Image>("img", item.gameObject);
                item.btn_delete = ImageButton("delete", item.gameObject);
                item.btn_info = ImageButton("info", item.gameObject);
                // side by side in the house tile's place: the picture over the tile, delete at its top right, info below
                Scenes.Place(item.transform, Centre, new Vector2(500 + 300 * i, 150), new Vector2(280, 260));
                Scenes.Fill(item.img_display);
                Scenes.Place(item.btn_delete.transform, Vector2.one, new Vector2(-10, -10), new Vector2(40, 40));
                Scenes.Place(item.btn_info.transform, new Vector2(1, 0), new Vector2(-10, 10), new Vector2(40, 40));
            }
            var samplehouses = screen.AddComponent<mctrl_myfavorites_samplehouse>();
            samplehouses.mui_myfavorites = view;
            var furniture = screen.AddComponent<mctrl_myfavorites_furniture>();
            furniture.mui_myfavorites = view;
            var control = screen.AddComponent<mctrl_myfavorites>();
            control.mui_myfavorites = view;
            control.mctrl_samplehouse = samplehouses;
            control.mctr_myfurniture = furniture;
            return screen;
        }

        /// <summary>The floor-plan search screen (HouseSearchUIManager): two recent-search texts and its result screen,
        /// shown with it (a search starts from its box and button, or its city drop-down): the city and notice texts,
        /// the search box (its text the keyword's) and button, the scroll list, the city drop-down (the server's
        /// cities), the page bar, three result cards side by side (a page's size), the area and bedroom filters and the
        /// count banner with its "draw a plan" buttons.</summary>
        static GameObject SearchScreen()
        {
            GameObject screen = ScreenAsset(PelteVio.PathConst.SearchUIPrefab);
            var search = screen.AddComponent<ElraNix.HouseSearchUIManager>();
            var texts = new System.Collections.Generic.List<Text>();
            foreach (string n in new[] { "Recent0", "Recent1" })
            {
                Text t = Node<Text>(n, screen);
                Set(t.gameObject.AddComponent<RecentSearchKeyWord>(), "mHouseSearchUI", search);
                texts.Add(t);
            }
            Set(search, "mRecentKeywordTexts", texts);
            GameObject resultGo = Node(PelteVio.PathConst.SearchResultUIPrefab, screen);
            var result = resultGo.AddComponent<ElraNix.HouseSearchResultManager>();
            foreach (var (f, t) in new[] { ("mCityText", typeof(Text)), ("mSearchResultNoticesText", typeof(Text)),
                ("mInputSearchField", typeof(InputField)), ("mSearchButton", typeof(Button)), ("m_ScrollRect", typeof(ScrollRect)) })
                Set(result, f, Node(f, resultGo).AddComponent(t));
            // the keyword text is the search box's own text (what is typed shows there), spread over the box
            var box = resultGo.transform.Find("mInputSearchField").GetComponent<InputField>();
            box.textComponent = Scenes.Fill(Node<Text>("Text", box.gameObject));
            Set(result, "mKeywordText", box.textComponent);
            // a page of results is as many plans as its cards
            Set(result, "page_num", 3);
            // the city drop-down is its loader's, filled from the shared city list (CityDropdownList, on the title bar)
            // once that has loaded; a city chosen is searched
            var cities = Node<Dropdown>("m_pCityListDropdown", resultGo);
            cities.gameObject.AddComponent<ElraNix.ProvinceCityDropdownListLoader>();
            cities.gameObject.AddComponent<ElraNix.SearchResultCitySelected>();
            Set(result, "m_pCityListDropdown", cities);
            Set(result, "galbevelUIPaginationView", Pager(resultGo.transform));
            // three result cards side by side below the bar (picture over the card, star at its top right, name and
            // brief texts along its foot)
            var cards = new System.Collections.Generic.List<ElraNix.UIInterface>();
            for (int i = 0; i < 3; i++)
            {
                var card = Node<ElraNix.BriefDesignInfoView>("Card" + i, resultGo);
                Scenes.Place(card.transform, Centre, new Vector2(320 * (i - 1), -250), new Vector2(300, 200));
                card.designImage = Scenes.Fill(Node<Image>("Image", card.gameObject));
                card.designImage.gameObject.AddComponent<Button>();
                card.favorButton = ImageButton("Favor", card.gameObject);
                Scenes.Place(card.favorButton.transform, Vector2.one, new Vector2(-10, -10), new Vector2(40, 40));
                card.favorButton.gameObject.AddComponent<ElraNix.FavorStateSetting>();
                card.namesizeText = Node<Text>("NameSize", card.gameObject);
                Scenes.Place(card.namesizeText.transform, new Vector2(0.5f, 0), new Vector2(0, 30), new Vector2(300, 30));
                card.briefinfoText = Node<Text>("Brief", card.gameObject);
                Scenes.Place(card.briefinfoText.transform, new Vector2(0.5f, 0), Vector2.zero, new Vector2(300, 30));
                cards.Add(card);
            }
            Set(result, "uis", cards);
            // the area and bedroom filters: "all" and "100+" m², "all" and three rooms
            var para = Node<HouseSearchComplementPara>("Filters", resultGo);
            Set(para, "mSearchResultManager", result);
            Set(para, "mAreaButtonList", new System.Collections.Generic.List<Button> { ImageButton("AllArea", para.gameObject), ImageButton("100+", para.gameObject) });
            Set(para, "mAreaParaList", new System.Collections.Generic.List<string> { "", "100以上" });
            Set(para, "mAreaParaList_min", new System.Collections.Generic.List<string> { "", "100" });
            Set(para, "mAreaParaList_max", new System.Collections.Generic.List<string> { "", "" });
            Set(para, "mShiButtonList", new System.Collections.Generic.List<Button> { ImageButton("AllRooms", para.gameObject), ImageButton("3Rooms", para.gameObject) });
            Set(para, "mShiParaList", new System.Collections.Generic.List<string> { "", "3" });
            Set(para, "mShiParaList_min", new System.Collections.Generic.List<string> { "", "3" });
            Set(para, "mShiParaList_max", new System.Collections.Generic.List<string> { "", "3" });
            // the result count banner and the "no result: draw a plan" add-on
            var plus = Node<HouseSearchResultPlusFunction>("Plus", resultGo);
            Set(plus, "m_pPaintNewHouseButton", ImageButton("Paint", plus.gameObject));
            Set(plus, "m_pPaintNewHouseButton2", ImageButton("Paint2", plus.gameObject));
            Set(plus, "m_pSearchResultText", Node<Text>("Banner", plus.gameObject));
            Set(plus, "m_pNoSearchResultText", Node<Text>("None", plus.gameObject));
            Set(search, "mSearchResultManager", result);
            // along the screen's top the city, its drop-down, the search box and button, the notice and the recent
            // keywords, the filters below them; the page bar and the count banner with its buttons at the screen's foot
            foreach (string n in new[] { "m_pCityListDropdown", "mInputSearchField", "mSearchButton" }) resultGo.transform.Find(n).gameObject.AddComponent<Image>();
            foreach (var (part, x, y, w) in new[] { ("mCityText", -800, 480, 160), ("m_pCityListDropdown", -620, 480, 160), ("mInputSearchField", -300, 480, 400),
                ("mSearchButton", -40, 480, 100), ("mSearchResultNoticesText", 300, 480, 400), ("Filters", 0, 400, 800), ("Filters/AllArea", -300, 0, 180),
                ("Filters/100+", -100, 0, 180), ("Filters/AllRooms", 100, 0, 180), ("Filters/3Rooms", 300, 0, 180), ("pagination", 0, -400, 1000),
                ("Plus", 0, -470, 800), ("Plus/Banner", -200, 0, 380), ("Plus/None", -200, 0, 380), ("Plus/Paint", 150, 0, 120), ("Plus/Paint2", 290, 0, 120),
                ("../Recent0", 600, 480, 140), ("../Recent1", 760, 480, 140) })
                Scenes.Place(part.StartsWith("../") ? screen.transform.Find(part.Substring(3)) : resultGo.transform.Find(part), Centre, new Vector2(x, y), new Vector2(w, 40));
            return screen;
        }

        /// <summary>The nine-button page bar (GalbevelUIPaginationView; its pages count from 0), its buttons in a row.</summary>
        internal static GalbevelUIPaginationView Pager(Transform parent)
        {
            var bar = Add<GalbevelUIPaginationView>("pagination", parent);
            string[] buttons = { "button_ll", "button_l_", "button_l2", "button_l1", "button_c", "button_r1", "button_r2", "button_r_", "button_rr" };
            foreach (string b in buttons)   // in a row
            {
                typeof(GalbevelUIPaginationView).GetField(b).SetValue(bar, UiButton(b, bar.transform));
                Scenes.Place(bar.transform.Find(b), Centre, new Vector2(110 * (System.Array.IndexOf(buttons, b) - 4), 0), new Vector2(100, 40));
            }
            return bar;
        }
    }
}
