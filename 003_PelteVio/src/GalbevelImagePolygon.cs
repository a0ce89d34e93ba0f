/*
 * Draws a filled polygon UI graphic from a list of local points and limits pointer hits to that
 * polygon. SetPolygon stores the list and calls UpdateGeometry, which makes Unity rebuild the mesh
 * through OnPopulateMesh, and the hit test reuses the same points.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GalbevelImagePolygon : MaskableGraphic, ICanvasRaycastFilter
{

    [SerializeField]
    private List<Vector2> m_szPolygonPoint = null;
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        // Fewer than three points cannot enclose an area, so the mesh is left empty and an error
        // is logged.
        if (m_szPolygonPoint == null || m_szPolygonPoint.Count < 3)
        {
            Debug.LogError("error: 数据点错误");
            return;
        }
        for (int i = 0; i < m_szPolygonPoint.Count; i++)
        {
            vh.AddVert(m_szPolygonPoint[i], color, Vector2.zero);
        }
        for (int i = 0; i < m_szPolygonPoint.Count / 2; i++)
        {
            vh.AddTriangle(i, i + 1, m_szPolygonPoint.Count - i - 2);

        }
        for (int i = m_szPolygonPoint.Count / 2; i < m_szPolygonPoint.Count - 1; i++)
        {
            vh.AddTriangle(i, i + 1, m_szPolygonPoint.Count - i - 2);
        }
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {

        Vector2 vec = eventCamera.ScreenToWorldPoint(sp);
        if (GalbevelMathPointInPolygon.PointInPolygon(vec, m_szPolygonPoint))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置多边形的数据点
    /// </summary>
    /// <param name="szVerctor"></param>
    public void SetPolygon(List<Vector2> szVerctor)
    {
        // The caller's list is kept by reference, so later edits to it show up only after the next
        // geometry update.
        this.m_szPolygonPoint = szVerctor;
        this.UpdateGeometry();
    }
}
