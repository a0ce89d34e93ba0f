// Job: the tape measure: in measurement mode a click, the mouse to a second point, a click: the line shows the
// distance in millimetres.
using PelteVio.DrawBlue;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TapeTests : EngineRun
    {
        public TapeTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); }

        [Fact]
        public void TapeMeasuresBetweenTwoClicks()
        {
            GalbevelDraw2DManage.SetModeSum(ModeSum.measurement);  // the toolbar's tape button
            EditorScene.Click(new Vector2(-1, 0.5f));
            Input.mousePosition = EditorScene.ScreenOf(new Vector2(1.5f, 0.5f));
            Frames(2);
            EditorScene.Click(new Vector2(1.5f, 0.5f));
            Assert.Equal(2.5f, MiaoDrawToolMeasurement.instance.GetLen(), 3);
            Assert.Equal("2500mm", MiaoDrawToolMeasurement.instance.GetComponentInChildren<Text>(true).text);
        }
    }
}
