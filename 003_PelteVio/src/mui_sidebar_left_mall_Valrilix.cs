using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// (missing from the tree; written from its callers) A vertical scroll list of itemCount rows of one height that
/// keeps views only for the rows in view: Init gives the callback that binds a view to a row; as the list scrolls,
/// views of rows leaving the view are reused for rows coming in (the callback is called again for each).
/// _transDict holds the views shown, by row.
/// </summary>
public class mui_sidebar_left_mall_Valrilix : MonoBehaviour
{
    public ScrollRect scrollRect;
    /// <summary>The row view copied for each row shown.</summary>
    public RectTransform itemTemplate;
    public float itemHeight = 100f;
    public int itemCount;
    public Dictionary<int, RectTransform> _transDict = new Dictionary<int, RectTransform>();

    Action<Transform, int> onItemChanged;
    readonly List<RectTransform> spare = new List<RectTransform>();

    public void Init(Action<Transform, int> onItemChanged, int count)
    {
        this.onItemChanged = onItemChanged;
        itemCount = count;
        if (scrollRect == null)
        {
            scrollRect = GetComponent<ScrollRect>();
        }
        foreach (RectTransform t in _transDict.Values)
        {
            t.gameObject.SetActive(false);
            spare.Add(t);
        }
        _transDict.Clear();
        scrollRect.content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itemHeight * count);
        scrollRect.onValueChanged.RemoveListener(OnScroll);
        scrollRect.onValueChanged.AddListener(OnScroll);
        scrollRect.verticalNormalizedPosition = 1;
        Refresh();
    }

    void OnScroll(Vector2 position)
    {
        Refresh();
    }

    void Refresh()
    {
        RectTransform view = scrollRect.viewport != null ? scrollRect.viewport : scrollRect.transform as RectTransform;
        float viewHeight = view != null ? view.rect.height : 0f;
        float scrolled = (1 - scrollRect.verticalNormalizedPosition) * Mathf.Max(0f, itemHeight * itemCount - viewHeight);
        int first = Mathf.Max(0, Mathf.FloorToInt(scrolled / itemHeight));
        int last = Mathf.Min(itemCount - 1, Mathf.CeilToInt((scrolled + viewHeight) / itemHeight) - 1);
        foreach (int i in new List<int>(_transDict.Keys))
        {
            if (i < first || i > last)
            {
                _transDict[i].gameObject.SetActive(false);
                spare.Add(_transDict[i]);
                _transDict.Remove(i);
            }
        }
        for (int i = first; i <= last; i++)
        {
            if (_transDict.ContainsKey(i))
            {
                continue;
            }
            RectTransform t;
            if (spare.Count > 0)
            {
                t = spare[spare.Count - 1];
                spare.RemoveAt(spare.Count - 1);
            }
            else
            {
                t = Instantiate(itemTemplate, scrollRect.content, false);
            }
            t.gameObject.SetActive(true);
            t.anchoredPosition = new Vector2(t.anchoredPosition.x, -i * itemHeight);
            _transDict.Add(i, t);
            if (onItemChanged != null)
            {
                onItemChanged(t, i);
            }
        }
    }
}
