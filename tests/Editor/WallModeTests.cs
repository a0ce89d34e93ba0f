// Rules the drawing rests on: chained walls in wall mode, the snap that closes a loop on its first point, the
// right click that drops the unfinished segment, and a malformed plan that leaves the canvas as it was.
using PelteVio.DrawBlue;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WallModeTests : EngineRun
    {
        public WallModeTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); }

        static void MoveAndClick(Vector2 plan, int button = 0)
        {
            Input.mousePosition = EditorScene.ScreenOf(plan);
            Frames(2);
            EditorScene.Click(plan, button);
        }

        [Fact]
        public void ChainedWallsCloseOnFirstPointAndRightClickDropsTheOpenSegment()
        {
            EditorScene.Press("PaintWallIconButton");              // the toolbar's wall button
            // (away from the plan origin: a new wall's far end waits there until the mouse moves, and a first
            // press within the snap radius of it joins the two)
            EditorScene.Click(new Vector2(-1, -1));
            MoveAndClick(new Vector2(2, -1));
            MoveAndClick(new Vector2(2, 1));
            MoveAndClick(new Vector2(-0.96f, -0.97f));              // within the snap radius of the first point
            MoveAndClick(new Vector2(-2, 1), 1);                    // right click: the segment being drawn goes

            Assert.Equal(3, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);
            Assert.Equal(3, GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint.Count);
            Assert.Contains(GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint, p => p.GetPostion() == new Vector2(-1, -1));
            Assert.Single(GalbevelDraw2DManage.s_szGalbevelDraw2DRoom);
            Assert.Equal(3f, GalbevelDraw2DManage.s_szGalbevelDraw2DRoom[0].GetArea(), 2);
        }

        [Fact]
        public void MalformedPlanLeavesCanvas()
        {
            GalbevelDraw2DManage.CreateBlue(House.PlanJson);
            GalbevelDraw2DManage.CreateBlue("{\"m_szPoint\":[{\"x\":");
            Assert.Equal(4, GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count);
            Assert.Single(GalbevelDraw2DManage.s_szGalbevelDraw2DRoom);
        }
    }
}
