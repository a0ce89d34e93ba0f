// The first-use guide of the view screens (UserGuideManager with the steps of the root folder): on a first
// visit of this version, the plan panel (MCtrlSearchSampleFromHouse) shows the guide step at its decoration button;
// the step's click ends the view guide (stored as seen in this version, its panels gone) and opens the plan in the
// 3D design scene; later visits show no guide. A search shows its step at the first plan found (which opens that
// plan) or, finding none, at the "draw a plan" button (which opens the editor); the design's steps lead from the mall
// through dragging and turning to the last, whose button ends the design's guide.
using System.Reflection;
using ElraNix;
using MelviVex;
using MelviVex._jsonData;
using PelteVio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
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

        static GameObject Step(string name)
        {
            Until(() => GalbevelUIManager.Instance.GetGameObjectByName(name) != null);
            GameObject step = GalbevelUIManager.Instance.GetGameObjectByName(name);
            Assert.Same(GalbevelUIManager.Instance.GetGameObjectByName("UserGuideParent_ViewUI").transform, step.transform.parent);
            Frames(1);   // its script starts
            return step;
        }
        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o); }

        [Fact]
        public void ASearchWithResultsGuidesToTheFirstPlanAndOneWithoutToDrawingOne()
        {
            GuideNotSeen("UseGuide_ViewUI");
            // the search screen, opened through the title bar, its result screen shown with it
            GameObject screen = TitleBar.Open(PathConst.SearchUIPrefab);
            var search = screen.GetComponentInChildren<HouseSearchResultManager>(true);
            Frames(1);
            SearchSampleRoomsTests.Click(Field<Button>(search, "mSearchButton"));
            GameObject select = Step(PathConst.UserGuideUI4);
            var first = Field<System.Collections.Generic.List<UIInterface>>(search, "uis")[0];
            Assert.Equal(first.transform.position, select.transform.position);
            SearchSampleRoomsTests.Click(select.GetComponent<Button>());   // opens the first plan's panel
            Assert.False(select.activeSelf);
            Assert.NotNull(GalbevelUIManager.Instance.GetGameObjectByName(PathConst.SearchSampleHouseByIdPrefab));

            // nothing found: the step at the "draw a plan" button, whose click ends the guide and opens the editor
            Field<Text>(search, "mKeywordText").text = "没有的小区";
            SearchSampleRoomsTests.Click(Field<Button>(search, "mSearchButton"));
            GameObject paint = Step(PathConst.UserGuideUI5);
            SearchSampleRoomsTests.Click(paint.GetComponent<Button>());
            Assert.False(UserGuideManager.NeedUserGuide_ViewUI());
            Until(() => SceneManager.GetActiveScene().name == "PaintHouse3");
        }

        [Fact]
        public void TheDesignsGuideStepsLeadFromTheMallToTheEnd()
        {
            GuideNotSeen("UseGuide_DesignUI");
            var plan = new JsonHouseType { id = "11", house_2Djson = House.PlanJson };
            // opened during a frame, as a click on the design button reaches it
            Engine.Schedule(Time.time, () => HouseDesignManager.instance.LoadScene(ElraNix.DataNotConfuser.HouseDesignContent.GetHouseDesignContent(plan), 1));
            string[] steps = { PathConst.UserGuideUI8, PathConst.UserGuideUI9, PathConst.UserGuideUI10 };
            foreach (string name in steps)
            {
                GameObject step = Step(name);
                SearchSampleRoomsTests.Click(step.transform.Find("knowButton").GetComponent<Button>());
            }
            GameObject over = Step(PathConst.UserGuideUI11);
            Assert.Null(GalbevelUIManager.Instance.GetGameObjectByName(PathConst.UserGuideUI10));   // one step at a time
            SearchSampleRoomsTests.Click(over.GetComponent<UserGuide_OverUserGuide>().ImmediatelyDecorateButton);
            Assert.False(UserGuideManager.NeedUserGuide_3DDesign());
            Assert.Null(GalbevelUIManager.Instance.GetGameObjectByName(PathConst.UserGuideUI11));
        }
    }
}
