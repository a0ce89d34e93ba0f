/*
 * Holds an empty method that Unity runs once at startup through RuntimeInitializeOnLoadMethod,
 * plus an empty pointer-enter handler.
 */
using UnityEngine;
using UnityEngine.UI;



public class SoftElementChooser
{
    [RuntimeInitializeOnLoadMethod]
    static void _init()
    {
    }

    static void ElementBehaviour_OnAnyPointerEnterEvent(object sender, NorreVia.EventSystems.UnityEventArgs<UnityEngine.EventSystems.PointerEventData> e)
    {

        
    }
}
