/*
 * Turns a TreeNode hierarchy into a vertical list of TreeNodeView rows under a content panel.
 * InitUI destroys the old rows, walks each child of the root depth first and clones the template
 * for the node's depth, linking node and view both ways. UpdateUI then stacks the visible rows top
 * to bottom, placing each at its template's x, and sizes the panel to fit. TreeNode keeps the
 * parent link and child list that the path helpers and the layout rely on. Path lookups match
 * child text segment by segment from the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaDex.Components.Complex
{
    /*

     基于 treenode 实现的一个树形组件
     */
    [AddComponentMenu("MiaoUI/Complex/MiaoUITreeView")]
    public class MiaoUITreeView : GalbevelUIView
    {
        /// <summary>
        /// Not serialized, so each instance starts with an empty root; assigning RootNode rebuilds
        /// the rows.
        /// </summary>
        [NonSerialized]
        RootTreeNode rootNode = new RootTreeNode();

        /// <summary>
        /// 回调
        /// </summary>
        public event EventHandler<TreeNodeViewArgs> OnItemViewClickedEvent;


        public GalbevelUIPanel content;
        public float default_layerIndent = 20;
        /// <summary>
        /// Its height is used for rows whose depth has no entry in template_itemviews.
        /// </summary>
        public TreeNodeView default_template_itemview;
        /// <summary>
        /// Indexed by node depth: entry 1 is used for children of the root, entry 2 for their
        /// children, and so on; nodes deeper than the array get no row in InitUI.
        /// </summary>
        public TreeNodeView[] template_itemviews;
        /// <summary>
        /// Rows in depth-first order, which is also the order in which UpdateUI stacks them.
        /// </summary>
        List<TreeNodeView> list_view = new List<TreeNodeView>();




        public static MiaoUITreeView CreateByThem(Transform parent,string them = null)
        {
            return GalbevelUIBehaviour.CreateByThem<MiaoUITreeView>(parent,them);
        }

        public void OnItemViewClicked(TreeNodeView view)
        {
            OnItemViewClickedEvent?.Invoke(this, new TreeNodeViewArgs(view));
        }





        public RootTreeNode RootNode
        {
            get
            {
                return rootNode;
            }

            set
            {
                rootNode = value;
                InitUI();
            }
        }



        /// <summary>
        /// Finds, among the panel's direct children, the view linked to each direct child of the
        /// node and marks it spread, then relayouts; deeper descendants are not touched.
        /// </summary>
        public void DoSpreadAllRootChildren(TreeNode treenode)
        {
            foreach (var item in treenode.children)
            {
                var node = item;
                content.gameObject.ForEachOnlyRootChildren((child) =>
                {
                    var view = child.GetComponent<TreeNodeView>();
                    if (view.node == node)
                    {
                        view.isSpread = true;
                    }
                });
            }
            UpdateUI();
        }
        /// <summary>
        /// Same search as DoSpreadAllRootChildren, but marks each matching row as not spread before
        /// the relayout.
        /// </summary>
        public void DoCloseAllRootChildren(TreeNode treenode)
        {
            foreach (var item in treenode.children)
            {
                var node = item;
                content.gameObject.ForEachOnlyRootChildren((child) =>
                {
                    var view = child.GetComponent<TreeNodeView>();
                    if (view.node == node)
                    {
                        view.isSpread = false;
                    }
                });
            }
            UpdateUI();
        }
        /// <summary>
        /// Old rows are destroyed and the list cleared before new rows are created, and UpdateUI
        /// runs last so the new rows get positions; with a null root the panel is left empty.
        /// </summary>
        public override void InitUI()
        {
            base.InitUI();
            foreach (var item in list_view)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }
            list_view.Clear();
            content.transform.ForEachOnlyRootChildren((tf) => UnityEngine.Object.Destroy(tf.gameObject));

            if (rootNode == null) return;
            foreach (var item in rootNode.children)
            {
                // The depth-first list starts with the child itself, so parents always precede
                // their descendants in list_view.
                List<TreeNode> testlist = item.GetAllChildren_DepthFirst();
                
                foreach (var node in testlist)
                {
                    int layer = node.layer;
                    if (layer < this.template_itemviews.Length)
                    {
                        //符合层数的
                        var view = template_itemviews[layer].CreateNew<TreeNodeView>(content.transform);
                        node.SetView(view);
                        view.treeview = this;
                        list_view.Add(view);
                    }
                }
            }
            UpdateUI();
        }

        /// <summary>
        /// Stacks rows in list order: each visible row goes at y = -(sum of the heights above it),
        /// e.g. two visible rows of height 30 land at 0 and -30 and the panel becomes 60 tall. Rows
        /// that are not visible take no space but still get UpdateUI.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            int y_count = 0;
            float y =0;
            float x = 0;
            float width =0;
            float height =0;
            foreach (var ui in list_view)
            {
                if (ui.isVisible())
                {
                    y_count++;
                    int layer = ui.node.layer;
                    if (layer < this.template_itemviews.Length)
                    {
                        //符合层数的
                        x = this.template_itemviews[layer].rectTransform.localPosition.x;
                        // Panel width is the widest template extent, template x plus template
                        // width, over the visible rows.
                        width = width > x + this.template_itemviews[layer].rectTransform.sizeDelta.x ? width : x + this.template_itemviews[layer].rectTransform.sizeDelta.x;

                        var _tranform = ui.transform as RectTransform;
                        var pos = _tranform.localPosition;
                        pos.y = -y;
                        pos.x = x;
                        _tranform.localPosition = pos;
                        if (ui.isVisible())
                        {
                            y += this.template_itemviews[layer].rectTransform.sizeDelta.y;
                        }
                    }
                    else
                    {
                        // The fallback x is depth times default_layerIndent, e.g. depth 3 with 20
                        // gives x = 60.
                        x = layer * this.default_layerIndent;

                        var _tranform = ui.transform as RectTransform;
                        var pos = _tranform.localPosition;
                        pos.y = -y;
                        pos.x = x;
                        _tranform.localPosition = pos;
                        if (ui.isVisible())
                        {
                            y += this.default_template_itemview.rectTransform.sizeDelta.y;
                        }
                    }
                    height = y;
                    content.Size = new Vector2(width,height);
                }
                ui.UpdateUI();
            }
        }

        public override void RefushUI()
        {

        }


        /// <summary>
        /// Only drops the root; existing rows stay until InitUI runs, which then builds none.
        /// </summary>
        public void Clear()
        {
            this.rootNode = null;
        }


        #region 路径寻址
        /// <summary>
        /// Walks down from RootNode one segment at a time, taking the first child whose text
        /// matches; a missing segment returns null and an empty path returns the root. At most 30
        /// segments are consumed, so a longer path returns the node at depth 30.
        /// </summary>
        public TreeNode GetNodeByPath(params string[] path)
        {
            var queue = new Queue<string>(path);
            TreeNode node = RootNode;
            if (node == null) return null;
            for (int i = 0; i < 30 && queue.Count > 0; i++)
            {
                string str = queue.Dequeue();

                bool flag = false;
                foreach (var item in node.children)
                {
                    if (item.text == str)
                    {
                        flag = true;
                        node = item;
                        break;
                    }
                }
                if (!flag)
                {
                    //找不到的分支
                    return null;
                }
            }
            return node;
        }
        /// <summary>
        /// Creates each missing node along the path, e.g. ("A","B") when only A exists finds A,
        /// adds a new "B" under it and returns that node. Every prefix is looked up again from the
        /// root, and with a null root nothing is created and null comes back.
        /// </summary>
        public TreeNode AddNodeByPath(params string[] path)
        {
            TreeNode parent = RootNode;
            for (int i = 0; i < path.Length; i++)
            {
                var arry = new string[i + 1];
                for (int j = 0; j < i + 1; j++)
                {
                    arry[j] = path[j];
                }
                var node = GetNodeByPath(arry);
                if (node == null  && parent!=null)
                {
                    node = new TreeNode(path[i]);
                    node.SetParent(parent);
                }
                parent = node;
            }
            return parent;
        }
        /// <summary>
        /// Detaches the found node from its parent, keeping its subtree, and returns it; the rows
        /// are not rebuilt here.
        /// </summary>
        public TreeNode DeleteNodeByPath(params string[] path)
        {
            var node = GetNodeByPath(path);
            if (node!=null)
            {
                node.SetParent(null);
            }
            return node;
        }
        #endregion
    }

    [Serializable]
    public class RootTreeNode : TreeNode
    {
    }

    [Serializable]
    public class TreeNode
    {

        public TreeNode()
        {
        }
        public TreeNode(string label, TreeNode parent = null)
        {
            this.text = label;
            this.SetParent(parent);
        }
        public TreeNode(string label, Sprite icon_open, Sprite icon_close, TreeNode parent = null)
        {
            text = label;
            SetParent(parent);
            this.icon_close = icon_close;
            this.icon_open = icon_open;
        }
        public TreeNodeView view;

        public TreeNode parent;
        public string text;
        public Sprite icon_open;
        public Sprite icon_close;
        public List<TreeNode> children = new List<TreeNode>();




        /// <summary>
        /// Depth is the number of ancestors, so the root is 0 and its children are 1. The walk
        /// stops after 1010 steps and then returns 0, which also ends a cycle of parent links.
        /// </summary>
        public int layer
        {
            get
            {
                int i = 0;
                TreeNode node = this.parent;
                while (i < 1010)
                {
                    if (node == null)
                    {
                        return i;
                    }
                    node = node.parent;
                    i++;
                }
                return 0;
            }
        }

        #region 寻址方法1
        /// <summary>
        /// Pushes this node and then each ancestor; Stack.ToArray returns the top first, so the
        /// result runs from the topmost ancestor down, e.g. [R, A, B] for node B under A under R.
        /// </summary>
        public string[] GetPath()
        {
            // ans将包含从根到当前节点的路径
            var stack = new Stack<string>();
            stack.Push(this.text);
            var node = this.parent;
            while (node != null)
            {
                stack.Push(node.text);
                node = node.parent;
            }
            return stack.ToArray();
        }
        /// <summary>
        /// Joins the same texts from the top down with split between them, e.g. "R-A-B" for B.
        /// </summary>
        public string GetPathString(string split = "-")
        {
            var spilt = split;
            // ans将包含从根到当前节点的路径
            var stack = "" + this.text;
            var node = this.parent;
            while (node != null)
            {
                stack = node.text + spilt + stack;
                node = node.parent;
            }
            return stack;
        }
        /// <summary>
        /// Keeps parent and children in step: this node is removed from the old parent's list
        /// before being added to the new one, so a move leaves it listed only under its new parent.
        /// Passing null only detaches.
        /// </summary>
        public void SetParent(TreeNode node)
        {
            if (this.parent!=null)
            {
                parent.children.Remove(this);
            }
            this.parent = node;
            if (this.parent!=null)
            {
                node.children.Add(this);
            }
        }
        /// <summary>
        /// Links node and view both ways, copies the icons and names the view's GameObject after
        /// the node text.
        /// </summary>
        public void SetView(TreeNodeView view)
        {
            this.view = view;
            view.node = this;
            view.icon_open = icon_open;
            view.icon_close = icon_close;
            this.view.name = this.text;
        }
        #endregion





        #region 多孩子节点按顺序生成方法
        /// <summary>
        /// Pre-order walk that includes this node: children are pushed to the front in reverse so
        /// the first child comes out next, e.g. A with children B (which has child D) and C gives
        /// A, B, D, C.
        /// </summary>
        public List<TreeNode> GetAllChildren_DepthFirst()
        {
            var sb = new List<TreeNode>();
            var stack = new LinkedList<TreeNode>();
            stack.AddFirst(this);
            while (stack.Count > 0)
            {
                TreeNode current = stack.First();
                stack.RemoveFirst();
                sb.Add(current);
                for (int i = current.children.Count; i > 0; i--)
                {
                    TreeNode preChildren = current.children[i - 1];
                    stack.AddFirst(preChildren);
                }
            }
            return sb;
        }
        #endregion



        /// <summary>
        /// Returns the first direct child whose text matches, or null.
        /// </summary>
        public TreeNode GetSubNodeByText(string text)
        {
            foreach (var item in this.children)
            {
                if (item.text == text)
                {
                    return item;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Carries the clicked row to OnItemViewClickedEvent subscribers.
    /// </summary>
    public class TreeNodeViewArgs : EventArgs
    {
        public TreeNodeViewArgs(TreeNodeView view)
        {
            this.TreeNodeView = view;
        }
        public TreeNodeView TreeNodeView
        {
            get; set;
        }
    }

}
