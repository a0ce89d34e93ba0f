/*
 * Makes two buttons act as tabs that switch between a mall panel and a second panel. InitUI
 * subscribes each button's click event to its handler. Each handler gives the clicked button the
 * highlight image colour and white text and gives the other button the normal colours, then shows
 * its own panel and vanishes the other. Both panels are null-checked, but both buttons must be
 * assigned before InitUI runs and before any click arrives.
 */
using TorlaDex;
using TorlaDex.Components;
using TorlaDex.Components.Complex;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TorsaNor.UI.sidebar;
using PelteVio;

namespace TorlaDex.Components.Complex
{
    public class ChangeUIPanel : GalbevelUIComponent
    {
        public GalbevelUIButton galbevel_mallButton;
        public GalbevelUIButton galbevel_yangbanjian_Button;

        public mui_sidebar_left_mall galbevel_mallPanel;
        public GalbevelUIPanel galbevel_yangbanjianPanel;

        public void OnClick_galbevelYangbanjian(object sender, EventArgs arg)
        {
        }

        public override void InitUI()
        {
            base.InitUI();
            // The handlers exist only after InitUI has run, and each call to InitUI adds them
            // again.
            galbevel_mallButton.OnPointerClickEvent += OnClick_miaomallPanel;
            galbevel_yangbanjian_Button.OnPointerClickEvent += OnClick_galbevelYangbanjianPanel;
        }

        public override void Start()
        {
            base.Start();

        }

        public void OnClick_miaomallPanel(object sender, EventArgs arg)
        {
            Color imageRedColor;
            // TryParseHtmlString leaves the colour at its default when parsing fails, and the
            // result is not checked here, so these literals must stay valid hex colour strings.
            UnityEngine.ColorUtility.TryParseHtmlString("#75b10c", out imageRedColor);
            galbevel_mallButton.imageView.color = imageRedColor;
            galbevel_mallButton.textView.color = Color.white;

            Color textColor_normal;
            UnityEngine.ColorUtility.TryParseHtmlString("#666666", out textColor_normal);
            galbevel_yangbanjian_Button.textView.color = textColor_normal;
            Color imagecolor_normal;
            UnityEngine.ColorUtility.TryParseHtmlString("#ffffff", out imagecolor_normal);
            galbevel_yangbanjian_Button.imageView.color = imagecolor_normal;
            // A missing panel is skipped without error, so the button colours still change even
            // when no panel is assigned.
            if (galbevel_mallPanel != null)
            {
                
                galbevel_mallPanel.Show();
            }
            if (galbevel_yangbanjianPanel != null)
            {
                galbevel_yangbanjianPanel.Vanish();
            }
        }

        /// <summary>
        /// Mirrors OnClick_miaomallPanel with the roles of the two buttons and panels swapped, so
        /// colour changes must be kept in step in both handlers.
        /// </summary>
        public void OnClick_galbevelYangbanjianPanel(object sender, EventArgs arg)
        {
            Color imageRedColor;
            UnityEngine.ColorUtility.TryParseHtmlString("#75b10c", out imageRedColor);
            galbevel_yangbanjian_Button.imageView.color = imageRedColor;
            galbevel_yangbanjian_Button.textView.color = Color.white;
            Color textColor_normal;
            UnityEngine.ColorUtility.TryParseHtmlString("#666666", out textColor_normal);
            galbevel_mallButton.textView.color = textColor_normal;
            Color imagecolor_normal;
            UnityEngine.ColorUtility.TryParseHtmlString("#ffffff", out imagecolor_normal);
            galbevel_mallButton.imageView.color = imagecolor_normal;

            if (galbevel_mallPanel != null)
            {
                galbevel_mallPanel.Vanish();
            }
            if (galbevel_yangbanjianPanel != null)
            {
                galbevel_yangbanjianPanel.Show();
            }

        }
    }
}
