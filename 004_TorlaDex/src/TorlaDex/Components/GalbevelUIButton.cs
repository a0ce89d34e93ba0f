/*
 * Defines a button view that keeps its caption in a serialized field and pushes it into an
 * optional UI Text. It can be built from a themed prefab. It refreshes on init, on every Text
 * write and, through the base class, on validation in the editor.
 */
using TorlaDex;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TorlaDex.Components
{
    [ExecuteInEditMode]//在编辑器模式下执行,不想用就不用了，还会额外占用编辑器资源
    [AddComponentMenu("GalbevelUI/GalbevelUIButton")]
    public class GalbevelUIButton : GalbevelUIView
    {
        #region private
        [SerializeField]
        private String _Text;
        #endregion
        #region public

        
        public Image imageView;
        public Text textView;
        #endregion

        public static GalbevelUIButton CreateByThem(Transform parent, String them = null)
        {
            return CreateByThem<GalbevelUIButton>(parent, them);
        }
        #region override
        public override void InitUI()
        {
            base.InitUI();
            this.UpdateUI();
        }
        #endregion

        /// <summary>
        /// Setting the caption redraws at once. Reading it returns the stored value, even if the
        /// Text component was edited directly.
        /// </summary>
        public String Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
                this.UpdateUI();
            }
        }

        public override void UpdateUI()
        {
            base.UpdateUI();
            if (this.textView != null)
            {
                this.textView.text = this.Text;
            }
        }
        
    }
}
