// The plan editor's "3D decoration" button (DecorationButtonState). It is on once the plan has a room. On
// the user's own saved plan it asks whether to save the changes before entering 3D; on another user's plan, or a
// plan never saved, it asks for a save first and its OK opens the save screen as "save as new". Entered without saving,
// the design opens with the right sidebar's mini map and the design's first-use guide.
using System.Collections.Generic;
using System.Linq;
using ElraNix;
using GalbeZo.UIView;
using MelviVex;
using MelviVex._jsonData;
using PelteVio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DecorationTests : RootRun
    {
        Button decoration;
        readonly List<object> saveScreens = new List<object>();
        void OnSave(object type) { saveScreens.Add(type); }

        public DecorationTests()
        {
            PelteVio.PelteVio.RegisterEvent(ConstEventName.PaintHouse_OpenSavePaintJsonUI, OnSave);
            AutoInterface.UpdateJsonHouseType("11", new JsonHouseType { house_2Djson = House.PlanJson });
        }
        public override void Dispose() { PelteVio.PelteVio.UnregisterEvent(ConstEventName.PaintHouse_OpenSavePaintJsonUI, OnSave); base.Dispose(); }

        /// <summary>Opens a plan in the editor from its panel's draw button.</summary>
        void Draw(string plan)
        {
            Mui_FamilySearch panel = SearchSampleRoomsTests.Open(plan, 2);
            SearchSampleRoomsTests.Click(panel.datas.drawingHouseTypeButton);
            Until(() => SceneManager.GetActiveScene().name == "PaintHouse3" && PelteVio.DrawBlue.GalbevelDraw2DManage.s_szGalbevelDraw2DRoom.Count == 1);
            Frames(2);
            decoration = Object.FindObjectOfType<DecorationButtonState>().GetComponent<Button>();   // the editor's toolbar button
            Assert.True(decoration.interactable);      // the plan has a room
        }
        static MessageBoxView Box() { return Object.FindObjectsOfType<MessageBoxView>().Single(); }

        [Fact]
        public void OwnPlanAsksToSaveChangesBeforeEntering3D()
        {
            Draw("11");
            SearchSampleRoomsTests.Click(decoration);
            Assert.Equal("进入3D装修之前，保存修改的户型数据么？", Box().txtMessage.text);
            Assert.Empty(saveScreens);
        }

        [Fact]
        public void DecorationEntersTheDesignWithItsRightSidebarAndGuide()
        {
            GuideNotSeen("UseGuide_DesignUI");
            Draw("11");
            SearchSampleRoomsTests.Click(decoration);
            SearchSampleRoomsTests.Click(Box().btnCancel);     // enter without saving
            // the design's first-use guide shows its step, and the right sidebar its mini map
            Until(() => GalbevelUIManager.Instance.GetGameObjectByName(PathConst.UserGuideUI8) != null);
            var sidebar = Object.FindObjectOfType<Assets.Update_mivivia.Modules.MiaoUI2.Scripts.MiaoUI2_Sidebar_Right>();
            Assert.True(sidebar.minmap.gameObject.activeInHierarchy);
            Assert.False(sidebar.album_hosetype.gameObject.activeSelf);
        }

        [Fact]
        public void OthersOrUnsavedPlanMustBeSavedAsNewFirst()
        {
            AutoInterface.Login("13000000002", "house-two");
            AutoInterface.token = null;
            AutoInterface.UpdateJsonHouseType("12", new JsonHouseType { house_2Djson = House.PlanJson });
            Assert.True(AutoInterface.Login(User, Password));
            AutoInterface.token = null;
            Draw("12");
            SearchSampleRoomsTests.Click(decoration);
            Assert.Equal("您需要先保存，才能进入设计。", Box().txtMessage.text);
            SearchSampleRoomsTests.Click(Box().btnOK);
            Assert.Equal(new object[] { SaveType.SavaAsNewHouseDesign }, saveScreens);

            // a plan drawn anew and not saved yet
            PaintHouseDataLoader.m_pJsonHouseType = null;
            SearchSampleRoomsTests.Click(decoration);
            Assert.Equal("您需要先保存，才能进入设计。", Box().txtMessage.text);
        }
    }
}
