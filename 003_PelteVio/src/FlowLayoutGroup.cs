/*
 * Derives from Unity's LayoutGroup but leaves all four layout callbacks empty, so it computes no
 * sizes and moves no children.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlowLayoutGroup : LayoutGroup
{
    /// <summary>
    /// Called by the layout system to calculate the horizontal preferred size.
    /// </summary>
    public override void CalculateLayoutInputHorizontal()
    {

    }
    public override void CalculateLayoutInputVertical()
    {

    }
    public override void SetLayoutHorizontal()
    {
       
    }

    public override void SetLayoutVertical()
    {

    }
}
