// The plan view in editor mode: a left drag on the plan pans the camera with the plan under the mouse, the wheel
// zooms about the point under the mouse.
using PelteVio.DrawBlue;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ViewTests : EngineRun
    {
        public ViewTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); GalbevelDraw2DManage.SetModeSum(ModeSum.editor); }

        [Fact]
        public void DragPansAndWheelZoomsAboutTheMouse()
        {
            Input.mousePosition = EditorScene.ScreenOf(new Vector2(1, 0));
            Frames(1);
            Input.SetKey(KeyCode.Mouse0, true); Frames(1);
            for (int i = 1; i <= 4; i++) { Input.mousePosition = EditorScene.ScreenOf(new Vector2(1 + i * 0.25f, 0.5f * i / 4)); Frames(1); }
            Input.SetKey(KeyCode.Mouse0, false); Frames(1);
            Vector2 cam = GalbevelDraw2DCameraManage.instance.GetPostion();
            Assert.Equal(-1f, cam.x, 3);                            // the plan moved 1 m right and 0.5 m up with the mouse
            Assert.Equal(-0.5f, cam.y, 3);

            GalbevelDraw2DCameraManage.instance.SetPostion(Vector2.zero);
            Input.mousePosition = EditorScene.ScreenOf(new Vector2(1, 0));
            Input.SetAxis("Mouse ScrollWheel", 0.5f);               // one step is held to 0.1, doubled
            Frames(1);
            Input.SetAxis("Mouse ScrollWheel", 0);
            Assert.Equal(2.8f, GalbevelDraw2DCameraManage.instance.GetSize(), 3);
            Assert.Equal(1f - 2.8f / 3f, GalbevelDraw2DCameraManage.instance.GetPostion().x, 3);
        }
    }
}
