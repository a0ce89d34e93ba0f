// Stand-in for the EasyTouch plug-in's gesture object (a Unity store asset for touch and mouse gestures), the 3D
// view's gesture input that UIManager.m_EasyTouch shows in design mode and hides elsewhere: the least of it, drag
// to turn. While its object is active, a drag with the right mouse button (once the pointer has gone 10 pixels from
// the press) turns the view: degreesPerPixel of yaw about the world's up axis for each pixel the pointer goes
// right, and of pitch about the view's right axis for each pixel it goes down (held within 89 degrees of level).
// A right click without a drag turns nothing.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    /// <summary>The camera the drag turns.</summary>
    public Transform view;
    public float degreesPerPixel = 0.2f, dragThreshold = 10f;
    Vector3 m_last;
    bool m_dragging;

    void Update()
    {
        if (Input.GetMouseButtonDown(1)) { m_last = Input.mousePosition; m_dragging = false; }
        if (!Input.GetMouseButton(1)) return;
        Vector3 d = Input.mousePosition - m_last;
        if (!m_dragging && d.magnitude < dragThreshold) return;
        m_dragging = true;
        m_last = Input.mousePosition;
        Vector3 e = view.eulerAngles;
        float pitch = Mathf.Clamp((e.x > 180 ? e.x - 360 : e.x) - d.y * degreesPerPixel, -89, 89);
        view.rotation = Quaternion.Euler(pitch, e.y + d.x * degreesPerPixel, 0);
    }
}
