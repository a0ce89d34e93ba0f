// Job (c): a plan JSON loaded into the editor (GalbevelDraw2DManage.CreateBlue) and the canvas cleared (ClearAll).
using System.Linq;
using PelteVio.DrawBlue;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoadClearTests : EngineRun
    {
        public LoadClearTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); }

        [Fact]
        public void PlanLoadsIntoEditorAndClears()
        {
            GalbevelDraw2DManage.CreateBlue(House.PlanJson);
            Frames(1);

            Assert.Equal(4, GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint.Count);
            Assert.Equal(4, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);
            Assert.Single(GalbevelDraw2DManage.s_szGalbevelDraw2DRoom);
            Assert.Single(GalbevelDraw2DManage.s_szGalbevelDrawStructural);
            Assert.Equal(12f, GalbevelDraw2DManage.s_szGalbevelDraw2DRoom[0].GetArea(), 2);
            // the plan read back holds what was loaded (a wall without openings lists none: null)
            DataBlue back = GalbevelDraw2DManage.GetBlueData();
            DataDoor door = Assert.Single(back.m_szWall.Where(w => w.m_szDataDoor != null).SelectMany(w => w.m_szDataDoor));
            Assert.Equal(0.9f, door.GetWidth(), 3);
            Assert.Single(back.m_szWall.Where(w => w.m_szDataWindow != null).SelectMany(w => w.m_szDataWindow));

            GalbevelDraw2DManage.ClearAll();
            Frames(1);
            Assert.Empty(GalbevelDraw2DManage.s_szGalbevelDraw2DWall);
            Assert.Empty(GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint);
            Assert.Empty(GalbevelDraw2DManage.s_szGalbevelDraw2DRoom);
            Assert.Empty(GalbevelDraw2DManage.s_szGalbevelDrawStructural);
            Assert.Empty(Object.FindObjectsOfType<GalbevelDraw2DWall>());
            Assert.Empty(Object.FindObjectsOfType<GalbevelDraw2DWallPoint>());
        }

        [Fact]
        public void PlanWithAPointNoWallUsesSavesItsWallsOnTheirPoints()
        {
            // a point no wall uses listed first: the walls' indices move up by one
            string json = House.PlanJson.Replace("\"m_szPoint\":[", "\"m_szPoint\":[{\"x\":6.0,\"y\":6.0},");
            for (int i = 3; i >= 0; i--)
                json = json.Replace("Index\":" + i + ",", "Index\":" + (i + 1) + ",");
            GalbevelDraw2DManage.CreateBlue(json);
            Assert.Equal(5, GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint.Count);

            string saved = GalbevelDraw2DManage.GetBlueDataJson();
            GalbevelDraw2DManage.ClearAll();
            GalbevelDraw2DManage.CreateBlue(saved);
            Assert.Equal(4, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);
            Assert.Contains(GalbevelDraw2DManage.s_szGalbevelDraw2DWall, w => w.m_pStartPoint.GetPostion() == new Vector2(0, 0) && w.m_pEndPoint.GetPostion() == new Vector2(4, 0));
            Assert.Single(GalbevelDraw2DManage.s_szGalbevelDraw2DRoom);
            Assert.Equal(12f, GalbevelDraw2DManage.s_szGalbevelDraw2DRoom[0].GetArea(), 2);
        }
    }
}
