/*
 * Declares a dialog as a kind of GalbevelUIPanel that can be instantiated from a prefab matching a
 * theme.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaDex.Components
{
    [AddComponentMenu("GalbevelUI/GalbevelUIDialog")]
    public class GalbevelUIDialog : GalbevelUIPanel
    {
        public static GalbevelUIDialog CreateByThem(Transform parent, String them = null)
        {
            return CreateByThem<GalbevelUIDialog>(parent, them);
        }
    }
}
