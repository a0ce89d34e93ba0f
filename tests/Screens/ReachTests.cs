// Every part a user presses or points at has a place of its own (shared/LAYOUT.md, Start): the screens walked as they
// open from the start, and for each active Selectable, EventTrigger and toolkit button (GalbevelUIButton) of the open screen, a pointer at its centre
// reaches that part or a child of it. The unreached parts are listed with what the pointer reaches there.
using System.Collections.Generic;
using System.Linq;
using DraveVex;
using ElneNix;
using ElraNix;
using ElraNix.DataNotConfuser;
using ElraNix.UI;
using PelteVio;
using Tests.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ReachTests : ElraNixRun
    {
        readonly List<string> unreached = new List<string>();
        // a returning user: the first-use guides, a step over the whole screen, were seen (as in RootRun)
        static readonly string[] GuideKeys = { "UseGuide_ViewUI", "UseGuide_DesignUI", "UseGuide_PaintUI" };
        readonly string[] savedGuides = GuideKeys.Select(k => PlayerPrefs.HasKey(k) ? PlayerPrefs.GetString(k) : null).ToArray();
        public ReachTests() { foreach (string k in GuideKeys) PlayerPrefs.SetString(k, UpdateVersionUI.m_CurVerNum); }
        public override void Dispose()
        {
            for (int i = 0; i < GuideKeys.Length; i++)
                if (savedGuides[i] == null) PlayerPrefs.DeleteKey(GuideKeys[i]); else PlayerPrefs.SetString(GuideKeys[i], savedGuides[i]);
            PaintHouseDataLoader.m_pJsonHouseType = null;
            PaintHouseDataLoader.sceneState = SceneState.New;
            PelteVio.DrawBlue.GalbevelDraw2DManage.ClearAll();
            Input.mousePosition = Vector3.zero;
            base.Dispose();
        }

        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
        /// <summary>Whether a part shows to the pointer: no canvas group over it hides it (alpha 0) or lets the pointer through.</summary>
        static bool Shown(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g == null || !g.enabled) continue;
                if (!g.blocksRaycasts || g.alpha == 0) return false;
                if (g.ignoreParentGroups) return true;
            }
            return true;
        }

        /// <summary>Whether a mask over the part (RectMask2D: a list's window) clips its centre away, out of view.</summary>
        static bool Clipped(Component part)
        {
            for (Transform t = part.transform; t != null; t = t.parent)
                if (t.GetComponent<RectMask2D>() is RectMask2D m && m.enabled && !m.IsRaycastLocationValid(Ui.CentreOf(part), null)) return true;
            return false;
        }

        /// <summary>Points at the centre of each active part of the screen that a user presses or points at.</summary>
        void Walk(string screen, GameObject root)
        {
            Frames(1);   // the screen as drawn once what a refresh destroyed is gone (the stand-in destroys after its layout pass)
            var hits = new List<RaycastResult>();
            foreach (Behaviour part in Object.FindObjectsOfType<Selectable>().Cast<Behaviour>().Concat(Object.FindObjectsOfType<EventTrigger>())
                .Concat(Object.FindObjectsOfType<TorlaDex.Components.GalbevelUIButton>()))
            {
                if (!part.isActiveAndEnabled || !part.transform.IsChildOf(root.transform) || !Shown(part.transform) || Clipped(part)) continue;
                if (!(part.transform is RectTransform)) { unreached.Add(screen + ": " + PathOf(part.transform) + " (no place on a canvas)"); continue; }
                EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = Ui.CentreOf(part) }, hits);
                if (hits.Count == 0 || !hits[0].gameObject.transform.IsChildOf(part.transform))
                    unreached.Add(screen + ": " + PathOf(part.transform) + " (the pointer reaches " + (hits.Count == 0 ? "nothing" : PathOf(hits[0].gameObject.transform)) + ")");
            }
        }
        void AllReached() { Assert.True(unreached.Count == 0, "unreached:\n" + string.Join("\n", unreached)); }

        [Fact]
        public void LoginPagesPartsAreReachedByThePointer()
        {
            StartMain();
            Frames(2);
            Walk("login page", UIManager.instance.LogInPage);
            AllReached();
        }

        /// <summary>A screen by the name the program loads it with, opened by its title bar button, walked once its list
        /// has answered, then closed.</summary>
        void Screen(string name, System.Action<GameObject> start, System.Func<GameObject, bool> shown)
        {
            GameObject root = TitleBar.Open(name);
            start(root);
            RunUntil(() => shown(root), name);
            Walk(name, root);
            GalbevelUIManager.Instance.DestoryUI(root);
            Frames(1);
        }
        /// <summary>A screen the main scene holds hidden, shown by its title bar button, walked once its list has
        /// answered, and hidden again.</summary>
        void Held(string name, System.Func<GameObject, bool> shown)
        {
            GameObject root = TitleBar.Open(name);
            RunUntil(() => shown(root), name);
            Walk(name, root);
            TitleBar.Open(name);
        }

        [Fact]
        public void MainScreensPartsAreReachedByThePointer()
        {
            SignIn();
            APIConnection.instance.changeFavorState(3, "101", true);    // a design and a product among the favourites
            APIConnection.instance.changeFavorState(2, "502", true);
            foreach (string n in new[] { "设计A", "设计B" })     // three designs, a page of my designs
                MelviVex.AutoInterface.AddSampleHouseType(new MelviVex._jsonData.JsonSampleHouse { name = n, from_id = "11" });
            StartMain();
            Frames(2);
            Walk("main screen", GameObject.Find("UICanvas"));

            HouseSearchResultManager search = null;
            Screen(PathConst.SearchUIPrefab, root => (search = root.GetComponentInChildren<HouseSearchResultManager>(true)).LoadSearchResultUI("", "", ""),
                root => Get<HouseListData>(search, "listData")?.data.count != null);
            HouseDetailPanel2 details = VRRoomMainUI2.instance.m_HomeDetailsUI;
            details.loadDataById("101", 1);     // as a house card asks
            RunUntil(() => details.m_DisplayImageId != null, "house details");
            Walk("house details", details.gameObject);
            details.gameObject.SetActive(false);

            Held("MyDesignList", root => root.GetComponentsInChildren<MyDesignPrefabView>().Length == 3);
            Screen(PathConst.MyFavorPanelPrefab, root => { }, root => Get<MyFavorDesignListUI2>(root.GetComponent<FavorPanelManager>(), "mMyFavorDesignListUI2").listData != null);
            Screen(PathConst.MyFavorPanelPrefab, root => { Frames(1); Click(Get<Button>(root.GetComponent<FavorPanelManager>(), "mProductButton")); },   // its products tab
                root => Get<MyFavorProductListUI2>(root.GetComponent<FavorPanelManager>(), "mMyFavorProductListUI2").listData != null);
            Held("MessageList", root => root.GetComponentsInChildren<MyMessage>().Count(m => Get<Text>(m, "m_TitleText").text != "") > 1);
            Held("mui_message_rootview", root => root.GetComponentInChildren<mui_message_listview>().FindAllDisplayedItemView().Count(v => v.title_close.text != "") > 1);
            AllReached();
        }

        [Fact]
        public void DesignPagesPartsAreReachedByThePointer()
        {
            SignIn();
            StartMain();
            PaintHouseDataLoader.m_pJsonHouseType = MelviVex.AutoInterface.GetHouseTypeInfo("11");
            UIManager.instance.gotoDesign();
            Frames(2);
            Walk("design page", GameObject.Find("UICanvas"));
            var sidebar = Object.FindObjectOfType<TorsaNor.UI.sidebar.mui_leftsidebar>();
            Click(sidebar.galbevel_mallButton);     // the sidebar's mall tab
            Frames(2);
            Walk("design page, mall", sidebar.gameObject);
            HouseDesignManager.instance.LoadScene(HouseDesignContent.GetHouseDesignContent(MelviVex.AutoInterface.GetHouseTypeInfo("11"), null), 1);
            RunUntil(() => DesignSave.instance.m_IsStyleLoaded, "the design's load");
            Frames(2);
            Walk("design", GameObject.Find("UICanvas"));
            Walk("design, details canvas", GameObject.Find("DetailsCanvas"));
            AllReached();
        }

        [Fact]
        public void EditorsToolbarSavePanelAndSaveDialogAreReachedByThePointer()
        {
            SignIn();
            StartMain();
            PaintHouseDataLoader.sceneState = SceneState.New;
            UnityEngine.SceneManagement.SceneManager.LoadScene("PaintHouse3");
            Frames(2);
            Walk("editor", GameObject.Find("Toolbar"));
            Walk("editor", GameObject.Find("UICanvas_Json"));
            Click(Get<Button>(Object.FindObjectOfType<PaintUIOperation>(), "SaveButton"));
            GameObject dialog = GalbevelUIManager.Instance.GetGameObjectByName(PathConst.SavePaintResultPrefab);
            Walk("save dialog", dialog);
            var address = dialog.GetComponentInChildren<TorlaDex.Components.Complex.GalbevelUIAddressInputField_china>();
            RunFor(0.5f);
            Click(address.button_arrow);
            Walk("address picker, provinces", address.gameObject);
            Click(address.panel_province_content.GetComponentsInChildren<TorlaDex.Components.GalbevelUIButton>()[1]);
            Walk("address picker, cities", address.gameObject);
            Click(address.panel_city_content.GetComponentsInChildren<TorlaDex.Components.GalbevelUIButton>()[0]);
            Walk("address picker, counties", address.gameObject);
            AllReached();
        }

        [Fact]
        public void CategoryPartFavouritesScreenAndUnitMenuAreReachedByThePointer()
        {
            SignIn();
            foreach (string id in new[] { "101", "102" }) MelviVex.AutoInterface.SetSampleHouseFavoriteState(id, true);
            foreach (string id in new[] { "501", "502" }) MelviVex.AutoInterface.SetCommodityFavoriteState(id, true);
            StartMain();
            Frames(2);
            // the design page's category part, loaded by the bar's category button (DesignUI.InitUI): a button per top category
            UIManager.instance.gotoDesign();
            Frames(1);
            GameObject part = DesignUI.instance.m_ProductCategoryUI.gameObject;
            Ui.Press(DesignUI.instance.transform.Find("ProductCategoryButton").GetComponent<Button>());
            RunUntil(() => part.GetComponentsInChildren<CategoryView_layer1_Button>().Length == 2, "the category buttons");
            Walk("category part", part);
            UIManager.instance.GotoMainPage();     // back to the main screen, as the design page's exit goes
            Frames(1);
            // the 3D favourites screen: its house tile, then its products tab's two tiles
            Screen(PathConst.MyFavorPanelPrefab, root => { }, root => !root.GetComponent<mui_myfavorites_view>().btn_previous.interactable
                && root.GetComponent<mui_myfavorites_view>().mui_samplehouse_gridview.FindItemView(0).btn_download_old.gameObject.activeInHierarchy);
            Screen(PathConst.MyFavorPanelPrefab, root => { Frames(1); Ui.Press(root.GetComponent<mui_myfavorites_view>().btn_myfurniture); },
                root => root.GetComponent<mui_myfavorites_view>().mui_furniture_gridview.FindAllDisplayedItemView().Length == 2);

            // the editor's unit menu: closed, a press where the millimetre choice stands picks nothing; open, its choices
            UnityEngine.SceneManagement.SceneManager.LoadScene("PaintHouse3");
            Frames(2);
            var menu = Object.FindObjectOfType<UnitDropDownUI>();
            Ui.Press(Get<Button>(menu, "m_pUseMilimeterBtn"));
            Assert.Equal("", Get<Text>(menu, "m_pDisplayText").text);
            Ui.Press(Get<Button>(menu, "m_pOpenSelectPanelBtn"));
            Walk("unit menu, open", menu.gameObject);
            AllReached();
        }

        /// <summary>The editor's guide on a first use, then a pop-up of each kind opened as a user opens it: a click on a
        /// wall, a door, an opening, a window, the room's label and the two pillars, a ruler line drawn over a picture
        /// (the scale), and the picture's transparency (as a loaded picture opens it).</summary>
        [Fact]
        public void EditorsGuideAndPopUpsAreReachedByThePointer()
        {
            SignIn();
            StartMain();
            PlayerPrefs.DeleteKey("UseGuide_PaintUI");
            GalbevelSceneManager.GotoPaintHouseSceneFromView();     // as the search screen's "draw a plan" button
            Frames(2);
            GameObject guide = GalbevelUIManager.Instance.GetGameObjectByName("UserGuidePaintUI_Canvas");
            Walk("editor's guide", guide);
            Ui.Press(guide.GetComponent<UserGuide_ExitGuide>().exitButton);
            Assert.True(guide == null);
            EditorScene.DrawRoom(new Vector2(-3, -1), new Vector2(3, 2.5f));
            EditorScene.Drag(EditorScene.ScreenOf("SingleDoorIconButton"), new Vector2(-1.5f, -1));
            EditorScene.Drag(EditorScene.ScreenOf("DoorOpeningIconButton"), new Vector2(-3, 0.5f));
            EditorScene.Drag(EditorScene.ScreenOf("WindowIconButton"), new Vector2(3, 0.5f));
            foreach (var (pillar, at) in new[] { ("RectangularColumnIconButton", new Vector2(-1.5f, 1)), ("CircleColumnIconButton", new Vector2(1, 1.5f)) })
            {
                EditorScene.Drag(EditorScene.ScreenOf(pillar), at);
                EditorScene.Click(at);
                Frames(10);
            }
            // each click above the pop-up before it (which opens at the pointer, down and to the right)
            foreach (var (kind, at) in new[] { ("wall", new Vector2(1.5f, -1)), ("door", new Vector2(-1.5f, -1)), ("opening", new Vector2(-3, 0.5f)),
                ("window", new Vector2(3, 0.5f)), ("room", new Vector2(0, 0.75f)), ("square pillar", new Vector2(-1.5f, 1)), ("round pillar", new Vector2(1, 1.5f)) })
            {
                EditorScene.Click(at);
                Frames(1);
                GameObject popUp = Object.FindObjectsOfType<PelteVio.BasePopUIForm>().Single(f => f.isActiveAndEnabled).gameObject;
                Walk(kind + " pop-up " + popUp.name, popUp);
            }
            PelteVio.DrawBlue.GalbevelDraw2DManage.SetModeSum(PelteVio.DrawBlue.ModeSum.reuler);     // the ruler over a loaded picture
            PelteVio.DrawBlue.GalbevelDraw2DManage.modeRuler = PelteVio.DrawBlue.ModeReuler.copyok;
            EditorScene.Click(new Vector2(-2, -1.2f));
            Input.mousePosition = EditorScene.ScreenOf(new Vector2(0, -1.2f));
            Frames(2);
            EditorScene.Click(new Vector2(0, -1.2f));
            Walk("scale pop-up", Object.FindObjectOfType<PelteVio.DrawBlue.UI.UIGalbevelDrawToolRulerSet>().gameObject);
            PelteVio.DrawBlue.GalbevelDrawToolRulerPicture.instance.LoadAlphaSettingUI();
            Frames(1);
            Walk("transparency pop-up", Object.FindObjectOfType<CopyPictureAlphaSettingEditor>().gameObject);
            AllReached();
        }

        /// <summary>A placed furniture (a model with its box collider, placement target and product, saved in the design), as a
        /// drop from the mall leaves it, standing at the middle of the 3D view.</summary>
        static GameObject PlacedAtTheViewsMiddle()
        {
            var product = new ProductBaseData { goods_id = "502", model_name = "sofa_502" };
            var model = new GameObject(product.model_name);
            model.AddComponent<BoxCollider>();
            model.AddComponent<Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets.Target_UnityBoxCollider>();
            model.AddComponent<ProductBaseDataBehaviour>().setData(product);
            HouseDesignManager.instance.saveGameObject2Dict(product, model);
            model.transform.position = Camera.main.ScreenPointToRay(new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0)).GetPoint(3);
            return model;
        }

        [Fact]
        public void TheDesignsPopUpsPanelsAndMessageBoxAreReachedByThePointer()
        {
            SignIn();
            StartMain();
            RunStartHooks();     // the facade's furniture selection hook
            PaintHouseDataLoader.m_pJsonHouseType = MelviVex.AutoInterface.GetHouseTypeInfo("11");
            UIManager.instance.gotoDesign();
            HouseDesignManager.instance.LoadScene(HouseDesignContent.GetHouseDesignContent(MelviVex.AutoInterface.GetHouseTypeInfo("11"), null), 1);
            RunUntil(() => DesignSave.instance.m_IsStyleLoaded, "the design's load");
            Frames(2);
            DesignUI design = DesignUI.instance;
            // the mall's product pop-up, from a tile's info button; its back mask closes it
            var sidebar = Object.FindObjectOfType<TorsaNor.UI.sidebar.mui_leftsidebar>();
            Ui.Press(sidebar.galbevel_mallButton);
            TorsaNor.UI.itemview.mui_itemview_commodity tile = null;
            RunUntil(() => (tile = sidebar.GetComponentsInChildren<TorsaNor.UI.itemview.mui_itemview_commodity>().FirstOrDefault()) != null, "the mall's tiles");
            RunUntil(() => tile.iconview.sprite != null, "the tile's product");
            Ui.Press(tile.infoButton);
            var info = Object.FindObjectOfType<GalbeZo.UIView.mui_furniture_infoview>();
            Walk("product pop-up", info.gameObject);
            Ui.Press(info.content.backMaskButton);
            Assert.False(info);
            // the snapshot panel: an effect image saved through it, then the save dialog
            Ui.Press(Get<Button>(design, "m_pSnapShotBtn"));
            GameObject snapshot = GalbevelUIManager.Instance.GetGameObjectByName("SaveImagePanel");
            Frames(2);
            Walk("snapshot panel", snapshot);
            Ui.Press(snapshot.GetComponentInChildren<SelectedSaveImageType>());
            Ui.Press(Get<Button>(snapshot.GetComponent<SaveImagePanelManager>(), "m_SaveButton"));
            RunUntil(() => HouseDesignManager.instance.JsonImageList.Count == 1, "the effect image saved");
            Frames(2);
            Ui.Press(Get<Button>(design, "m_SaveSceneButton"));
            GameObject dialog = GalbevelUIManager.Instance.GetGameObjectByName("mui_dialog_saveto_mydesign(green)");
            Frames(2);
            Walk("save dialog", dialog);
            Ui.Press(dialog.GetComponent<TorlaDex.Components.Complex.SaveMyDesignPanel>().closeBtn);
            Assert.False(dialog);
            // a placed furniture pressed: the control view beside it
            PlacedAtTheViewsMiddle();
            Input.mousePosition = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
            Frames(1);
            Ui.Tap(KeyCode.Mouse0);
            var control = Object.FindObjectOfType<GalbeZo.UIView.ControlView_furniturePut>();
            Frames(2);
            Walk("furniture control view", control.gameObject);
            // the exit's question (the facade's message box)
            Ui.Press(Get<Button>(design, "m_ExitDesignButton"));
            Walk("message box", Object.FindObjectOfType<GalbeZo.UIView.MessageBoxView>().gameObject);
            AllReached();
        }

        /// <summary>The pop-ups of the main screen and the account, opened as the jobs open them: the plan panel over the
        /// search screen (a search card's press), a my-designs card hovered with its operation buttons, and the info panel
        /// its info button opens, the balance list's pager, and the login page come back ("signed in elsewhere") over an
        /// open house details panel.</summary>
        [Fact]
        public void PlanPanelDesignCardInfoPanelBalancePagerAndReLoginPageAreReachedByThePointer()
        {
            SignIn();
            StartMain();
            Frames(2);
            GameObject screen = GalbevelUIManager.Instance.LoadUI(PathConst.SearchUIPrefab, CanvasType.normalUICanvas);
            var search = screen.GetComponentInChildren<HouseSearchResultManager>(true);
            search.LoadSearchResultUI("", "", "");
            RunUntil(() => Get<HouseListData>(search, "listData")?.data.count != null, "search");
            Ui.Press(((BriefDesignInfoView)Get<List<UIInterface>>(search, "uis")[0]).designImage);
            var plan = GalbevelUIManager.Instance.GetGameObjectByName(PathConst.SearchSampleHouseByIdPrefab).GetComponent<Mui_FamilySearch>();
            RunUntil(() => plan.controlitemMove._transDict.Count == 2, "the plan's rows");
            Input.mousePosition = Ui.CentreOf(plan.controlitemMove._transDict[1]);   // a row hovered shows its star
            Frames(1);
            Walk("plan panel", plan.gameObject);
            GalbevelUIManager.Instance.DestoryUI(plan.gameObject);
            GalbevelUIManager.Instance.DestoryUI(screen);

            foreach (string n in new[] { "设计A", "设计B" })     // three designs, the middle one at the screen's centre
                MelviVex.AutoInterface.AddSampleHouseType(new MelviVex._jsonData.JsonSampleHouse { name = n, from_id = "11" });
            GameObject designs = GameObject.Find("UICanvas").transform.Find("MyDesignList").gameObject;
            designs.SetActive(true);
            RunUntil(() => designs.GetComponentsInChildren<MyDesignPrefabView>().Length == 3, "my designs");
            Frames(5);
            MyDesignPrefabView card = designs.GetComponentsInChildren<MyDesignPrefabView>()[1];
            Ui.Press(card.openPanelButton);
            Walk("my designs card", card.gameObject);
            Ui.Press(Get<Button>(card.operationPanel, "ViewInfoButton"));
            Walk("info panel", GalbevelUIManager.Instance.GetGameObjectByName(PathConst.HouseTypeOrSampleHouseDetails));
            GalbevelUIManager.Instance.DestoryUI(PathConst.HouseTypeOrSampleHouseDetails);
            designs.SetActive(false);

            var balance = GameObject.Find("UICanvas").transform.Find("BalanceList").GetComponent<BalanceListUI>();
            balance.gameObject.SetActive(true);
            balance.loadData(0);
            RunUntil(() => balance.listData != null, "balance");
            Walk("balance list", balance.gameObject);
            balance.gameObject.SetActive(false);

            HouseDetailPanel2 details = VRRoomMainUI2.instance.m_HomeDetailsUI;
            details.loadDataById("101", 1);     // as a house card asks
            RunUntil(() => details.m_DisplayImageId != null, "house details");
            Assert.True(MelviVex.AutoInterface.Login("13000000001", "house-one"));    // the same user signs in elsewhere
            MelviVex.AutoInterface.ReadAllMessage();     // this client's next request
            RunUntil(() => UIManager.instance.LogInPage.activeInHierarchy, "the login page");
            Walk("login page again", UIManager.instance.LogInPage);
            AllReached();
        }

        /// <summary>The plan panel and the info panel close by a part of their own: the plan panel opened from a search
        /// card, closed, then a second card's plan opened; the info panel's edit view (a sample room's, as its card opens
        /// it, and a plan's, as the list asks for a plan) walked, then the panel closed and opened again from the card.</summary>
        [Fact]
        public void PlanPanelAndInfoPanelCloseAndTheInfoPanelsEditViewIsReachedByThePointer()
        {
            SignIn();
            foreach (string n in new[] { "设计A", "设计B" })     // three designs, the middle one at the screen's centre
                MelviVex.AutoInterface.AddSampleHouseType(new MelviVex._jsonData.JsonSampleHouse { name = n, from_id = "11" });
            StartMain();
            Frames(2);
            GameObject screen = TitleBar.Open(PathConst.SearchUIPrefab);
            var search = screen.GetComponentInChildren<HouseSearchResultManager>(true);
            search.LoadSearchResultUI("", "", "");
            RunUntil(() => Get<HouseListData>(search, "listData")?.data.count != null, "search");
            Frames(1);
            var cards = Get<List<UIInterface>>(search, "uis").Cast<BriefDesignInfoView>().ToArray();
            Ui.Press(cards[0].designImage);
            var plan = GalbevelUIManager.Instance.GetGameObjectByName(PathConst.SearchSampleHouseByIdPrefab).GetComponent<Mui_FamilySearch>();
            RunUntil(() => plan.dicts.Count > 0 && plan.dicts[0].house_id == Get<HouseBaseData>(cards[0], "basedata").house_id, "the first card's plan");
            Ui.Press(plan.datas.transform.Find("closeButton").GetComponent<Button>());
            Assert.False(plan.gameObject.activeSelf);
            Ui.Press(cards[1].designImage);     // the second card, under where the panel stood
            Assert.True(plan.gameObject.activeSelf);
            RunUntil(() => plan.dicts.Count > 0 && plan.dicts[0].house_id == Get<HouseBaseData>(cards[1], "basedata").house_id, "the second card's plan");
            Ui.Press(plan.datas.transform.Find("closeButton").GetComponent<Button>());
            TitleBar.Open(PathConst.SearchUIPrefab);

            GameObject designs = TitleBar.Open("MyDesignList");
            RunUntil(() => designs.GetComponentsInChildren<MyDesignPrefabView>().Length == 3, "my designs");
            Frames(5);
            MyDesignPrefabView card = designs.GetComponentsInChildren<MyDesignPrefabView>()[1];
            Ui.Press(card.openPanelButton);
            Ui.Press(Get<Button>(card.operationPanel, "ViewInfoButton"));
            var info = GalbevelUIManager.Instance.GetGameObjectByName(PathConst.HouseTypeOrSampleHouseDetails).GetComponent<Mui_HouseType_Infor_Panel>();
            RunUntil(() => info.houseTypeNameText.text == "设计A", "the design's details");
            Ui.Press(info.EditorOrBuy);
            Assert.True(info.ModifyHouseTypeData_Panel.activeSelf);
            Assert.True(new[] { info.publishToggle, info.privateToggle }.All(t => t.isActiveAndEnabled && t.transform.IsChildOf(info.ModifyHouseTypeData_Panel.transform)), "the property toggles in the edit view");
            Walk("info panel, a sample room's edit view", info.ModifyHouseTypeData_Panel);
            Ui.Press(info.modify_backButton);
            info.GetComponent<MCtrlHouseplusInfo>().DisplayHouseInfoById("11", 1);     // as a plan's card asks (the list here holds sample rooms)
            RunUntil(() => info.houseTypeNameText.text == "阳光花园 两室一厅", "the plan's details");
            Ui.Press(info.EditorOrBuy);
            Walk("info panel, a plan's edit view", info.ModifyHouseTypeData_Panel);
            Ui.Press(info.modify_backButton);
            Assert.True(info.HouseTypeData_Panel.activeSelf);
            Ui.Press(info.HouseTypeData_Panel.transform.Find("closeButton").GetComponent<Button>());
            Assert.False(info.gameObject.activeSelf);
            Ui.Press(Get<Button>(card.operationPanel, "ViewInfoButton"));    // the card's info button (still open), under where the panel stood
            Assert.True(info.gameObject.activeSelf);
            RunUntil(() => info.houseTypeNameText.text == "设计A", "the design's details again");
            AllReached();
        }

        /// <summary>The design mode's parts that stood under another part or past the screen's edge: the design page's bar
        /// after a sign-in that shows the title bar on the main screen (each part reached over its face, at its corners as
        /// well as its centre, on entering design mode and once the design's load has built the main scene again), the
        /// effect-image notice that a save without an effect image opens (its text on the screen, its close, and the notice
        /// again on a second save), and the control view beside an item in the screen's upper part.</summary>
        [Fact]
        public void DesignBarUnderTheTitleBarEffectImageNoticeAndControlViewHighUpAreReachedByThePointer()
        {
            SignIn();
            StartMain();
            RunStartHooks();     // the facade's furniture selection hook
            Frames(2);
            Assert.True(GalbevelUIManager.Instance.GetGameObjectByName(PathConst.TitleUIView).activeInHierarchy);
            void Bar(string screen)
            {
                Frames(1);
                var hits = new List<RaycastResult>();
                foreach (Transform part in UIManager.instance.m_DesignPage.transform)
                {
                    if (!part.gameObject.activeInHierarchy || part.GetComponent<Selectable>() == null) continue;
                    Rect r = ((RectTransform)part).rect;
                    foreach (Vector2 at in new[] { r.center, new Vector2(r.xMin + 2, r.yMin + 2), new Vector2(r.xMax - 2, r.yMin + 2),
                        new Vector2(r.xMin + 2, r.yMax - 2), new Vector2(r.xMax - 2, r.yMax - 2) })
                    {
                        Vector2 p = part.TransformPoint(at);
                        EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = p }, hits);
                        if (hits.Count == 0 || !hits[0].gameObject.transform.IsChildOf(part))
                            unreached.Add(screen + ": " + PathOf(part) + " at " + p + " (the pointer reaches " + (hits.Count == 0 ? "nothing" : PathOf(hits[0].gameObject.transform)) + ")");
                    }
                }
            }
            PaintHouseDataLoader.m_pJsonHouseType = MelviVex.AutoInterface.GetHouseTypeInfo("11");
            UIManager.instance.gotoDesign();
            Bar("design page's bar");
            HouseDesignManager.instance.LoadScene(HouseDesignContent.GetHouseDesignContent(MelviVex.AutoInterface.GetHouseTypeInfo("11"), null), 1);
            RunUntil(() => DesignSave.instance.m_IsStyleLoaded, "the design's load");
            Frames(2);
            Bar("design page's bar, the design loaded");
            // a save without an effect image: the notice, its text on the screen and its close; a second save shows it again
            for (int i = 0; i < 2; i++)
            {
                Ui.Press(Get<Button>(DesignUI.instance, "m_SaveSceneButton"));
                GameObject notice = GalbevelUIManager.Instance.GetGameObjectByName(PathConst.NoEffectImagePrefab);
                Assert.True(notice.activeInHierarchy);
                Text text = notice.GetComponentInChildren<Text>();
                Assert.NotEqual("", text.text);
                Assert.True(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height).Contains(Ui.CentreOf(text)));
                Walk("effect image notice", notice);
                Ui.Press(notice.GetComponentInChildren<Button>());
                Assert.False(notice.activeInHierarchy);
            }
            // an item in the screen's upper part pressed: the control view beside it
            var high = new Vector3(UnityEngine.Screen.width / 2f, 874, 0);
            PlacedAtTheViewsMiddle().transform.position = Camera.main.ScreenPointToRay(high).GetPoint(3);
            Input.mousePosition = high;
            Frames(1);
            Ui.Tap(KeyCode.Mouse0);
            var control = Object.FindObjectOfType<GalbeZo.UIView.ControlView_furniturePut>();
            Frames(2);
            Walk("furniture control view, an item high up", control.gameObject);
            AllReached();
        }

        /// <summary>The editor's settings menu open, then each page it opens (my info, about, feedback).</summary>
        [Fact]
        public void EditorsSettingsMenuAndItsPagesAreReachedByThePointer()
        {
            SignIn();
            StartMain();
            UnityEngine.SceneManagement.SceneManager.LoadScene("PaintHouse3");
            Frames(2);
            var menu = Get<MaterialUI.MaterialDropdown>(Object.FindObjectOfType<PaintUIOperation>(), "m_ConfigDropDown");
            Ui.Press(menu.GetComponent<Button>());
            Walk("settings menu, open", GameObject.Find("Toolbar"));
            foreach (var (item, page) in new[] { ("设置", PathConst.MyInfoUI), ("关于应用", PathConst.AboutUsUI), ("意见反馈", PathConst.FeedbackUIPrefab) })
            {
                Ui.Press(menu.GetComponent<Button>());
                Ui.Press(menu.GetComponentsInChildren<Text>().Single(t => t.text == item).GetComponentInParent<Button>());
                Walk(page, GalbevelUIManager.Instance.GetGameObjectByName(page));
                GalbevelUIManager.Instance.DestoryUI(page);
            }
            AllReached();
        }
    }
}
