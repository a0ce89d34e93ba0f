/*
 * Builds a forest of TreeNode objects from path strings, split on a given character. Each input
 * becomes an array of segments, and the distinct first segments become roots. For each root, and
 * then for each child, the segment lists are scanned again for the distinct next segments under a
 * matching prefix. Only three levels are built, and any segments after the third are ignored.
 */
using TorlaDex.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace TorlaDex.Components.Complex
{
    public class TreeNodesCreater
    {
        List<string[]> liststrs = new List<string[]>();
        public TreeNodesCreater(string[] items,char split)
        {
            foreach (var item in items)
            {
                liststrs.Add(item.Split(split));
            }
        }
        /// <summary>
        /// Collects the distinct first segments, so duplicates across paths collapse into one root.
        /// </summary>
        string[] getroot()
        {
            HashSet<string> temp = new HashSet<string>();
            foreach (string[] item in liststrs)
            {
                temp.Add(item[0]);
            }
            return temp.ToArray();
        }
        /// <summary>
        /// Returns the distinct segments that directly follow the given prefix. Example: with paths
        /// a/b/c, a/b/d and a/e, the prefix (a) gives b and e, and (a, b) gives c and d. A path
        /// exactly as long as the prefix adds nothing.
        /// </summary>
        string[] getsubroot(params string[] fatherstr)
        {
            HashSet<string> temp = new HashSet<string>();
            foreach (string[] item in liststrs)
            {
                if (item.Length > fatherstr.Length)
                {
                    Boolean sign = true;
                    for (int i = 0; i < fatherstr.Length; i++)
                    {
                        if (item[i] != fatherstr[i])
                        {
                            sign = false;
                        }
                    }
                    if (sign)
                    {
                        temp.Add(item[fatherstr.Length]);
                    }
                }
            }
            return temp.ToArray();
        }
        /// <summary>
        /// Only the top-level nodes are returned; children are reached through the parent links set
        /// by SetParent.
        /// </summary>
        public TreeNode[] Building()
        {
            string[] roots = getroot();
            List<TreeNode> result = new List<TreeNode>();
            foreach (string fatherstr in roots)
            {
                TreeNode fatherstr_node = new TreeNode(fatherstr);
                result.Add(fatherstr_node);
                string[] children = getsubroot(fatherstr);
                foreach (string child in children)
                {
                    TreeNode child_child = new TreeNode(child);
                    child_child.SetParent(fatherstr_node);
                    string[] grandchildren = getsubroot(fatherstr,child);
                    foreach (string grandchild in grandchildren)
                    {
                        TreeNode grandchild_child = new TreeNode(grandchild);
                        grandchild_child.SetParent(child_child);
                    }
                }
            }
            return result.ToArray();
        }
        
    }
}
