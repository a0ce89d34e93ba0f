// Stand-in for MaterialUI's MaterialDropdown (the MaterialUI plugin): a drop-down menu of items. Its callers read
// and reset currentlySelected, the index of the item the user chose (-1: none). Show (which the button it sits on
// calls, as the inspector wires it) shows the menu below the drop-down, on a canvas of its own over the screen: one
// pressable item per option of optionDataList, one under another, each the drop-down's size and labelled with its
// option's text. Pressing an item sets currentlySelected to its index, hides the menu and invokes onItemSelected
// with that index. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MaterialUI
{
    public class MaterialDropdown : MonoBehaviour
    {
        [Serializable] public class MaterialDropdownEvent : UnityEvent<int> { }

        public int currentlySelected { get; set; } = -1;
        public OptionDataList optionDataList { get; set; } = new OptionDataList();
        public MaterialDropdownEvent onItemSelected { get; set; } = new MaterialDropdownEvent();
        GameObject m_list;

        /// <summary>Shows the menu of the options below the drop-down.</summary>
        public void Show()
        {
            Hide();
            m_list = new GameObject("DropdownList", typeof(RectTransform));
            m_list.transform.SetParent(transform, false);
            Canvas canvas = m_list.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 30000;
            Vector2 size = ((RectTransform)transform).rect.size;
            var list = (RectTransform)m_list.transform;
            list.anchorMin = list.anchorMax = Vector2.zero;
            list.pivot = new Vector2(0, 1);
            list.anchoredPosition = Vector2.zero;
            list.sizeDelta = new Vector2(size.x, size.y * optionDataList.options.Count);
            for (int i = 0; i < optionDataList.options.Count; i++)
            {
                int index = i;
                var item = new GameObject("Item" + i, typeof(RectTransform));
                item.transform.SetParent(m_list.transform, false);
                var rt = (RectTransform)item.transform;
                rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(0, 1);
                rt.anchoredPosition = new Vector2(0, -size.y * i);
                rt.sizeDelta = size;
                item.AddComponent<Image>();
                item.AddComponent<Button>().onClick.AddListener(() => Select(index));
                var label = new GameObject("Text", typeof(RectTransform));
                label.transform.SetParent(item.transform, false);
                var lt = (RectTransform)label.transform;
                lt.anchorMin = Vector2.zero; lt.anchorMax = Vector2.one; lt.sizeDelta = Vector2.zero;
                Text text = label.AddComponent<Text>();
                text.text = optionDataList.options[i].text;
                text.raycastTarget = false;
            }
        }

        /// <summary>Hides the menu.</summary>
        public void Hide()
        {
            if (m_list != null) Destroy(m_list);
            m_list = null;
        }

        void Select(int index)
        {
            currentlySelected = index;
            Hide();
            onItemSelected.Invoke(index);
        }
    }

    /// <summary>The drop-down's options.</summary>
    [Serializable]
    public class OptionDataList
    {
        public List<OptionData> options { get; set; } = new List<OptionData>();
    }

    /// <summary>One option of a drop-down: its label.</summary>
    [Serializable]
    public class OptionData
    {
        public string text { get; set; }
    }
}
