// Rules the drawing rests on: chained walls in wall mode, the snap that closes a loop on its first point, the
// right click that drops the unfinished segment, a wall started on or crossing another that splits it (the pieces
// keep its thickness, type, height and door), and a malformed plan that leaves the canvas as it was.
using System.Linq;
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
        public void AWallStartedOnOrCrossingAnotherSplitsItKeepingItsMakeAndDoor()
        {
            EditorScene.DrawRoom(new Vector2(-3, -1.5f), new Vector2(2, 1.5f));
            EditorScene.Drag(EditorScene.ScreenOf("SingleDoorIconButton"), new Vector2(-2, -1.5f));   // a door onto the bottom wall
            GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
            EditorScene.Click(new Vector2(0.5f, -1.5f));            // on the bottom wall: made a 0.3 m thick low wall, 1.1 m high
            Frames(1);
            PaintWallInfoEditor popUp = Object.FindObjectOfType<PaintWallInfoEditor>();
            Tests.UI.Ui.Press(popUp.GetComponentsInChildren<UnityEngine.UI.Toggle>().Single(t => t.name == "m_pLowWallToggle"));
            foreach (var (bind, text) in new[] { ("m_widthBind", "0.3"), ("m_heightBind", "1.1") })
            {
                UnityEngine.UI.InputField field = popUp.GetComponentsInChildren<SliderInputBind>().Single(b => b.name == bind).m_pInputField;
                Tests.UI.Ui.Press(field);
                field.text = text;
                field.DeactivateInputField();
            }
            EditorScene.Press("PaintWallIconButton");              // a wall from the bottom wall's middle, down
            EditorScene.Click(new Vector2(0, -1.5f));
            MoveAndClick(new Vector2(0, -3));
            MoveAndClick(new Vector2(1, -3), 1);
            EditorScene.Click(new Vector2(-1, -0.5f));              // a wall across it, down
            MoveAndClick(new Vector2(-1, -2.5f));
            MoveAndClick(new Vector2(-0.5f, -2.5f), 1);

            DataBlue blue = GalbevelDraw2DManage.GetBlueData();
            var halves = blue.m_szWall.Where(w => blue.m_szPoint[w.m_nStartIndex].y == -1.5f && blue.m_szPoint[w.m_nEndIndex].y == -1.5f).ToList();
            Assert.Equal(3, halves.Count);
            Assert.All(halves, w => { Assert.Equal(DataWall.wallType.parapet, w.m_vWallType); Assert.Equal(0.3f, w.m_fThickness, 3); Assert.Equal(1.1f, w.m_fHeight, 3); });
            Assert.Equal(0.8f, Assert.Single(halves.Where(w => w.m_szDataDoor != null).SelectMany(w => w.m_szDataDoor)).GetWidth(), 3);
            Assert.Single(Object.FindObjectsOfType<GalbevelDraw2DDoor>());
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
