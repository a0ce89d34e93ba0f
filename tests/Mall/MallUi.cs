// The design screen's left sidebar as the Player's main scene holds it (Player/MainScene.cs), found for the tests to
// reach its parts: the tab buttons, the mall panel and the show-flat panel.
using System.Linq;
using DraveVex;
using ElraNix;
using TorlaDex.Components.Complex;
using TorlaDex.Views;
using TorsaNor.UI.itemview;
using TorsaNor.UI.sidebar;
using Tests.UI;
using UnityEngine;

namespace Tests.Mall
{
    /// <summary>The sidebar's parts, as the tests reach them.</summary>
    class Sidebar
    {
        public GameObject Root;
        public mui_leftsidebar View;
        public mctrl_leftsidebar Control;
        public mui_sidebar_left_mall Mall;
        public mctrl_leftsidebar_mall MallControl;
        public Miao_SampleHouse ShowFlats;
        public mctrl_leftsidebar_samplehouse ShowFlatControl;

        public mui_itemview_commodity[] Tiles { get { return Mall.GetComponentsInChildren<mui_itemview_commodity>(true); } }
        public Miao_SampleHouseScoreItem[] HouseTiles { get { return ShowFlats.GetComponentsInChildren<Miao_SampleHouseScoreItem>(true); } }
        /// <summary>The catalogue tree's row of a path ("家具城-客厅").</summary>
        public TreeNodeView TreeRow(string path)
        {
            return Mall.galbevelUITreeView_catalog.content.GetComponentsInChildren<TreeNodeView>(true)
                .Single(r => r.node.GetPathString("-").TrimStart('-') == path);
        }
    }

    static class MallUi
    {
        /// <summary>Whether a mall tile holds the product: read from its info pop-up, which is closed again.</summary>
        public static bool Holds(mui_itemview_commodity tile, string product)
        {
            Ui.Click(tile.infoButton);
            var pop = Object.FindObjectsOfType<GalbeZo.UIView.mui_furniture_infoview>().LastOrDefault();
            bool holds = pop != null && pop.content.GoodsTitle.text == product;
            if (pop != null) Ui.Click(pop.content.backMaskButton);
            Engine.Frame(1f / 60);
            return holds;
        }

        /// <summary>The sidebar of the Player's main scene (started with EngineRun.StartMain), shown as the design mode
        /// shows it (UIManager.gotoDesign): its view, control and panels.</summary>
        public static Sidebar Build()
        {
            var s = new Sidebar();
            UIManager.instance.gotoDesign();
            s.View = Object.FindObjectOfType<mui_leftsidebar>();
            s.Root = s.View.gameObject;
            s.Control = s.Root.GetComponent<mctrl_leftsidebar>();
            s.Mall = s.View.galbevel_mallPanel;
            s.MallControl = s.Control.mctrl_lm;
            s.ShowFlats = s.Control.mctrl_ls.miao_SampleHouse;
            s.ShowFlatControl = s.Control.mctrl_ls;
            return s;
        }
    }
}
