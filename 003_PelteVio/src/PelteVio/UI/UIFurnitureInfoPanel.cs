using TorlaDex.Components;
using UnityEngine;

namespace PelteVio.UI
{
    /// <summary>
    /// (missing from the tree; written from its callers) The one pop-up of a mall product's details: Instance is
    /// the panel of the scene (made, hidden, on first use when the scene has none); a tile hides it when the
    /// pointer leaves the tile.
    /// </summary>
    public class UIFurnitureInfoPanel : GalbevelUIPanel
    {
        static UIFurnitureInfoPanel instance;

        public static UIFurnitureInfoPanel Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("UIFurnitureInfoPanel", typeof(RectTransform)).AddComponent<UIFurnitureInfoPanel>();
                    instance.Hide();
                }
                return instance;
            }
        }

        public override void Awake()
        {
            instance = this;
            base.Awake();
        }

        public override void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
            base.OnDestroy();
        }
    }
}
