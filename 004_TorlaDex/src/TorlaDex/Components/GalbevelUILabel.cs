/*
 * Defines a text label that stores its string in a serialized field. It copies the string into a
 * UI Text on init, on each Text write and on editor validation.
 */
using TorlaDex;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace TorlaDex.Components
{
    [AddComponentMenu("GalbevelUI/GalbevelUILabel")]
    public class GalbevelUILabel : GalbevelUIView
    {
        #region private
        [SerializeField]
        private String _Text;
        #endregion
        #region public
        [SerializeField]
        public Text textView;

        #endregion
        public static GalbevelUILabel CreateByThem(Transform parent, String them = null)
        {
            return CreateByThem<GalbevelUILabel>(parent, them);
        }
        #region override
        public override void InitUI()
        {
            base.InitUI();
            this.UpdateUI();
            // The label is excluded from pointer raycasts, so it does not catch clicks meant for
            // the view underneath. textView must be assigned for this line.
            textView.raycastTarget = false;
        }
        #endregion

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
