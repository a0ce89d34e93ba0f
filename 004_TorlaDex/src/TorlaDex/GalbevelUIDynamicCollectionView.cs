/*
 * Extends GalbevelUIView with a loader callback for item views, a template and content root view,
 * and item display events. SetChildrenData stores the loader in LoadItemViewDataFunction and then
 * calls RefushUI, so the refresh runs with the new loader in place.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace TorlaDex
{
    public class GalbevelUIDynamicCollectionView : GalbevelUIView
    {
        public event EventHandler<GalbevelUIItemViewEventArgs> OnItemViewDisplayed;
        public event EventHandler<GalbevelUIItemViewEventArgs> OnItemViewUnDisplayed;
        public event EventHandler<GalbevelUIItemViewEventArgs> OnItemViewWillDisplay;
        /// <summary>
        /// Public fields of view type, so Unity serializes them and they can be assigned in the
        /// Inspector.
        /// </summary>
        public GalbevelUIView ContentRootView;
        public GalbevelUIView TemplateView;

        private Dictionary<int, GalbevelUIView> ViewMapping = new Dictionary<int, GalbevelUIView>();

        /// <summary>
        /// 设置所有child的数据
        /// </summary>
        /// <param name="loadItemViewDataFunction"></param>
        public virtual void SetChildrenData(int allCount,
            Action<int, GalbevelUIView, Func<bool>> loadItemViewDataFunction)
        {
            // Assigned before RefushUI so anything the refresh reaches reads the new callback
            // rather than the previous one.
            LoadItemViewDataFunction = loadItemViewDataFunction;
            RefushUI();
        }

        /// <summary>
        /// base.UpdateLayout here is the virtual method declared in GalbevelUIView.
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();
        }

        public override void UpdateUI()
        {
            base.UpdateUI();
        }

        /// <summary>
        /// GalbevelUIView declares no RefushUI, so base.RefushUI reaches the implementation
        /// inherited through GalbevelUIBehaviour.
        /// </summary>
        public override void RefushUI()
        {
            base.RefushUI();
        }

        /// <summary>
        /// 载入Item回调
        /// </summary>
        public Action<int, GalbevelUIView, Func<bool>> LoadItemViewDataFunction { get; set; }

        /// <summary>
        /// 查找一个ItemView
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual GalbevelUIView FindItemView(int index) 
        {
            return null;
        }

        /// <summary>
        /// 查找一个ItemView
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual V FindItemView<V>(int index)
        {
            return default(V);
        }

        /// <summary>
        /// 查找所有Item view
        /// </summary>
        /// <returns></returns>
        public virtual GalbevelUIView[] FindAllDisplayedItemView() 
        {
            return null;
        }

        /// <summary>
        /// 查找所有Item view
        /// </summary>
        /// <returns></returns>
        public virtual V[] FindAllDisplayedItemView<V>()
        {
            return null;
        }
    }
}
