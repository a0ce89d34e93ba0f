/*
 * Defines an image view that keeps its Sprite in a serialized field. It copies the sprite into a
 * UI Image on init, on each Sprite write and on editor validation.
 */
using TorlaDex;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace TorlaDex.Components
{
    [AddComponentMenu("GalbevelUI/GalbevelUIImage")]
    public class GalbevelUIImage : GalbevelUIView
    {
        #region private
        [SerializeField]
        private Sprite _Sprite;
        #endregion
        #region public
        [SerializeField]
        public Image imageView;
        #endregion
        public static GalbevelUIImage CreateByThem(Transform parent, String them = null)
        {
            return CreateByThem<GalbevelUIImage>(parent, them);
        }
        public override void InitUI()
        {
            base.InitUI();
            this.UpdateUI();
            // The image ignores pointer raycasts, so clicks pass to the views behind it. Unlike
            // UpdateUI, this line needs imageView to be assigned.
            imageView.raycastTarget = false;
        }
        public Sprite Sprite
        {
            get
            {
                return _Sprite;
            }
            set
            {
                _Sprite = value;
                this.UpdateUI();
            }
        }


        public override void UpdateUI()
        {
            base.UpdateUI();
            if (this.imageView != null)
            {
                // The Image is re-enabled after the swap, so it always ends enabled, even if it
                // was disabled before.
                this.imageView.enabled = false;
                this.imageView.sprite = this.Sprite;
                this.imageView.enabled = true;
            }
        }
    }
}
