using System;
using System.Linq;
using TorlaDex;
using TorsaNor.UI.itemview;

namespace TorsaNor.UI.collectionview
{
    /// <summary>
    /// The mall's grid of product tiles (missing from the tree; written from its callers, after the favourites'
    /// grid views): its slots are the mui_itemview_commodity tiles under it; ItemCount is how many fit on a page.
    /// Reset shows the page again from its first slot, each slot raising the displayed event to load its item.
    /// </summary>
    public class mui_collectionview_commodity : GalbevelUICollectionView<mui_itemview_commodity>
    {
        private mui_itemview_commodity[] items;

        public override int ItemCount
        {
            get { return items == null ? 0 : items.Length; }
            set { throw new NotImplementedException(""); }
        }

        public override mui_itemview_commodity[] FindAllDisplayedItemView()
        {
            return items.Where(v => v != null && v.isActiveAndEnabled).ToArray();
        }

        public override int FindItemIndex(mui_itemview_commodity view)
        {
            return Array.IndexOf(items, view);
        }

        public override mui_itemview_commodity FindItemView(int index)
        {
            if (index >= 0 && index < items.Length)
            {
                return items[index];
            }
            return null;
        }

        public override void InitUI()
        {
            base.InitUI();
            items = GetComponentsInChildren<mui_itemview_commodity>(true);
        }

        /// <summary>Shows every slot again, from the first, so each loads its item anew.</summary>
        public void Reset()
        {
            UpdateLayout();
            UpdateUI();
            for (int i = 0; i < items.Length; i++) OnItemDisplayed(i, items[i]);
        }
    }
}
