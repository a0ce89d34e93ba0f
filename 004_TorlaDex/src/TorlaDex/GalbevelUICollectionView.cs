/*
 * Abstract base for views that show a list of item views of type V. Subclasses supply the item
 * count, the lookups between items and indices, and the set of items on screen. This class raises
 * the per-item events and applies Hide or Vanish to every displayed item.
 */
using TorlaDex.Components;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace TorlaDex
{
    public abstract class GalbevelUICollectionView<V> : GalbevelUIView, IGalbevelUICollectionView<V> where V : GalbevelUIView
    {
        #region event
        public event EventHandler<GalbevelUIItemViewEventArgs<V>> OnItemDisplayedEvent;
        public event EventHandler<GalbevelUIItemViewEventArgs<V>> OnItemWillDisplayEvent;


        public void OnItemDisplayed(int index, V view)
        {
            if (OnItemDisplayedEvent != null)
            {
                OnItemDisplayedEvent(this, new GalbevelUIItemViewEventArgs<V>(index, view));
            }
        }
        /// <summary>
        /// Removes every subscriber at once, including those added elsewhere.
        /// </summary>
        public void OnItemDisplayedEvent_Clear()
        {
            OnItemDisplayedEvent = null;
        }

        public void OnItemWillDisplay(int index, V view)
        {
            if (OnItemWillDisplayEvent != null)
            {
                OnItemWillDisplayEvent(this, new GalbevelUIItemViewEventArgs<V>(index, view));
            }
        }
        public void OnItemWillDisplayEvent_Clear()
        {
            OnItemWillDisplayEvent = null;
        }
        #endregion
        public abstract int ItemCount { get; set; }
        public V TemplateView { get; set; }
        public GalbevelUIView ContentRootView { get; set; }
        public override void UpdateLayout()
        {
        }
        public override void UpdateUI()
        {
            base.UpdateUI();

        }

        public abstract V FindItemView(int index);

        /// <summary>
        /// Acts only on the items that the subclass reports as displayed.
        /// </summary>
        public void HideAllChild()
        {
            V[] temps2 = FindAllDisplayedItemView();
            foreach (V item in temps2)
            {
                item.Hide();
            }
        }

        public abstract V[] FindAllDisplayedItemView();
        public void VanishAllChild()
        {
            V[] temps2 = FindAllDisplayedItemView();
            foreach (V item in temps2)
            {
                item.Vanish();
            }
        }
        /// <summary>
        /// Lays out first, redraws through the base RefushUI, then raises OnItemDisplayedEvent once
        /// for each displayed item with the index the subclass reports for it.
        /// </summary>
        public override void RefushUI()
        {
            UpdateLayout();
            base.RefushUI();

            V[] temp = FindAllDisplayedItemView();
            foreach (V item in temp)
            {
                int index = FindItemIndex(item);
                this.OnItemDisplayed(index, item);
            }
        }

        public abstract Int32 FindItemIndex(V view);
    }
}
