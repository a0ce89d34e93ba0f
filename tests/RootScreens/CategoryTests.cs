// Job 26: the furniture categories. The design screen's category part (ProductCategoryUI.LoadCatagoryData) has
// CategorySystem fetch the signed-in user's category tree (app1/furniture/category) on a worker thread; the
// first-layer view (CategoryView_layer1) sees the new data and shows a button per top category; a button's click
// selects its category, whose third-layer categories become the ones shown (CategorySystem.s_ShowingProducts).
using System.Linq;
using ElraNix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class CategoryTests : RootRun
    {
        // a sign-in of an earlier test (LoginUI.OnAnyLoginEvent) may have loaded the tree already, and this test's own
        // sign-in starts its load: it ends before the test starts its own
        public CategoryTests()
        {
            if (CategorySystem.s_token == LoginUI.userData.data.token) Until(() => CategorySystem.s_sourcedata_changed);
            Reset();
        }
        public override void Dispose()
        {
            Reset();
            base.Dispose();
        }
        static void Reset()
        {
            CategorySystem.s_categorys = null;
            CategorySystem.s_sourcedata_changed = false;
            CategorySystem.s_user_id = CategorySystem.s_token = string.Empty;
            CategorySystem.s_ShowingProducts = new System.Collections.Generic.List<CategoryItem>();
            CategorySystem.s_ShowingProducts_changed = false;
        }

        [Fact]
        public void TopCategoriesShowAsButtonsAndAClickShowsTheirThirdLayer()
        {
            // the design screen's category part, shown, and its load (DesignUI.InitUI)
            GameObject part = GameObject.Find("UICanvas").transform.Find("ProductCategory").gameObject;
            part.SetActive(true);
            var view = part.GetComponent<CategoryView_layer1>();
            Frames(1);
            Assert.Equal(0, view.CategoryRootUI.childCount);

            part.GetComponent<ProductCategoryUI>().LoadCatagoryData();
            Until(() => view.CategoryRootUI.childCount == 2);
            var buttons = view.CategoryRootUI.GetComponentsInChildren<CategoryView_layer1_Button>(true);
            Assert.Equal(new[] { "家具城", "灯具" }, buttons.Select(x => x.nameText.text));

            SearchSampleRoomsTests.Click(buttons[0].button);
            Assert.True(CategorySystem.s_ShowingProducts_changed);
            Assert.Equal(new[] { "床", "沙发" }, CategorySystem.s_ShowingProducts.Select(c => c.name));
            SearchSampleRoomsTests.Click(buttons[1].button);
            Assert.Equal(new[] { "吊灯" }, CategorySystem.s_ShowingProducts.Select(c => c.name));
        }
    }
}
