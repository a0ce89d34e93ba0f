// Job: the tape measure and the ruler. The tape: in measurement mode a click, the mouse to a second point, a click:
// the line shows the distance in millimetres. The ruler: over a reference picture (loaded through the Windows file
// dialog, which this platform lacks, so the test starts where a loaded picture leaves the ruler) a line drawn the
// same way opens the scale pop-up; the length typed there scales the picture.
using PelteVio.DrawBlue;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TapeRulerTests : EngineRun
    {
        public TapeRulerTests() { EditorScene.Build(); GalbevelDraw2DManage.ClearAll(); }

        [Fact]
        public void TapeMeasuresAndRulerScalesThePicture()
        {
            EditorScene.Press("MeasurementButton");                // the toolbar's tape button
            EditorScene.Click(new Vector2(-1, 0.5f));
            Input.mousePosition = EditorScene.ScreenOf(new Vector2(1.5f, 0.5f));
            Frames(2);
            EditorScene.Click(new Vector2(1.5f, 0.5f));
            Assert.Equal(2.5f, MiaoDrawToolMeasurement.instance.GetLen(), 3);
            Assert.Equal("2500mm", MiaoDrawToolMeasurement.instance.GetComponentInChildren<Text>(true).text);

            GalbevelDraw2DManage.SetModeSum(ModeSum.reuler);       // the toolbar's ruler button
            GalbevelDraw2DManage.modeRuler = ModeReuler.copyok;     // a picture loaded
            EditorScene.Click(new Vector2(-1, -0.5f));
            Input.mousePosition = EditorScene.ScreenOf(new Vector2(1, -0.5f));
            Frames(2);
            EditorScene.Click(new Vector2(1, -0.5f));
            var scale = Object.FindObjectOfType<PelteVio.DrawBlue.UI.UIGalbevelDrawToolRulerSet>();
            UI.Ui.Press(scale.m_pInputSize);
            scale.m_pInputSize.text = "3000";                       // typed: the line is 3 m
            UI.Ui.Press(scale.transform.Find("Buttons/OK"));
            Assert.Equal(1.5f, GalbevelDrawToolRulerPicture.instance.GetScale().x, 3);
            Assert.Equal(4.5f, GalbevelDraw2DCameraManage.instance.GetSize(), 3);   // the view widened with it: the picture shows as before
            Assert.Equal(ModeSum.editor, GalbevelDraw2DManage.modeSum);
        }
    }
}
