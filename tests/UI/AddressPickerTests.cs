// Pick a province, city and county with the address picker (data: Resources/address_china).
using System.Linq;
using System.Reflection;
using System.Threading;
using TorlaDex.Components;
using TorlaDex.Components.Complex;
using UnityEngine;
using Xunit;

namespace Tests.UI
{
    public class AddressPickerTests : EngineRun
    {
        /// <summary>
        /// Only these four provinces get buttons, so only they can be picked; city and county lists
        /// are built by the picker.
        /// </summary>
        static readonly string[] Provinces = { "北京市", "浙江省", "广东省", "四川省" };

        /// <summary>
        /// Assigns every field the picker uses by hand: tab buttons, a hidden item template, a
        /// label, the arrow, and a dropdown that starts hidden with province, city and county
        /// panels, the last two inside scroll nodes. It returns only after the data has loaded.
        /// </summary>
        static GalbevelUIAddressInputField_china Picker()
        {
            GameObject root = Ui.Root("address");
            var p = root.AddComponent<GalbevelUIAddressInputField_china>();
            p.template_itembutton = Ui.Button("itembutton", root.transform);
            // The template is hidden, so only the items built from it show up in the lists.
            p.template_itembutton.gameObject.SetActive(false);
            p.label_text = Ui.Add<GalbevelUILabel>("label", root.transform);
            p.label_text.textView = Ui.Add<UnityEngine.UI.Text>("Text", p.label_text.transform);
            p.button_arrow = Ui.Button("arrow", root.transform);
            p.panel_dropdown_view = Ui.Panel("dropdown", root.transform);
            p.panel_dropdown_view.DisplayStatus = PanelDisplayStatus.Hidden;
            Transform dd = p.panel_dropdown_view.transform;
            p.button_province = Ui.Button("tab_province", dd, "省");
            p.button_city = Ui.Button("tab_city", dd, "市");
            p.button_country = Ui.Button("tab_county", dd, "区");
            p.panel_province_content = Ui.Panel("provinces", dd);
            foreach (string name in Provinces) Ui.Button(name, p.panel_province_content.transform, name);
            p.panel_city_content_ScrollView = Ui.Node("cities_scroll", dd);
            p.panel_city_content = Ui.Panel("cities", p.panel_city_content_ScrollView.transform);
            p.panel_county_content_ScrollView = Ui.Node("counties_scroll", dd);
            p.panel_county_content = Ui.Panel("counties", p.panel_county_content_ScrollView.transform);
            // The root is activated only after every field is assigned, so the picker finds them
            // all set once it is active.
            root.SetActive(true);
            WaitForData(p);
            return p;
        }

        /// <summary>The picker reads its data on a worker thread; a user's first click comes later than that.</summary>
        static void WaitForData(GalbevelUIAddressInputField_china p)
        {
            // Reads the private field "countys" through reflection; if it were renamed, GetField
            // would return null and the next call would throw.
            var countys = (System.Collections.IDictionary)typeof(GalbevelUIAddressInputField_china)
                .GetField("countys", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p);
            // Waits up to 500 times 10 ms, about five seconds, for six or more entries; it does
            // not fail on timeout, so slow loading shows up as failed asserts later.
            for (int i = 0; i < 500 && countys.Count < 6; i++) Thread.Sleep(10);
        }

        static GalbevelUIButton Item(GalbevelUIPanel panel, string text)
        {
            // First throws if no button in the panel has that exact text.
            return panel.GetComponentsInChildren<GalbevelUIButton>().First(b => b.Text == text);
        }
        static string[] Items(GalbevelUIPanel panel)
        {
            // Texts come in hierarchy order, so the list asserts below also check the order the
            // picker builds items in.
            return panel.GetComponentsInChildren<GalbevelUIButton>().Select(b => b.Text).ToArray();
        }

        [Fact]
        public void PicksProvinceCityAndCounty()
        {
            var p = Picker();
            int opened = 0, closed = 0;
            // Counts the dropdown's open and close events; a full pick should raise each exactly
            // once.
            p.OnDropdownViewOpenedEvent += (s, e) => opened++;
            p.OnDropdownViewClosedEvent += (s, e) => closed++;

            Ui.Click(p.button_arrow);
            Assert.Equal(PanelDisplayStatus.Shown, p.panel_dropdown_view.DisplayStatus);
            Ui.Click(Item(p.panel_province_content, "浙江省"));
            Assert.Equal(new[] { "杭州市", "宁波市" }, Items(p.panel_city_content));
            Ui.Click(Item(p.panel_city_content, "杭州市"));
            Assert.Equal(new[] { "上城区", "西湖区", "滨江区", "萧山区" }, Items(p.panel_county_content));
            Ui.Click(Item(p.panel_county_content, "西湖区"));

            // The address joins province, city and county with "/", and the label shows the same
            // text.
            Assert.Equal("浙江省/杭州市/西湖区", p.AddressText);
            Assert.Equal("浙江省/杭州市/西湖区", p.label_text.Text);
            Assert.Equal(("浙江省", "杭州市", "西湖区"), (p.S_province, p.S_city, p.S_count));
            // Picking a county closes the dropdown by itself, which is the one close counted
            // below.
            Assert.Equal(PanelDisplayStatus.Hidden, p.panel_dropdown_view.DisplayStatus);
            Assert.Equal((1, 1), (opened, closed));
        }

        [Fact]
        public void TabsAndRecycledItemsFollowThePickAndANewProvinceDropsTheOldCityAndCounty()
        {
            var p = Picker();
            Ui.Click(p.button_arrow);
            Ui.Click(Item(p.panel_province_content, "广东省"));
            // Picking a province moves on: the city tab turns white and the city panel replaces
            // the province panel.
            Assert.Equal(Color.white, p.button_city.imageView.color);
            Assert.Equal(PanelDisplayStatus.Shown, p.panel_city_content.DisplayStatus);
            Assert.Equal(PanelDisplayStatus.Hidden, p.panel_province_content.DisplayStatus);

            // The province tab brings the province list back and turns white itself.
            Ui.Click(p.button_province);
            Assert.Equal(Color.white, p.button_province.imageView.color);
            Ui.Click(Item(p.panel_province_content, "浙江省"));
            Ui.Click(Item(p.panel_city_content, "杭州市"));
            Ui.Click(Item(p.panel_county_content, "西湖区"));

            // another province: the city and county picked before go
            Ui.Click(p.button_arrow);
            Ui.Click(p.button_province);
            Ui.Click(Item(p.panel_province_content, "四川省"));
            // Picking a new province resets S_city and S_count to null.
            Assert.Equal(("四川省", null, null), (p.S_province, p.S_city, p.S_count));
            // The city panel now holds only the new province's city, so earlier city items are not
            // left behind.
            Assert.Equal(new[] { "成都市" }, Items(p.panel_city_content));
            Ui.Click(Item(p.panel_city_content, "成都市"));
            // Picking a city moves the highlight to the county tab.
            Assert.Equal(Color.white, p.button_country.imageView.color);
            // With no county picked, the address has only two parts.
            Assert.Equal("四川省/成都市", p.AddressText);
            Assert.Null(p.S_count);
        }
    }
}
