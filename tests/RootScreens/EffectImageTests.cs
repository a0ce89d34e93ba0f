// An effect picture removed from the design screen's picture list (ImageList sends RemoveEffectImage with
// the picture's id) is taken out of the loaded design (HouseDesignManager.JsonImageList) and deleted from the
// sample room's album on the server by HouseDesignImageManager, which tells the user "删除成功！"; an id that is not
// one of the design's pictures deletes nothing. The design opened again lists its picture in the design page's sidebar.
using System.Linq;
using ElraNix;
using ElraNix.DataNotConfuser;
using GalbeZo.UIView;
using MelviVex;
using MelviVex._jsonData;
using PelteVio;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EffectImageTests : RootRun
    {
        static string[] Prompts() { return Object.FindObjectsOfType<PromptBoxView>().Select(p => p.txtMessage.text).ToArray(); }
        static bool InAlbum(string id)
        {
            JsonImage image;
            SampleHouseInterface.PhotoAlbum.query(out image, AutoInterface.GetToken(), id);
            return image != null && image.id == id;     // the client reads "no such item" as a null image
        }

        [Fact]
        public void RemovedPictureLeavesTheDesignAndTheAlbum()
        {
            JsonImage shot, other;
            Assert.True(AutoInterface.AddSampleHousePhoto("101", out shot, "placeholder/shot_s.png", "placeholder/shot.png"));
            Assert.True(AutoInterface.AddSampleHousePhoto("102", out other, "placeholder/other_s.png", "placeholder/other.png"));
            // the design opened as the favourites' "download" opens it, in the scene's holder of the house
            HouseDesignManager.instance.LoadScene(HouseDesignContent.GetHouseDesignContent(AutoInterface.GetHouseTypeInfo("11"), AutoInterface.GetSampleHouseInfo("101")), 3);
            Assert.Equal(new[] { "701", shot.id }, HouseDesignManager.instance.JsonImageList.Select(i => i.id));

            PelteVio.PelteVio.SendEvent(ConstEventName.RemoveEffectImage, shot.id);
            Until(() => Prompts().Contains("删除成功！"));
            Assert.False(InAlbum(shot.id));
            Assert.Equal(new[] { "701" }, HouseDesignManager.instance.JsonImageList.Select(i => i.id));

            // another room's picture is not the design's: nothing deleted
            PelteVio.PelteVio.SendEvent(ConstEventName.RemoveEffectImage, other.id);
            Frames(20);
            Assert.True(InAlbum(other.id));
            Assert.True(InAlbum("701"));

            // the design opened again, from its plan's drawing: its load reloads the scene in design mode, and the sidebar
            // wakes listing the picture with nothing thrown (the one error logged is the load's own "RefreshHouseDesignStyle!!!")
            JsonHouseType plan = AutoInterface.GetHouseTypeInfo("11");
            plan.house_2Djson = House.PlanJson;
            int errors = Errors;
            HouseDesignManager.instance.LoadScene(HouseDesignContent.GetHouseDesignContent(plan, AutoInterface.GetSampleHouseInfo("101")), 3);
            Until(() => ElraNix.ImageList.ImageList.Instance && ElraNix.ImageList.ImageList.Instance.listview.content.GetComponentInChildren<ElraNix.ImageList.RightImageView>());
            Assert.Equal(errors + 1, Errors);
        }
    }
}
