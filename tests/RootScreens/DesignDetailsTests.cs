// The details panel of one of the user's designs (Mui_HouseType_Infor_Panel, opened by the card's details
// button through MyDesignPrefabControl.ViewDetails and MCtrlHouseplusInfo). A sample room of "my designs" shows its
// plan's region and rooms, its price in 万元 and its commission, and can be edited: the edit view's "complete" hands
// the edited room on (UpdateHouseInfoFromHouseTypeInfoPanel) with its price as the number it is, and the panel's
// controller stores it on the server (the list of designs shows the new name). A bought room
// offers "购买" instead and shows no commission.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ElraNix;
using MelviVex;
using MelviVex._jsonData;
using PelteVio;
using TorlaDex;
using Tests.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DesignDetailsTests : RootRun
    {
        readonly List<UIDataSampleHouse> updates = new List<UIDataSampleHouse>();
        void OnUpdate(object e) { updates.Add(((GalbevelUIItemEventArgs<UIDataSampleHouse>)e).Data); }
        public DesignDetailsTests() { PelteVio.PelteVio.RegisterEvent(ConstEventName.UpdateHouseInfoFromHouseTypeInfoPanel, OnUpdate); }
        public override void Dispose()
        {
            PelteVio.PelteVio.UnregisterEvent(ConstEventName.UpdateHouseInfoFromHouseTypeInfoPanel, OnUpdate);
            MyDesignListManager.m_pType = DisplayListType.DisplayMyDesign;
            base.Dispose();
        }

        static Mui_HouseType_Infor_Panel Details(MyDesignListTests.Panel list, string room)
        {
            MyDesignPrefabView card = list.container.GetComponentsInChildren<MyDesignPrefabView>(true)
                .Single(v => v.gameObject.activeSelf && ((Text)typeof(MyDesignPrefabView).GetField("nameText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(v)).text == room);
            SearchSampleRoomsTests.Click(card.openPanelButton);
            SearchSampleRoomsTests.Click((Button)typeof(SampleHousePanelManager).GetField("ViewInfoButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(card.operationPanel));
            var panel = GalbevelUIManager.Instance.GetGameObjectByName(PathConst.HouseTypeOrSampleHouseDetails).GetComponent<Mui_HouseType_Infor_Panel>();
            Until(() => panel.houseTypeNameText.text == room);
            return panel;
        }
        /// <summary>The user's designs, opened by the title bar, with the sample room shown.</summary>
        static MyDesignListTests.Panel MyDesigns()
        {
            var list = MyDesignListTests.Build();
            MyDesignListTests.UntilShown(list, "现代两室");
            Frames(5);
            return list;
        }
        static string Label(Button b) { return b.transform.Find("EditorOrBuyText").GetComponent<Text>().text; }

        [Fact]
        public void SampleRoomDetailsShowEditAndHandOnTheRoomWithItsPrice()
        {
            AutoInterface.UpdateJsonSampleHouse("101", new JsonSampleHouse { softdecoration_totalprice = "12500", commission_total = "300" });
            var list = MyDesigns();
            Mui_HouseType_Infor_Panel p = Details(list, "现代两室");
            Assert.Equal(("北京北京", "二室一厅一厨一卫", "阳光花园", "86"), (p.regionInfoText.text, p.bedroomDataText.text, p.laberText.text, p.buildingAreaText.text));
            Assert.Equal(("发布", "1.25万元", "简洁明亮"), (p.propery.text, p.softDecorationTotalPrice.text, p.descriptionOfDesign.text));
            Assert.True(p.HouseTypeCommissionTotalPrice.activeSelf);
            Assert.Equal("300", p.commissionTotalPrice.text);
            Assert.Equal("编辑", Label(p.EditorOrBuy));

            SearchSampleRoomsTests.Click(p.EditorOrBuy);
            Assert.True(p.ModifyHouseTypeData_Panel.activeSelf);
            Assert.Equal(("现代两室", "1.25万元", "北京/北京/"), (p.houseTypeNameInputField.text, p.modifyTotalPrice.text, p.m_regionInfoText.text));
            p.houseTypeNameInputField.text = "现代两室 改";
            SearchSampleRoomsTests.Click(p.modify_completeButton);
            UIDataSampleHouse edited = Assert.Single(updates);
            Assert.Equal(("现代两室 改", "12500", "300", "1"), (edited.name, edited.softdecoration_totalprice, edited.commission_total, edited.is_public));
            Assert.True(p.HouseTypeData_Panel.activeSelf);
            Assert.Equal("现代两室 改", p.houseTypeNameText.text);
            // stored on the server, and the list shows it
            MyDesignListTests.UntilShown(list, "现代两室 改");
            Assert.Equal(("现代两室 改", "12500"), (AutoInterface.GetSampleHouseInfo("101").name, AutoInterface.GetSampleHouseInfo("101").softdecoration_totalprice));

            // a bought room: buy instead of edit, no commission
            AutoInterface.AddSampleHouseType(new JsonSampleHouse { name = "北欧三室", from_id = "12", is_buy = "1" });
            SearchSampleRoomsTests.Click(list.shop);
            MyDesignListTests.UntilShown(list, "北欧三室");
            p = Details(list, "北欧三室");
            Assert.Equal("购买", Label(p.EditorOrBuy));
            Assert.False(p.HouseTypeCommissionTotalPrice.activeSelf);
        }

        /// <summary>A room shown after another in the same panel, then edited: the edit hands on its own styles and
        /// commission, not those of the room shown before it.</summary>
        [Fact]
        public void ARoomShownAfterAnotherHandsOnItsOwnStylesAndCommission()
        {
            AutoInterface.UpdateJsonSampleHouse("101", new JsonSampleHouse { styles = "北欧", commission_total = "300" });
            Assert.NotNull(AutoInterface.AddSampleHouseType(new JsonSampleHouse { name = "设计A", from_id = "11", styles = "现代" }));
            var list = MyDesignListTests.Build();
            MyDesignListTests.UntilShown(list, "现代两室", "设计A");
            Frames(5);
            Details(list, "现代两室");
            Mui_HouseType_Infor_Panel p = Details(list, "设计A");
            SearchSampleRoomsTests.Click(p.EditorOrBuy);
            SearchSampleRoomsTests.Click(p.modify_completeButton);
            UIDataSampleHouse edited = Assert.Single(updates);
            Assert.Equal(("设计A", "现代", ""), (edited.name, string.Join(",", edited.styles), edited.commission_total ?? ""));
        }

        /// <summary>The edit view's style list, opened a second time, names each of the room's styles once.</summary>
        [Fact]
        public void ASecondEditsStyleListNamesEachStyleOnce()
        {
            AutoInterface.UpdateJsonSampleHouse("101", new JsonSampleHouse { styles = "北欧" });
            Mui_HouseType_Infor_Panel p = Details(MyDesigns(), "现代两室");
            SearchSampleRoomsTests.Click(p.EditorOrBuy);
            SearchSampleRoomsTests.Click(p.modify_completeButton);
            SearchSampleRoomsTests.Click(p.EditorOrBuy);
            Assert.Equal("北欧\t", p.checkBox.laberText.text);
        }

        /// <summary>The edit view's property toggles, pressed by pointer, are one choice: a private room made public (with a
        /// style checked in the list, which the pointer leaves), then edited a second time in the same panel and made
        /// private, its styles kept on the server after each save.</summary>
        [Fact]
        public void EditViewsTogglesPublishThenMakePrivateAndASecondEditKeepsTheStyles()
        {
            AutoInterface.UpdateJsonSampleHouse("101", new JsonSampleHouse { is_public = "0", styles = "北欧" });
            var list = MyDesigns();
            Mui_HouseType_Infor_Panel p = Details(list, "现代两室");
            Ui.Press(p.EditorOrBuy);
            Assert.True(p.privateToggle.isOn);
            Ui.Press(p.checkBox.checkBoxData.Single(row => row.Key.text == "现代").Value);
            Ui.Press(p.publishToggle);
            Assert.False(p.privateToggle.isOn);
            Ui.Press(p.modify_completeButton);
            Until(() => AutoInterface.GetSampleHouseInfo("101").is_public == "1");
            Assert.Equal("现代,北欧", AutoInterface.GetSampleHouseInfo("101").styles);

            Ui.Press(p.EditorOrBuy);
            Ui.Press(p.privateToggle);
            Assert.False(p.publishToggle.isOn);
            Ui.Press(p.modify_completeButton);
            Until(() => AutoInterface.GetSampleHouseInfo("101").is_public == "0");
            Assert.Equal("现代,北欧", AutoInterface.GetSampleHouseInfo("101").styles);
        }
    }
}
