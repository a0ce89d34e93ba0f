/*
 * Keeps serialized references to a Canvas and a RectTransform; Awake is empty.
 */
using PelteVio.DrawBlue;
using PelteVio.Math;
using UnityEngine;
using UnityEngine.EventSystems;


public class GalbevelDrawCanvas: MonoBehaviour
{
    [SerializeField] private Canvas m_pCanvas;
    [SerializeField] private RectTransform m_pRectTransform;

    private void Awake()
    {
    }
}
