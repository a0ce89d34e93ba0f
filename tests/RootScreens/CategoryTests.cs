// The furniture categories. The design page's category part, loaded by its bar's category button
// (DesignUI.InitUI, ProductCategoryUI.LoadCatagoryData), has CategorySystem fetch the signed-in user's category tree
// (app1/furniture/category) on a worker thread; the first-layer view (CategoryView_layer1) sees the new data and shows
// a button per top category; a button's click selects its category, whose third-layer categories become the ones
// shown (CategorySystem.s_ShowingProducts); a search with none chosen shows the third-layer categories of all.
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
            // the design page's category part, shown with the page; the bar's category button loads it (DesignUI.InitUI)
            UIManager.instance.gotoDesign();
            Frames(1);
            var view = DesignUI.instance.m_ProductCategoryUI.GetComponent<CategoryView_layer1>();
            Assert.True(view.isActiveAndEnabled);
            Assert.Equal(0, view.CategoryRootUI.childCount);

            Tests.UI.Ui.Press(DesignUI.instance.transform.Find("ProductCategoryButton").GetComponent<Button>());
            // the part as it stands once the loads have landed: the sign-in's own, started just before the button's, may
            // land just after it (a load waits in steps of 2 s), and the part then shows its list anew
            var quiet = System.Diagnostics.Stopwatch.StartNew();
            object landed = null;
            Until(() =>
            {
                if (CategorySystem.s_sourcedata_changed || CategorySystem.s_categorys != landed || view.CategoryRootUI.childCount != 2) quiet.Restart();
                landed = CategorySystem.s_categorys;
                return quiet.ElapsedMilliseconds > 300;
            });
            // a search before any category is chosen looks through every category
            CategorySystem.DoSearch(string.Empty);
            Assert.True(CategorySystem.s_ShowingProducts_changed);
            Assert.Equal(new[] { "床", "沙发", "吊灯" }, CategorySystem.s_ShowingProducts.Select(c => c.name));
            var buttons = view.CategoryRootUI.GetComponentsInChildren<CategoryView_layer1_Button>(true);
            Assert.Equal(new[] { "家具城", "灯具" }, buttons.Select(x => x.nameText.text));

            Tests.UI.Ui.Press(buttons[0].button);
            Assert.True(CategorySystem.s_ShowingProducts_changed);
            Assert.Equal(new[] { "床", "沙发" }, CategorySystem.s_ShowingProducts.Select(c => c.name));
            Tests.UI.Ui.Press(buttons[1].button);
            Assert.Equal(new[] { "吊灯" }, CategorySystem.s_ShowingProducts.Select(c => c.name));
        }
    }
}
