/*
 * Gives the scene an exit prompt: InitUI wires its button to Application.Quit and hides the view.
 * Releasing the configured key shows it again, and a click on the view itself hides it.
 */
using TorlaDex;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TorlaDex.Components.Complex
{
    [ExecuteInEditMode]
    [AddComponentMenu("MiaoUI/Complex/MiaoUIQuitView")]
    public class MiaoUIQuitView : GalbevelUIView
    {
        public GalbevelUIButton quitbutton;

        /// <summary>
        /// Key whose release, checked on every Update, shows the prompt.
        /// </summary>
        public KeyCode keycode=KeyCode.Escape;

        public override void InitUI()
        {
            base.InitUI();
            quitbutton.OnPointerClickEvent += Quitbutton_OnPointerClickEvent;
            Hide();
        }

        private void Quitbutton_OnPointerClickEvent(object sender, EventArgs e)
        {
            Application.Quit();
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            Hide();
        }

        public override void Update()
        {
            base.Update();
            if (Input.GetKeyUp(keycode))
            {
                Show();
            }
        }

    }
}
