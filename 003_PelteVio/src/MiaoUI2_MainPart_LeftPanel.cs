/*
 * Tracks whether the pointer is over the left product panel through Unity's event system and
 * exposes the component as a static instance; MiaoModelLoderSystem reads pointerEnter to tell when
 * a dragged product leaves the panel.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DestroyObject = UnityEngine.Object;
using ElraNix;
using ElraNix.DataNotConfuser;
using MelviBex;

public class MiaoUI2_MainPart_LeftPanel : MonoBehaviour, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
{
    public static MiaoUI2_MainPart_LeftPanel instance = null;

    public bool pointerEnter = false;

    public void OnPointerEnter(PointerEventData eventData)
    {
        pointerEnter = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        pointerEnter = false;
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
