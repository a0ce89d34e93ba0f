/*
 * Sends EnableScrollWithPaintInterface as false while this object is enabled and as true when it
 * is disabled.
 */
using UnityEngine;

public class PaintHouseScrollerController : MonoBehaviour {
    public void OnEnable()
    {
        PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.EnableScrollWithPaintInterface, false);
    }
    public void OnDisable()
    {
        PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.EnableScrollWithPaintInterface, true);
    }
}
