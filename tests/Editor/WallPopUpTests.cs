// Job: a wall's pop-up: the wall made a low wall and its height typed. The engine stand-in's UI raycast knows
// screen canvases only and does not hit the plan's objects, so the pop-up is opened as the wall's click handler
// opens it (MiaoDraw2DWallEvent.OnPointerClick). (Mended: a low wall kept 2.8 m whatever was typed.)
using System.Linq;
using PelteVio.DrawBlue;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class WallPopUpTests : EngineRun
    {
        public WallPopUpTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); }

        [Fact]
        public void LowWallTakesTheTypedHeight()
        {
            EditorScene.DrawRoom(new Vector2(-2, -1.5f), new Vector2(2, 1.5f));
            GalbevelDraw2DWall wall = GalbevelDraw2DManage.s_szGalbevelDraw2DWall[0];
            GalbevelDrawEditorExtension.ShowEditorMenu(wall);
            Frames(1);
            PaintWallInfoEditor popUp = Object.FindObjectOfType<PaintWallInfoEditor>();
            Toggle low = popUp.GetComponentsInChildren<Toggle>().Single(t => t.name == "m_pLowWallToggle");
            low.isOn = true;                                        // the "low wall" choice
            Assert.Equal(DataWall.wallType.parapet, wall.GetWallType());

            InputField height = popUp.GetComponentsInChildren<SliderInputBind>().Single(b => b.name == "m_heightBind").m_pInputField;
            height.text = "1.1";
            height.DeactivateInputField();                          // typing ends
            Assert.Equal(1.1f, wall.GetHight(), 3);
            DataBlue blue = GalbevelDraw2DManage.GetBlueData();
            Assert.Equal(1.1f, blue.m_szWall.Single(w => w.m_vWallType == DataWall.wallType.parapet).m_fHeight, 3);
        }
    }
}
