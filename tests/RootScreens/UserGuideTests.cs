// Job 41, the first-use guide of the view screens (UserGuideManager with the steps of the root folder): on a first
// visit of this version, the plan panel (MCtrlSearchSampleFromHouse) shows the guide step at its decoration button;
// the step's click ends the view guide (stored as seen in this version, its panels gone) and opens the plan in the
// 3D design scene; later visits show no guide.
using ElraNix;
using MelviVex;
using MelviVex._jsonData;
using PelteVio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class UserGuideTests : RootRun
    {
        [Fact]
        public void FirstVisitGuidesToDecorationWhoseClickEndsTheGuideAndOpensThePlanIn3D()
        {
            AutoInterface.UpdateJsonHouseType("11", new JsonHouseType { house_2Djson = House.PlanJson });
            GuideNotSeen("UseGuide_ViewUI");
            Mui_FamilySearch panel = SearchSampleRoomsTests.Open("11", 2);
            Until(() => GalbevelUIManager.Instance.GetGameObjectByName("PaintedHouse3D7") != null);
            GameObject step = GalbevelUIManager.Instance.GetGameObjectByName("PaintedHouse3D7");
            Assert.Same(GalbevelUIManager.Instance.GetGameObjectByName("UserGuideParent_ViewUI").transform, step.transform.parent);
            Assert.Equal(panel.datas.DecorationButton.transform.position, step.transform.position);

            SearchSampleRoomsTests.Click(step.GetComponent<UnityEngine.UI.Button>());
            Assert.Equal(UpdateVersionUI.m_CurVerNum, PlayerPrefs.GetString("UseGuide_ViewUI"));
            Assert.False(UserGuideManager.NeedUserGuide_ViewUI());
            Until(() => SceneManager.GetActiveScene().name == "empty" && Engine.s_pendingScene == null && Create3DHouse.blueJson == House.PlanJson);
            Assert.Equal(InterfaceMode.DesignMode, VRRoomMainUI2.instance.MInterfaceMode);
            Assert.Null(GalbevelUIManager.Instance.GetGameObjectByName("UserGuideParent_ViewUI"));
            Assert.Null(GalbevelUIManager.Instance.GetGameObjectByName("PaintedHouse3D7"));

            // a later visit: no guide
            GalbevelUIManager.Instance.LoadUI(PathConst.MainUI, CanvasType.normalUICanvas);
            SearchSampleRoomsTests.Open("11", 2);
            Frames(10);
            Assert.Null(GalbevelUIManager.Instance.GetGameObjectByName("PaintedHouse3D7"));
        }
    }
}
