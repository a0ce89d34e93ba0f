using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Raises its event on every second left-button click; right-button clicks are only logged.
/// </summary>
public class OnClickRightMouseButtonFinish : MonoBehaviour, IPointerClickHandler
{
    private int count;
    public event System.EventHandler OnClicikRightMouseTwiceEvent;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.pointerId == -1)
        {
            Debug.Log("点击了鼠标右键");
        }

        if (eventData.pointerId == -2)
        {
            count++;
            Debug.Log("点击了鼠标左键");
            // The counter resets on every second click, whether or not a handler is attached.
            if (count == 2)
            {
                if (OnClicikRightMouseTwiceEvent != null)
                    OnClicikRightMouseTwiceEvent(this, null);
                count = 0;
            }
        }
    }
}
