// The design mode's right sidebar prefab (Sidebar_Right, PathConst.MiniMapAndGallery), which MiaoUI2_Sidebar_Right.Instance
// loads under the main screen's MainUIPrefabMainPart: the script with the buttons and panels its Start wires (the mini
// map and the plan's album, each with its enter and exit button), at the screen's right edge.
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
            return root;
        }
    }
}
