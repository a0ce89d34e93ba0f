// Job: the wall and room pop-ups: a wall made a low wall and its height typed; a room given a name of its own. The engine stand-in's UI raycast knows
// screen canvases only and does not hit the plan's objects, so the pop-up is opened as the wall's click handler
// opens it (MiaoDraw2DWallEvent / MiaoDraw2DRoomEvent.OnPointerClick). (Mended: a low wall kept 2.8 m whatever was typed.)
using System.Linq;
using PelteVio.DrawBlue;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PopUpTests : EngineRun
    {
        public PopUpTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); }

        [Fact]
        public void LowWallTakesTheTypedHeightAndRoomItsName()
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

            MiaoDraw2DRoom room = GalbevelDraw2DManage.s_szGalbevelDraw2DRoom[0];
            GalbevelDrawEditorExtension.ShowEditorMenu(room);
            Frames(1);
            DropdownSetting names = Object.FindObjectOfType<RoomInfoEditor>().GetComponentInChildren<DropdownSetting>();
            Tests.UI.Ui.Click(names.GetComponentsInChildren<Button>().Single(b => b.name == "m_customPanel"));
            names.m_rInputFiled.text = "书房";
            Tests.UI.Ui.Click(names.GetComponentsInChildren<Button>().Single(b => b.name == "m_affirmCus"));
            Assert.Equal("书房", room.GetRoomName());
            Assert.Equal("书房", GalbevelDraw2DManage.GetBlueData().m_szRoom[0].m_sName);
        }
    }
}
