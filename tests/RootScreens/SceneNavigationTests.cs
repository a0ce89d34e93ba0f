// The scene manager's paths to the plan editor and back (the 3D paths are in tests/House): the plan panel's
// draw button hands the plan to the editor's scene (PaintHouseDataLoader's static hand-off +
// GotoPaintHouseSceneFromView(OverWrite)), where the loader puts it on the canvas as the first undo step; the
// editor's back (PaintHouseDataLoader.GoBackToPreScene) returns to the main scene in view mode with the history
// dropped. A new plan (GotoPaintHouseSceneFromView(New), the search result's "draw a plan" button) opens an empty
// canvas whatever an earlier edit left, with the editor's first-use guide on a first visit of this version only;
// the main screen's mode (VRRoomMainUI2, which the guides' exit reads) follows the editor and the way back.
using System.Collections.Generic;
using MelviVex;
using MelviVex._jsonData;
using PelteVio;
using PelteVio.DrawBlue;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class SceneNavigationTests : RootRun
    {
        readonly List<ElraNix.InterfaceMode> modes = new List<ElraNix.InterfaceMode>();
        void OnMode(object mode) { modes.Add((ElraNix.InterfaceMode)mode); }
        public SceneNavigationTests() { PelteVio.PelteVio.RegisterEvent(ConstEventName.ChangeViewMode, OnMode); }
        public override void Dispose() { PelteVio.PelteVio.UnregisterEvent(ConstEventName.ChangeViewMode, OnMode); base.Dispose(); }

        static int Snapshots()
        {
            var previous = (List<string>)typeof(HistoryManager).GetField("previous", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(HistoryManager.Instance);
            return previous == null ? 0 : previous.Count;
        }
        static void UntilScene(string name) { Until(() => SceneManager.GetActiveScene().name == name && Engine.s_pendingScene == null); Frames(2); }

        [Fact]
        public void DrawButtonOpensThePlanInTheEditorAndBackReturnsToTheViewScene()
        {
            AutoInterface.UpdateJsonHouseType("11", new JsonHouseType { house_2Djson = House.PlanJson });
            Mui_FamilySearch panel = SearchSampleRoomsTests.Open("11", 2);
            Assert.Equal("修改户型", panel.datas.drawingHouseTypeButton.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);

            SearchSampleRoomsTests.Click(panel.datas.drawingHouseTypeButton);
            UntilScene("PaintHouse3");
            Assert.Equal(ElraNix.InterfaceMode.PaintMode, modes[modes.Count - 1]);
            Assert.Equal("11", PaintHouseDataLoader.m_pJsonHouseType.id);
            Assert.Equal(4, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);
            Assert.Single(GalbevelDraw2DManage.s_szGalbevelDraw2DRoom);
            Assert.Equal(ModeSum.editor, GalbevelDraw2DManage.modeSum);
            // the loaded plan is the one snapshot: nothing to undo yet
            Assert.Equal(1, Snapshots());

            PaintHouseDataLoader.GoBackToPreScene();
            UntilScene("empty");
            Assert.Equal(ElraNix.InterfaceMode.ViewMode, modes[modes.Count - 1]);
            Assert.Equal(0, Snapshots());
        }

        [Fact]
        public void NewPlanOpensAnEmptyEditorWithItsGuideOnAFirstVisitOnly()
        {
            // an earlier edit left its plan in the hand-off
            PaintHouseDataLoader.PaintHouseData = House.PlanJson;
            PaintHouseDataLoader.m_pJsonHouseType = new JsonHouseType { id = "11" };
            GuideNotSeen("UseGuide_PaintUI");
            GalbevelSceneManager.GotoPaintHouseSceneFromView(SceneState.New);
            UntilScene("PaintHouse3");
            Assert.Null(PaintHouseDataLoader.PaintHouseData);
            Assert.Null(PaintHouseDataLoader.m_pJsonHouseType);
            Assert.Empty(GalbevelDraw2DManage.s_szGalbevelDraw2DWall);
            GameObject guide = GalbevelUIManager.Instance.GetGameObjectByName("UserGuidePaintUI_Canvas");
            Assert.NotNull(guide);
            // the main screen follows the mode, so the guide's exit records the editor's guide
            Assert.Equal(ElraNix.InterfaceMode.PaintMode, ElraNix.VRRoomMainUI2.instance.MInterfaceMode);
            SearchSampleRoomsTests.Click(guide.GetComponent<UserGuide_ExitGuide>().exitButton);
            Assert.Null(GalbevelUIManager.Instance.GetGameObjectByName("UserGuidePaintUI_Canvas"));
            Assert.Equal(ElraNix.UpdateVersionUI.m_CurVerNum, PlayerPrefs.GetString("UseGuide_PaintUI"));

            // seen in this version: no guide
            PaintHouseDataLoader.GoBackToPreScene();
            UntilScene("empty");
            Assert.Equal(ElraNix.InterfaceMode.ViewMode, ElraNix.VRRoomMainUI2.instance.MInterfaceMode);
            GalbevelSceneManager.GotoPaintHouseSceneFromView(SceneState.New);
            UntilScene("PaintHouse3");
            Assert.Null(GalbevelUIManager.Instance.GetGameObjectByName("UserGuidePaintUI_Canvas"));
        }
    }
}
