// ElraNix 1.3: the plan editor's toolbar (PaintUIOperation) in the plan editor's scene, opened from the Player's
// main scene through the Player's table: save
// offers the choices the plan's state allows (the save-as-new dialog with its address picker, pressed by pointer), overwrite stores
// the drawn plan on the server, back asks first, and the settings menu, pressed by pointer, opens its pages (each
// closed by its own button), clears the bundle cache and signs out.
using System.Linq;
using ElraNix;
using MaterialUI;
using MelviVex;
using MelviVex._jsonData;
using PelteVio;
using PelteVio.DrawBlue;
using PelteVio.DrawBlue.SaveJson;
using Tests.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PaintToolbarTests : ElraNixRun
    {
        PaintUIOperation toolbar;

        public PaintToolbarTests()
        {
            SignIn();
            StartMain();
        }

        public override void Dispose()
        {
            GalbevelDraw2DManage.ClearAll();
            PaintHouseDataLoader.sceneState = SceneState.New;
            PaintHouseDataLoader.m_pJsonHouseType = null;
            PaintHouseDataLoader.PaintHouseData = null;
            Create3DHouse.blueJson = Create3DHouse.HouseJson3D = null;
            base.Dispose();
        }

        /// <summary>Opens the plan editor's scene from the Player's table in the given state, as the scene manager
        /// opens it, and takes its toolbar.</summary>
        void Toolbar(SceneState state)
        {
            PaintHouseDataLoader.sceneState = state;
            UnityEngine.SceneManagement.SceneManager.LoadScene("PaintHouse3");
            Frames(2);   // the load at the frame's end, the scene's Start in the next
            GalbevelDraw2DManage.ClearAll();
            toolbar = Object.FindObjectOfType<PaintUIOperation>();
        }

        Button B(string name) { return Get<Button>(toolbar, name); }

        [Fact]
        public void SaveOffersTheStatesChoicesAndOverwriteStoresTheDrawnPlan()
        {
            Toolbar(SceneState.New);
            // a new plan goes straight to the save-as-new dialog
            Click(B("SaveButton"));
            UIMiaoToolSaveJson dialog = toolbar.GetComponent<UIMiaoToolSaveJson>();
            Assert.Equal(SaveType.SavaAsNewHouseDesign, Get<SaveType>(dialog, "m_pSaveType"));
            Assert.False(B("OverwriteSaveButton").gameObject.activeSelf);
            // its address picker shows its placeholder, lists the provinces, and a province its cities
            var address = GalbevelUIManager.Instance.GetGameObjectByName(PathConst.SavePaintResultPrefab).GetComponentInChildren<TorlaDex.Components.Complex.GalbevelUIAddressInputField_china>();
            Assert.Equal("请选择省市区", address.label_text.textView.text);
            RunFor(0.5f);
            Ui.Press(address.button_arrow);
            var provinces = address.panel_province_content.GetComponentsInChildren<TorlaDex.Components.GalbevelUIButton>();
            Assert.Equal(new[] { "北京市", "浙江省", "广东省", "四川省" }, provinces.Select(b => b.Text));
            // a press by pointer on a province, then on one of its cities and one of that city's counties (not the last)
            Ui.Press(provinces[1]);
            Ui.Press(address.panel_city_content.GetComponentsInChildren<TorlaDex.Components.GalbevelUIButton>().First(b => b.Text == "杭州市"));
            Ui.Press(address.panel_county_content.GetComponentsInChildren<TorlaDex.Components.GalbevelUIButton>().First(b => b.Text == "西湖区"));
            Assert.Equal("浙江省/杭州市/西湖区", address.label_text.textView.text);

            // the user's own plan opened for editing
            string id = AutoInterface.AddHouseType(new JsonHouseType { name = "我的户型", house_2Djson = "{}" });
            PaintHouseDataLoader.m_pJsonHouseType = AutoInterface.GetHouseTypeInfo(id);
            Toolbar(SceneState.Edit);
            GalbevelDraw2DManage.CreateBlue(House.PlanJson);
            Assert.True(B("CompleteButton").gameObject.activeSelf);
            Click(B("SaveButton"));
            Assert.True(B("OverwriteSaveButton").gameObject.activeSelf);
            Assert.True(B("SaveAsNewButton").gameObject.activeSelf);

            Click(B("OverwriteSaveButton"));
            string saved = AutoInterface.GetHouseTypeInfo(id).house_2Djson;
            Assert.Equal(GalbevelDraw2DManage.GetBlueDataJson(), saved);
            Assert.Equal(4, GalbevelDraw2DManage.GetBlueData().m_szWall.Count);
            Assert.Contains("m_szWall", saved);
            Assert.Equal("覆盖保存成功！", Object.FindObjectsOfType<GalbeZo.UIView.PromptBoxView>().Last().txtMessage.text);
        }

        [Fact]
        public void BackFromANewPlanAsksThenLeavesWithoutSaving()
        {
            Toolbar(SceneState.New);
            GalbevelDraw2DManage.CreateBlue(House.PlanJson);
            AutoInterface.GetHouseTypeInfoByKeyword(out int before, 0, 100, "");
            Click(B("ReturnButton"));
            var box = Object.FindObjectsOfType<GalbeZo.UIView.MessageBoxView>().Single();
            Assert.Equal("退出之前保存户型数据吗？", box.txtMessage.text);

            Click(box.btnCancel);
            Frames(1);
            Assert.Equal("empty", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            AutoInterface.GetHouseTypeInfoByKeyword(out int after, 0, 100, "");
            Assert.Equal(before, after);
        }

        /// <summary>Presses the settings drop-down, then its item of the given label, by pointer.</summary>
        void Choose(MaterialDropdown menu, string item)
        {
            Ui.Press(menu.GetComponent<Button>());
            Ui.Press(menu.GetComponentsInChildren<Text>().Single(t => t.text == item).GetComponentInParent<Button>());
        }

        [Fact]
        public void SettingsMenuOpensItsPagesClearsTheCacheAndSignsOut()
        {
            var cached = WWW.LoadFromCacheOrDownload(BaseUrl + "placeholder/plan_11.assetBundle", 0);
            RunUntil(() => cached.isDone, "a cached bundle");
            Assert.True(Caching.spaceOccupied > 0);
            Toolbar(SceneState.Edit);
            var menu = Get<MaterialDropdown>(toolbar, "m_ConfigDropDown");
            Ui.Press(menu.GetComponent<Button>());
            Assert.Equal(new[] { "充值", "设置", "检查更新", "意见反馈", "我的商城", "关于应用", "清除缓存", "退出登陆" },
                menu.GetComponentsInChildren<Text>().Select(t => t.text));

            // settings: the my-info page shows the version and closes by its button
            Ui.Press(menu.GetComponentsInChildren<Text>().Single(t => t.text == "设置").GetComponentInParent<Button>());
            GameObject info = GalbevelUIManager.Instance.GetGameObjectByName(PathConst.MyInfoUI);
            Assert.Equal("优选VR客户端版本号：V" + UpdateVersionUI.m_CurVerNum, Get<Text>(info.GetComponent<MyInfoUI>(), "m_pVersionText").text);
            Ui.Press(Get<Button>(info.GetComponent<MyInfoUI>(), "m_CloseButton"));
            Frames(1);
            Assert.False(info);
            // the about page by its back button, the feedback page by its close
            Choose(menu, "关于应用");
            GameObject about = GalbevelUIManager.Instance.GetGameObjectByName(PathConst.AboutUsUI);
            Ui.Press(about.GetComponent<mui_AboutMiaoZaiMaiApp_Info>().backButton);
            Frames(1);
            Assert.False(about);
            Choose(menu, "意见反馈");
            GameObject feedback = GalbevelUIManager.Instance.GetGameObjectByName(PathConst.FeedbackUIPrefab);
            Ui.Press(feedback.transform.Find("CloseButton").GetComponent<Button>());
            Frames(1);
            Assert.False(feedback);

            Choose(menu, "清除缓存");
            Assert.Equal(0, Caching.spaceOccupied);
            GalbevelNotice shown = Object.FindObjectsOfType<GalbevelNotice>().Single();   // shown for a second
            Assert.StartsWith("已经清除缓存", Get<Text>(shown, "m_pNoticeText").text);
            Assert.Equal(-1, menu.currentlySelected);

            // sign out: the main scene's login page, no session
            Choose(menu, "退出登陆");
            Frames(1);
            Assert.Equal("empty", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(UIManager.instance.LogInPage.activeInHierarchy);
            Assert.Null(LoginUI.userData);
            Assert.Null(AutoInterface.token);
        }

        [Fact]
        public void DecorationSavesTheUsersPlanThenOpensItIn3D()
        {
            string id = AutoInterface.AddHouseType(new JsonHouseType { name = "我的户型", house_2Djson = "{}" });
            PaintHouseDataLoader.m_pJsonHouseType = AutoInterface.GetHouseTypeInfo(id);
            Toolbar(SceneState.Edit);
            GalbevelDraw2DManage.CreateBlue(House.PlanJson);

            // the editor's decoration button, enabled once the plan has rooms
            Button button = Object.FindObjectOfType<DecorationButtonState>().GetComponent<Button>();
            PelteVio.PelteVio.SendEvent(ConstEventName.CanDecoration, true);
            Click(button);
            var box = Object.FindObjectsOfType<GalbeZo.UIView.MessageBoxView>().Single();
            Assert.Equal("进入3D装修之前，保存修改的户型数据么？", box.txtMessage.text);

            string drawn = GalbevelDraw2DManage.GetBlueDataJson();
            Click(box.btnOK);   // save first (HouseDesignManager.OverwriteSaveBeforeDecroration)
            RunUntil(() => HouseDesignManager.instance.house_id == id, "decoration");
            string saved = AutoInterface.GetHouseTypeInfo(id).house_2Djson;
            Assert.Equal(drawn, saved);
            Assert.Equal(saved, Create3DHouse.blueJson);
            Assert.Equal(id, HouseDesignManager.instance.house_id);
            Assert.Equal(id, HouseDesignManager.instance.CurrentHouseDesignContent.jsonSampleHouse.from_id);
            Frames(1);
            Assert.Equal("empty", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
