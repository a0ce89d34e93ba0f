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

        /// <summary>Points at the centre of each active part of the screen that a user presses or points at.</summary>
        void Walk(string screen, GameObject root)
        {
            var hits = new List<RaycastResult>();
            foreach (Behaviour part in Object.FindObjectsOfType<Selectable>().Cast<Behaviour>().Concat(Object.FindObjectsOfType<EventTrigger>())
                .Concat(Object.FindObjectsOfType<TorlaDex.Components.GalbevelUIButton>()))
            {
                if (!part.isActiveAndEnabled || !part.transform.IsChildOf(root.transform) || !Shown(part.transform)) continue;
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

        /// <summary>A screen by the name the program loads it with, walked once its list has answered, then closed.</summary>
        void Screen(string name, System.Action<GameObject> start, System.Func<GameObject, bool> shown)
        {
            GameObject root = GalbevelUIManager.Instance.LoadUI(name, CanvasType.normalUICanvas);
            start(root);
            RunUntil(() => shown(root), name);
            Walk(name, root);
            GalbevelUIManager.Instance.DestoryUI(root);
            Frames(1);
        }
        /// <summary>A screen the main scene holds hidden, shown, walked once its list has answered, and hidden again.</summary>
        void Held(string name, System.Func<GameObject, bool> shown)
        {
            GameObject root = GameObject.Find("UICanvas").transform.Find(name).gameObject;
            root.SetActive(true);
            RunUntil(() => shown(root), name);
            Walk(name, root);
            root.SetActive(false);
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
    }
}
