/*
 * Shows one node of a tree as a clickable row whose icon and label follow the bound TreeNode. A
 * click flips the row's expanded flag, asks the owning MiaoUITreeView to update, then reports the
 * click to it. Each UpdateUI shows or vanishes the row by walking up node.parent and checking the
 * isSpread flag on each ancestor's view. The TreeNode field is not serialized, so it must be bound
 * at run time before UpdateUI does anything.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaDex.Components.Complex
{
    public class TreeNodeView : GalbevelUIView
    {
        public MiaoUITreeView treeview;
        [NonSerialized]
        public TreeNode node;
        public Sprite icon_open, icon_close;

        public GalbevelUIImage item_icon;
        public GalbevelUILabel item_text;
        /// <summary>
        /// True means expanded: the open icon is used and descendants may be visible; each click
        /// toggles it.
        /// </summary>
        public Boolean isSpread = false;
        public override void InitUI()
        {
            base.InitUI();
        }

        public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            // The flag flips before the tree updates, so that refresh already sees the new state.
            this.isSpread = !this.isSpread;
            if (this.treeview != null)
            {
                this.treeview.UpdateUI();
                this.treeview.OnItemViewClicked(this);
            }
        }



        /// <summary>
        /// A node is visible when every ancestor view between it and the RootTreeNode is expanded.
        /// Example: root → A (collapsed) → B → this node: the walk starts at B, passes it if B is
        /// expanded, meets A with isSpread false and returns false. A node with no parent is not
        /// visible; if the parent has no view, the walk is skipped and the node counts as visible.
        /// </summary>
        public Boolean isVisible()
        {
            //如果为空
            if (node == null)
            {
                return false;
            }
            //如果父节点为空
            if (node.parent == null)
            {
                return false;
            }
            //如果父节点是根节点，也就是第一层级
            if (node.parent is RootTreeNode)
            {
                return true;
            }
            if (node.parent.view != null)
            {
                TreeNode temp = this.node.parent;
                while (temp != null)
                {
                    if (temp is RootTreeNode)
                    {
                        break;
                    }
                    if (temp.view != null && temp.view.isSpread == false)
                    {
                        return false;
                    }
                    temp = temp.parent;
                }

            }
            return true;
        }
        public override void UpdateUI()
        {
            base.UpdateUI();
            if (node == null)
            {
                return;
            }
            if (this.isVisible())
            {
                Show();
            }
            else
            {
                Vanish();
            }
            if (item_icon != null)
            {
                // When the sprite for the current state is missing, the icon is hidden rather than
                // left showing the other state's sprite.
                if (isSpread)
                {
                    if (icon_open != null)
                    {
                        item_icon.Sprite = icon_open;
                        item_icon.Show();
                    }
                    else
                    {
                        item_icon.Hide();
                    }
                }
                else
                {
                    if (icon_close != null)
                    {
                        item_icon.Show();
                        item_icon.Sprite = icon_close;
                    }
                    else
                    {
                        item_icon.Hide();
                    }
                }

            }
            // The label text and the GameObject name are updated only when a label is assigned;
            // rows without item_text keep their name.
            if (item_text != null)
            {
                item_text.Text = node.text;
                this.name = node.text;
            }
        }
    }
}
