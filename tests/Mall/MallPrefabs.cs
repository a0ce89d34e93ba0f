// The prefabs under Resources that the facade's pop-ups and the model loader load, not in the tree: built as
// the prefab holds them, with the parts their scripts have wired, and registered once per run (as
// Player/Placeholders does for the design scene's).
using Assets.Update_mivivia.Modules.MiaoModelLoder.Scripts;
using GalbeZo.UIView;
using UnityEngine;
using UnityEngine.UI;

namespace Tests.Mall
{
    static class MallPrefabs
    {
        static bool s_done;

        public static void Register()
        {
            if (s_done) return;
            s_done = true;
            Player.Placeholders.Register();   // the facade's message boxes and prompt

            // the product pop-up at each corner: the favourites' info view as its content
            foreach (string corner in new[] { "left_down", "right_down", "right_up" })
            {
                GameObject info = Asset("furniture_info_view_" + corner);
                var view = info.AddComponent<mui_furniture_infoview>();
                GameObject content = Part(info, "content");
                var c = content.AddComponent<mui_myfavorites_furniture_infoview>();
                c.backMaskButton = Part(content, "backMask").AddComponent<Button>();
                c.ProductImage = Part(content, "ProductImage").AddComponent<Image>();
                c.GoodsTitle = Part(content, "GoodsTitle").AddComponent<Text>();
                c.InventoryNo = Part(content, "InventoryNo").AddComponent<Text>();
                c.BrandName = Part(content, "BrandName").AddComponent<Text>();
                c.ItemNoName = Part(content, "ItemNoName").AddComponent<Text>();
                c.DescriptionInfo = Part(content, "DescriptionInfo").AddComponent<Text>();
                view.content = c;
                Resources.Register("UIView/furniture_info_view_" + corner, info);
            }

            // the model loader's placeholder box: an outer box and an inner one that grows with the download
            GameObject agent = Asset("MiaoModelLoderAgent", false);
            var a = agent.AddComponent<MiaoModelLoderAgent>();
            a.cube_in = Part(agent, "cube_in", false);
            a.cube_out = Part(agent, "cube_out", false);
            Resources.Register("MiaoModelLoderAgent", agent);
        }

        static GameObject Part(GameObject parent, string name, bool ui = true)
        {
            var go = new GameObject(name);
            if (ui) go.AddComponent<RectTransform>();
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>An object kept out of the scene, as a prefab asset is.</summary>
        static GameObject Asset(string name, bool ui = true)
        {
            var go = new GameObject(name);
            if (ui) go.AddComponent<RectTransform>();
            Engine.Unroot(go);
            return go;
        }
    }
}
