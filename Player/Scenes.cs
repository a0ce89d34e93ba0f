// The scene table: scenes are not written, so each scene name lists the root components that scene would hold
// (the managers whose static instance is set in Awake and that nothing else creates). Each part of the program
// joins the running program by adding its roots here. An entry is a component type (the root is named after it),
// or "Name=Type,Type" for a root of that name holding those components (the code finds some roots by name), or
// "Root/Name=Type,..." for an object of that name under an earlier root of the scene. A root that outlived the last
// load (DontDestroyOnLoad: the main screen's VRRoomMainUI2 keeps itself and what it holds) is not built again.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The first scene: the main screen, in view mode, which is also the 3D design scene.</summary>
        public const string First = "empty";

        public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
        {
            // the main screen and 3D design scene (GalbevelSceneManager loads it and sends CreateHouse3D): its root, the
            // canvas the screens load into, the managers of the REST calls, models and house (kept under the main
            // screen's root, as a design's load reloads this scene while its requests run), the camera views and the house
            // builder; the first-use guide's manager, the deleter of the design's effect pictures, the Delete key's handler
            // and the loader of the style names
            { "empty", new string[] {
                "UICanvas=UnityEngine.RectTransform,UnityEngine.Canvas", "ElraNix.VRRoomMainUI2", "ElraNix.UIManager",
                "VRRoomMainUI2/APIConnection=ElraNix.APIConnection",
                "VRRoomMainUI2/ModelManager=ElraNix.ModelManager,ElraNix.AssetBundleDownloader",
                "VRRoomMainUI2/HouseDesignManager=ElraNix.HouseDesignManager",
                "ElraNix.SViewManage", "Create3DHouse", "UserGuideManager", "HouseDesignImageManager", "MiaoHoseManager",
                "LocalSerchHouseType", "StyleDropdownListLoader" } },
            // the 2D plan editor (GalbevelSceneManager loads it): the update manager first (the planes register
            // with it when enabled), the editor's UI manager (ruler pop-up, back to editor mode), the loader of the plan
            // handed to the scene and the first-use guide's manager; cameras, planes and canvases: WireEditor; the toolbar
            // (WireEditorToolbar) starts before the loader, which tells its buttons the plan's state
            { "PaintHouse3", new string[] {
                "PelteVio.Manager.Update.FrameWorkBoxUpdateManager", "PelteVio.DrawBlue.UIGalbevelDrawManage",
                "Toolbar=UnityEngine.RectTransform,UnityEngine.Canvas", "PaintHouseDataLoader", "UserGuideManager" } },
            // the developer test screen (demo_ui, started with -scene demo_ui); its camera: WireDemo
            { "demo_ui", new string[] { "demo_ui" } },
        };

        /// <summary>Builds a scene's roots: one GameObject per listed component type, named after it.</summary>
        public static void Build(string scene)
        {
            if (!Table.TryGetValue(scene, out string[] roots)) { Debug.LogError("Scene '" + scene + "' is not in the scene table"); return; }
            var code = System.Reflection.Assembly.Load("Assembly-CSharp");
            var kept = new HashSet<string>(Array.ConvertAll(Engine.RootObjects(), g => g.name));
            foreach (string root in roots)
            {
                string[] parts = root.Split('=');
                string[] typeNames = parts[parts.Length - 1].Split(',');
                string[] path = (parts.Length > 1 ? parts[0] : typeNames[0].Substring(typeNames[0].LastIndexOf('.') + 1)).Split('/');
                if (kept.Contains(path[0])) continue;
                GameObject go = new GameObject(path[path.Length - 1]);
                if (path.Length > 1) go.transform.SetParent(GameObject.Find(path[0]).transform, false);
                foreach (string typeName in typeNames)
                    go.AddComponent(code.GetType(typeName) ?? typeof(GameObject).Assembly.GetType(typeName, true));
            }
            if (scene == "empty") { WireMain(); WireLogin(); WireAccountScreens(); WireDesignScreens(); WireMallScreens(); WireTitleBar(); }
            else if (scene == "PaintHouse3") { WireEditor(); WireEditorToolbar(); }
            else if (scene == "demo_ui") WireDemo();
        }

        // What each scene's layout wires beyond its roots (cameras, panels, the references a manager reads), each part
        // in a file of its own.
        static partial void WireMain();
        static partial void WireLogin();
        static partial void WireEditor();
        static partial void WireAccountScreens();
        static partial void WireDesignScreens();
        static partial void WireMallScreens();
        static partial void WireTitleBar();
        static partial void WireEditorToolbar();
        static partial void WireDemo();
    }
}
