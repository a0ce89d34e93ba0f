// Job (a): a room drawn in the editor's room mode with two clicks through the event system, its plan JSON read
// back (GalbevelDraw2DManage.GetBlueDataJson) and imported as a 3D house document; a right click back to editor
// mode clears the room button's mark.
using System.Linq;
using EvteRex;
using EvteRex.Documents.Importer;
using PelteVio.DrawBlue;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DrawRoomTests : EngineRun
    {
        public DrawRoomTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); }

        [Fact]
        public void RoomDrawnWithTwoClicksBecomesHouse()
        {
            EditorScene.DrawRoom(new Vector2(-2, -1.5f), new Vector2(2, 1.5f));

            Assert.Equal(new[] { 3f, 3f, 4f, 4f }, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Select(w => (float)System.Math.Round(w.GetLength(), 3)).OrderBy(l => l));
            Assert.Single(GalbevelDraw2DManage.s_szGalbevelDraw2DRoom);
            Assert.Equal(12f, GalbevelDraw2DManage.s_szGalbevelDraw2DRoom[0].GetArea(), 2);

            string json = GalbevelDraw2DManage.GetBlueDataJson();
            DataBlue blue = LitJson.JsonMapper.ToObject<DataBlue>(json);
            Assert.Equal(4, blue.m_szPoint.Count);
            Assert.Contains(blue.m_szPoint, p => p.x == -2f && p.y == -1.5f);
            Assert.Contains(blue.m_szPoint, p => p.x == 2f && p.y == 1.5f);
            Assert.Equal(4, blue.m_szWall.Count);
            Assert.Single(blue.m_szRoom);

            SampleHouseDocument doc = SampleHouseDocumentImporter_GalbevelDraw2DData.ImportFromJsonString(json);
            Assert.Equal(4, doc.listSingleWall.Count);
            Assert.Single(doc.listFloor);
            Assert.Equal(4, doc.listFloor[0].Shape.Points.Count);
        }

        [Fact]
        public void RightClickBackToEditorModeClearsTheRoomButtonsMark()
        {
            EditorScene.DrawRoom(new Vector2(-2, -1.5f), new Vector2(2, 1.5f));
            var mark = GameObject.Find("PaintHouseIconButton").GetComponent<UnityEngine.UI.Outline>();
            Assert.True(mark.enabled);
            EditorScene.Click(new Vector2(1, -1), 1);               // right click: back to editor mode

            Assert.Equal(ModeSum.editor, GalbevelDraw2DManage.modeSum);
            Assert.False(mark.enabled);
        }

        [Fact]
        public void PressAtTheScreensMiddleReachesThePlan()
        {
            EditorScene.DrawRoom(new Vector2(0.2f, 0.15f), new Vector2(2, 1.5f));   // a corner where no toolbar part lies

            Assert.Single(GalbevelDraw2DManage.s_szGalbevelDraw2DRoom);
            Assert.Contains(GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint, p => p.GetPostion() == new Vector2(0.2f, 0.15f));
        }
    }
}
