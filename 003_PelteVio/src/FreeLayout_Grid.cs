/*
 * Stacks FreeLayout_Child rects top-down, once in Start or on demand, then sets its own height to
 * the stacked total.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeLayout_Grid : MonoBehaviour
{
    void Start()
    {
        FreeLayout();
    }

    void Update()
    {
    }
    public void FreeLayout()
    {
        FreeLayout_Child[] childs = this.GetComponentsInChildren<FreeLayout_Child>();
        RectTransform rect;
        float y = -1; //由于对象自身0坐标偏差一个像素值

        for (int i = 0; i < childs.Length; i++)
        {
            rect = childs[i].GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(0, y);
            // Each child is placed one pixel below the previous one. With heights 40 and 60, they
            // sit at y = -1 and y = -42, and y ends at -103, so the parent becomes 103 high.
            y -= rect.sizeDelta.y + 1; //由于对象自身0坐标偏差一个像素值
        }

        rect = this.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, Mathf.Abs(y)); //修正父对象的高度，ScrollView中的content才会生效
    }
}
