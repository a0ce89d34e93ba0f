// The design mode's right sidebar prefab (Sidebar_Right, PathConst.MiniMapAndGallery), which MiaoUI2_Sidebar_Right.Instance
// loads under the main screen's MainUIPrefabMainPart: the script with the buttons and panels its Start wires (the mini
// map and the plan's album, each with its enter and exit button: the map in the upper part, the album in the lower), at the screen's right edge.
using Assets.Update_mivivia.Modules.MiaoUI2.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Placeholders
    {
        static GameObject RightSidebar()
        {
            GameObject root = ScreenAsset(PelteVio.PathConst.MiniMapAndGallery);
            ((RectTransform)root.transform).anchoredPosition = new Vector2(810, 0);   // the right 300 px of a 1920 px screen
            ((RectTransform)root.transform).sizeDelta = new Vector2(300, 1080);
            var sidebar = root.AddComponent<MiaoUI2_Sidebar_Right>();
            sidebar.minmap = (RectTransform)Node("minmap", root).transform;
            sidebar.album_hosetype = (RectTransform)Node("album_hosetype", root).transform;
            sidebar.button_minmap_enter = ImageButton("button_minmap_enter", root);
            sidebar.button_album_hosetype_enter = ImageButton("button_album_hosetype_enter", root);
            sidebar.button_minmap_exit = ImageButton("button_minmap_exit", sidebar.minmap.gameObject);
            sidebar.button_album_hosetype_exit = ImageButton("button_album_hosetype_exit", sidebar.album_hosetype.gameObject);
            // the mini map in the upper part, the album in the lower, each exit at its panel's top right; each enter button
            // (shown while its panel is closed) at its panel's outer edge
            foreach (var (panel, enter, exit, edge) in new[] {
                (sidebar.minmap, sidebar.button_minmap_enter, sidebar.button_minmap_exit, new Vector2(0.5f, 1)),
                (sidebar.album_hosetype, sidebar.button_album_hosetype_enter, sidebar.button_album_hosetype_exit, new Vector2(0.5f, 0)) })
            {
                Scenes.Place(panel, edge, Vector2.zero, new Vector2(300, 300));
                Scenes.Place(exit.transform, Vector2.one, new Vector2(-5, -5), new Vector2(30, 30));
                Scenes.Place(enter.transform, edge, Vector2.zero, new Vector2(120, 40));
            }
            return root;
        }
    }
}
