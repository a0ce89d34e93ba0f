/*
 * Sends EnablePaintUIKey as false while this object is enabled and as true once it is disabled, so
 * those keys stay off meanwhile.
 */
using UnityEngine;

/// <summary>
///  此脚本用来控制快捷键的启用和停用 
///  mui_paint_talor&模式-->模式的启用停用
/// </summary>
public class CtrlPaintUIKeyOperation : MonoBehaviour {

    public void OnEnable()
    {
        PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.EnablePaintUIKey,false);
    }
    public void OnDisable()
    {
        PelteVio.PelteVio.SendEvent(PelteVio.ConstEventName.EnablePaintUIKey, true);
    }
}
