// A colour entered with the colour field's sliders; the slider, which keeps a value set before its range is widened;
// the quit dialog that Escape opens.
using TorlaDex.Components;
using TorlaDex.Components.Complex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests.UI
{
    /// <summary>
    /// Each test builds its objects under an inactive root and activates it only after every field
    /// is wired, so the components wake with their references already set.
    /// </summary>
    public class ColourAndQuitTests : EngineRun
    {
        /// <summary>
        /// Both the inner Slider's maxValue and the wrapper's MaxValue are set to 255, so a colour
        /// channel of 1 maps to slider value 255 and 0.5 maps to 127.5.
        /// </summary>
        static GalbevelUISlider Slider255(string name, Transform parent)
        {
            var s = Ui.Add<GalbevelUISlider>(name, parent);
            s.sliderView = Ui.Add<Slider>("Slider", s.transform);
            s.sliderView.maxValue = 255;
            s.MaxValue = 255;
            return s;
        }

        static GalbevelUIColorInputField ColourField()
        {
            GameObject root = Ui.Root("colour");
            var f = root.AddComponent<GalbevelUIColorInputField>();
            f.text_rgba = Ui.Add<Text>("text_rgba", root.transform);
            f.image_rgba = Ui.Add<Image>("image_rgba", root.transform);
            f.button_arrow = Ui.Button("arrow", root.transform);
            f.panel_dropdown_view = Ui.Panel("dropdown", root.transform);
            f.slider_R = Slider255("R", f.panel_dropdown_view.transform);
            f.slider_G = Slider255("G", f.panel_dropdown_view.transform);
            f.slider_B = Slider255("B", f.panel_dropdown_view.transform);
            f.slider_A = Slider255("A", f.panel_dropdown_view.transform);
            // Activation comes last, so the field's components wake only now, with all four
            // sliders and the dropdown panel assigned.
            root.SetActive(true);
            return f;
        }

        [Fact]
        public void ColourFollowsTheSlidersAndTheArrowOpensThem()
        {
            var f = ColourField();
            Assert.Equal(255f, f.slider_G.sliderView.value);
            Ui.Click(f.button_arrow);
            Assert.Equal(PanelDisplayStatus.Shown, f.panel_dropdown_view.DisplayStatus);
            // Slider values are divided by 255: 51 gives 0.2 and 102 gives 0.4, while G and B keep
            // their starting 255, which gives 1.
            f.slider_R.sliderView.value = 51;
            f.slider_A.sliderView.value = 102;
            Assert.Equal(new Color(0.2f, 1f, 1f, 0.4f), f.Color);
            Assert.Equal("RGBA(0.200, 1.000, 1.000, 0.400)", f.text_rgba.text);
            Assert.Equal(f.Color, f.image_rgba.color);
            // Setting Color works the other way, writing each channel times 255 into its slider:
            // green 0.5 becomes 127.5 and red 0 becomes 0.
            f.Color = new Color(0, 0.5f, 1, 1);
            Assert.Equal(127.5f, f.slider_G.sliderView.value);
            Assert.Equal(0.0, f.slider_R.CurrentValue);
            // A second click on the same arrow toggles the panel back to hidden.
            Ui.Click(f.button_arrow);
            Assert.Equal(PanelDisplayStatus.Hidden, f.panel_dropdown_view.DisplayStatus);
        }

        [Fact]
        public void SliderKeepsAValueSetBeforeItsRangeIsWidened()
        {
            GameObject root = Ui.Root("slider");
            GalbevelUISlider s = Slider255("S", root.transform);
            root.SetActive(true);
            // The value 300 is set while the range still ends at 255; the assertions expect it to
            // be neither clamped nor lost once MaxValue grows to 400.
            s.CurrentValue = 300;
            s.MaxValue = 400;
            Assert.Equal(300.0, s.CurrentValue);
            Assert.Equal(300f, s.sliderView.value);
        }

        /// <summary>
        /// The quit button gets an Image on its own object to serve as a click target. An
        /// EventSystem with a StandaloneInputModule is created so that mouse input can reach the
        /// UI, and one frame runs after activation before the dialog is returned.
        /// </summary>
        static (MiaoUIQuitView view, GalbevelUIButton quit) QuitDialog()
        {
            GameObject canvas = Ui.Root("Canvas");
            canvas.AddComponent<Canvas>();
            var view = canvas.AddComponent<MiaoUIQuitView>();
            view.quitbutton = Ui.Button("quit", canvas.transform, "退出");
            view.quitbutton.gameObject.AddComponent<Image>();
            var es = new GameObject("EventSystem", typeof(EventSystem), typeof(StandaloneInputModule));
            canvas.SetActive(true);
            Frames(1);
            return (view, view.quitbutton);
        }

        /// <summary>
        /// The pointer is moved first, and then Tap presses and releases the left button over two
        /// frames.
        /// </summary>
        static void ClickAt(Vector2 screen)
        {
            Input.mousePosition = screen;
            Ui.Tap(KeyCode.Mouse0);
        }

        [Fact]
        public void EscapeOpensTheQuitDialogAndItsButtonQuits()
        {
            var (view, quit) = QuitDialog();
            // An alpha of 0 marks the dialog as hidden until Escape is tapped, which raises it to
            // 1.
            Assert.Equal(0f, view.CanvasGroup.alpha);
            Ui.Tap(KeyCode.Escape);
            Assert.Equal(1f, view.CanvasGroup.alpha);
            ClickAt(quit.GlobalPosition);
            Assert.True(Engine.s_quitRequested);
        }

        /// <summary>
        /// This is the same click as in the test above, but without Escape first, so the dialog is
        /// still at alpha 0 and the click must not request quitting.
        /// </summary>
        [Fact]
        public void TheHiddenQuitDialogTakesNoClicks()
        {
            var (view, quit) = QuitDialog();
            ClickAt(quit.GlobalPosition);
            Assert.False(Engine.s_quitRequested);
        }
    }
}
