// ElraNix 1.1: the house detail side panel (HouseDetailPanel2) with its scene download state (HouseDesignDownloadState, 1.2); the
// city list the search's drop-down shares: tests/ElraNix/HouseSearchTests.cs.
using ElraNix;
using ElraNix.DataNotConfuser;
using PelteVio;
using Tests.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test signs in, starts the Player's main scene and drives the house detail panel through
    /// its own calls and presses, waiting on the running frames with RunUntil.
    /// </summary>
    public class CityAndDetailsTests : ElraNixRun
    {
        public override void Dispose()
        {
            // The pointer is put back at the screen origin before the base teardown, so a position
            // left in the shared Input state does not carry into the next test.
            Input.mousePosition = Vector3.zero;
            base.Dispose();
        }

        /// <summary>The Player's main scene, its user signed in, and its house detail panel.</summary>
        static HouseDetailPanel2 DetailPanel(out HouseDesignDownloadState download)
        {
            // The sign-in comes before the main scene starts, so the panel's requests run as that
            // user.
            SignIn();
            StartMain();
            HouseDetailPanel2 panel = VRRoomMainUI2.instance.m_HomeDetailsUI;
            // The download state is read from the panel's mHouseDesignDownloadState member through
            // the Get helper, for the scene-bundle test to press its buttons.
            download = Get<HouseDesignDownloadState>(panel, "mHouseDesignDownloadState");
            return panel;
        }

        [Fact]
        public void DetailPanelShowsTheHouseAndItsFirstEffectImage()
        {
            HouseDetailPanel2 panel = DetailPanel(out _);
            panel.loadDataById("101", 1);   // as a house card asks
            // The details arrive asynchronously; m_DisplayImageId is set with them, while the
            // picture itself loads later, as the wait on the sprite below shows.
            RunUntil(() => panel.m_DisplayImageId != null, "house details");

            Assert.True(panel.gameObject.activeSelf);
            Assert.Equal("86㎡ 2室1厅1卫,现代两室", panel.mDescriptionText.text);
            Assert.Equal("701", panel.m_DisplayImageId);
            Assert.Equal(BaseUrl + "placeholder/effect_701.png", Get<string>(panel, "m_DisplayImageUrl"));
            RunUntil(() => panel.displayImage.sprite != null, "display image");
            Assert.Equal(HouseInfoType.House, panel.m_HouseInfoType);
        }

        [Fact]
        public void DetailPanelsSceneBundleDownloadsThenTheDesignOpensWithItsPlansHouse()
        {
            // from the Player's start: the main scene; a design (one sofa placed) of a plan with its 2D JSON
            HouseDetailPanel2 panel = DetailPanel(out HouseDesignDownloadState download);
            // AddHouseType returns the new plan's id, and the design's from_id points at it, so
            // opening the design builds this plan's house and fetches its asset_win bundle.
            string plan = MelviVex.AutoInterface.AddHouseType(new MelviVex._jsonData.JsonHouseType { name = "一室", house_2Djson = House.PlanJson, asset_win = "placeholder/plan_11.assetBundle" });
            string design = MelviVex.AutoInterface.AddSampleHouseType(new MelviVex._jsonData.JsonSampleHouse { name = "一室设计", from_id = plan,
                house_json = "{\"productinstancelist\":[{\"datatype\":1,\"modelname\":\"sofa_502\",\"productid\":\"502\",\"objinstance\":[{\"name\":\"sofa\",\"position\":[1,0,1],\"rotation\":[0,0,0,1],\"scale\":[0.001,0.001,0.001]}]}]}" });
            panel.loadDataById(design, 3);   // as a design card asks
            RunUntil(() => !string.IsNullOrEmpty(panel.mDescriptionText.text), "house details");
            // Before the bundle is fetched only the download button shows; the design button
            // replaces it once the scene is loaded.
            Assert.True(download.m_DownloadButton.activeSelf);
            Assert.False(download.m_DesignButton.activeSelf);

            Ui.Press(download.m_DownloadButton.transform);
            RunUntil(() => download.m_IsLoadScene, "scene bundle download");

            Assert.True(download.m_DesignButton.activeSelf);
            Assert.False(download.m_DownloadButton.activeSelf);
            Assert.Equal(1f, download.mDownloadProgressImage.fillAmount);
            // The bundle's address is BaseUrl joined with the plan's asset_win path, and it must
            // be cached under version 0.
            string bundle = BaseUrl + "placeholder/plan_11.assetBundle";
            Assert.Equal(LoadingState.Loaded, HouseDesignManager.instance.IsSceneBundleAvaible(bundle));
            Assert.True(Caching.IsVersionCached(bundle, 0));

            // its "design" button opens the design: the house of its plan stands in the design scene
            Ui.Press(download.m_DesignButton.transform);
            // House.PlanJson holds four walls, so a wallRoot with four children, together with
            // BuildTests.Finished, marks the plan's house as fully built.
            RunUntil(() => TorsaNor.SampleHouseDocumentBehaviour.GetLast() is TorsaNor.SampleHouseDocumentBehaviour h
                && h.transform.Find("wallRoot")?.childCount == 4 && BuildTests.Finished(h), "the plan's house");
            Assert.Equal(InterfaceMode.DesignMode, VRRoomMainUI2.instance.MInterfaceMode);
            // and the design's furniture stands where it was saved
            RunUntil(() => HouseDesignManager.instance.data_obj_list_dict.Count == 1, "the design's furniture");
            // Single requires exactly one product key; its value lists that product's placed
            // objects, here just the sofa.
            var placed = System.Linq.Enumerable.Single(HouseDesignManager.instance.data_obj_list_dict);
            Assert.Equal("502", ((ProductBaseData)placed.Key).goods_id);
            GameObject sofa = System.Linq.Enumerable.Single(placed.Value);
            // The expected position (1, 0, 1) is the position array saved in the design's
            // house_json.
            Assert.Equal(new Vector3(1, 0, 1), sofa.transform.position);
            Assert.True(sofa.activeInHierarchy);
            // then the design's first-use guide shows
            RunUntil(() => PelteVio.GalbevelUIManager.Instance.GetGameObjectByName(PelteVio.PathConst.UserGuideUI8) != null, "the design's guide");
        }

        [Fact]
        public void MyDesignCardOpensTheDetailsAsADesign()
        {
            DetailPanel(out _);
            VRRoomMainUI2 main = VRRoomMainUI2.instance;
            // the my-designs list with its one card
            GameObject root = GameObject.Find("UICanvas").transform.Find("MyDesignListUI2").gameObject;
            // The true argument also finds the card while its list is still inactive, before
            // SetActive shows it.
            var card = root.GetComponentInChildren<BriefMyDesignInfoView>(true);
            root.SetActive(true);
            Frames(1);
            // The card is filled with the first entry of the design list fetched from the design
            // list URL.
            card.setUIData(App1<HouseListData>(UrlManager.GetDesignListUrl()).data.list[0]);
            Assert.Equal("现代两室 86", card.namesizeText.text);

            // Pressing the card's picture opens the shared detail panel with HouseInfoType.Design,
            // for house 101.
            Click(card.designImage.GetComponent<Button>());
            RunUntil(() => main.m_HomeDetailsUI.m_DisplayImageId != null, "details");
            Assert.Equal("101", main.m_HomeDetailsUI.m_HouseID);
            Assert.Equal(HouseInfoType.Design, main.m_HomeDetailsUI.m_HouseInfoType);
            Assert.Equal("86㎡ 2室1厅1卫,现代两室", main.m_HomeDetailsUI.mDescriptionText.text);
        }
    }
}
