// The prefabs the root folder's screens load are the Player's (Player/Placeholders.cs, Player/ScreenPrefabs.cs);
// Node and Asset build the parts of the screens a test wires itself.
using System;
using System.Reflection;
using GalbeZo.UIView;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

namespace Tests
{
    static class RootPrefabs
    {
        static GameObject s_assets;

        public static GameObject Node(string name, GameObject parent)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            return go;
        }
        public static T Node<T>(string name, GameObject parent) where T : Component { return Node(name, parent).AddComponent<T>(); }

        /// <summary>A prefab asset: a UI object under an inactive holder out of the scene, so its scripts don't run
        /// until it is instantiated.</summary>
        public static GameObject Asset(string name)
        {
            if (s_assets == null) { s_assets = new GameObject("RootPrefabAssets"); s_assets.SetActive(false); Engine.Unroot(s_assets); }
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(s_assets.transform, false);
            return go;
        }
    }
}
