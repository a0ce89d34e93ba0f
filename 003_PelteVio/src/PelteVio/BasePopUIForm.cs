/*
 * Base popup panel that hides itself on ClosePopUIForm, drops that subscription when destroyed,
 * and can pull its rectangle back inside its parent canvas.
 */
using System;
using UnityEngine;

namespace PelteVio
{
    public class BasePopUIForm : BaseUIForm
    {
        
        private void start() { }

		private void OnDestroy()
		{
            // A new delegate for the same instance method compares equal, so this removes an
            // earlier matching registration of HideUI.
            PelteVio.UnregisterEvent("ClosePopUIForm", new Action<object>(HideUI));
		}

		public virtual void HideUI(object _obj)
        {
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetActive(false);
            }
        }

        public virtual void DestroyUI()
        {
        }

        public virtual void AdaptScreen()
        {
            RectTransform trans = this.GetComponent<RectTransform>();

            if (!trans)
            {
                return;
            }
            Canvas canvas = GetComponentInParent<Canvas>();
            if (!canvas)
            {
                return;
            }
            RectTransform canvas_rect = canvas.GetComponent<RectTransform>();
            if (!canvas_rect)
            {
                return;
            }

            Vector2 vec2 = this.GetComponent<RectTransform>().anchoredPosition;

            if (vec2.x < 0) vec2.x = 0;
            if (vec2.y > 0) vec2.y = 0;
            // With a 1920x1080 canvas and a 400x300 panel at (1700, -900), the right edge 2100
            // exceeds 1920, so x becomes 1490. The bottom edge -1200 passes -1080, so y becomes
            // -750, each leaving a 30 unit margin.
            if (vec2.x + trans.sizeDelta.x > canvas_rect.sizeDelta.x)
            {
                vec2.x = canvas_rect.sizeDelta.x - trans.sizeDelta.x - 30;
            }
            if (vec2.y - trans.sizeDelta.y < -canvas_rect.sizeDelta.y)
            {
                vec2.y = -canvas_rect.sizeDelta.y + trans.sizeDelta.y + 30;
            }
            trans.anchoredPosition = vec2;



        }
    }
}
