// Jobs 29 and 25: the design screen's left sidebar. mctrl_leftsidebar starts on the show-flat tab and fills it;
// its tab buttons switch between the mall (which then loads its catalogue) and the show-flats; the user guide's
// event fixes the sidebar open on the mall. mui_leftsidebar, once not fixed, slides out of the way when the pointer
// leaves it and back when the pointer comes over its detector strip.
using System.Linq;
using Tests.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests.Mall
{
    public class SidebarTests : MallRun
    {
        [Fact]
        public void StartsOnTheShowFlatsAndTheTabsSwitchToTheMallAndBack()
        {
            StartMain();
            Sidebar s = MallUi.Build();
            Until(() => s.HouseTiles.Any(t => t.text_tooltip.text == "现代两室   86㎡  "), "show-flats filled at start");
            Assert.True(s.ShowFlats.gameObject.activeSelf);
            Assert.False(s.Mall.gameObject.activeSelf);
            Assert.Equal(Color.white, s.View.galbevel_yangbanjian_Button.textView.color);

            Ui.Click(s.View.galbevel_mallButton);
            Assert.True(s.Mall.gameObject.activeSelf);
            Assert.False(s.ShowFlats.gameObject.activeSelf);
            Assert.Equal(Color.white, s.View.galbevel_mallButton.textView.color);
            Assert.NotEqual(Color.white, s.View.galbevel_yangbanjian_Button.textView.color);
            Until(() => s.Mall.galbevelUITreeView_catalog.content.transform.childCount > 0, "mall catalogue loaded");

            Ui.Click(s.View.galbevel_yangbanjian_Button);
            Assert.True(s.ShowFlats.gameObject.activeSelf);
            Assert.False(s.Mall.gameObject.activeSelf);
        }

        [Fact]
        public void TheUserGuideFixesItOnTheMallAndOnceReleasedItSlidesOutAndBackOnHover()
        {
            Input.mousePosition = new Vector3(1800, 1000, 0);   // the pointer off the sidebar (at the screen's left edge)
            StartMain();
            Sidebar s = MallUi.Build();
            Frames(2);
            PelteVio.PelteVio.SendEvent("UserGuide_EnterDesignUI", true);
            Assert.True(s.View.FixedPosition);
            Assert.True(s.Mall.gameObject.activeSelf);
            Until(() => s.Mall.galbevelUITreeView_catalog.content.transform.childCount > 0, "mall opened by the guide");

            PelteVio.PelteVio.SendEvent("UserGuide_EnterDesignUI", false);
            Assert.False(s.View.FixedPosition);
            Seconds(0.5f);
            Assert.Equal(-s.View.LocalRect.width, s.View.LocalPosition.x, 3);

            // the pointer comes over the detector strip: it slides back in; it leaves for empty screen: out again
            ExecuteEvents.Execute(s.View.detector.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
            Seconds(0.5f);
            Assert.Equal(0f, s.View.LocalPosition.x, 3);
            Input.mousePosition = new Vector3(1800, 1000, 0);
            ExecuteEvents.Execute(s.View.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerExitHandler);
            Seconds(0.5f);
            Assert.Equal(-s.View.LocalRect.width, s.View.LocalPosition.x, 3);

            // fixed again by the guide, it stays in whatever the pointer does
            PelteVio.PelteVio.SendEvent("UserGuide_EnterDesignUI", true);
            Seconds(0.5f);
            ExecuteEvents.Execute(s.View.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerExitHandler);
            Seconds(0.5f);
            Assert.Equal(0f, s.View.LocalPosition.x, 3);
        }
    }
}
