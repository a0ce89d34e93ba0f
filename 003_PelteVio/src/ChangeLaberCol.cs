/*
 * Recolours a child Text named "Text" while the pointer is over this UI element. Start caches the
 * child, pointer enter applies effectcol, and pointer exit or re-enabling restores defaultcol;
 * each handler skips the change when the child was not found.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ChangeLaberCol :MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    private Text text;
    public Color effectcol;
    public Color defaultcol;
    // Use this for initialization
    void Start()
    {
        text = transform.FindChild("Text").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (text != null)
        {
            text.color = defaultcol;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

        if (text != null)
        {
            text.color = effectcol;
        }
        else
        {
            Debug.LogError("OnPointerEnter, text is null!");
        }
    }

    public void OnEnable()
    {
        // On the first enable this runs before Start, so text is still null and the colour is left
        // as it is.
        if (text != null)
        {
            text.color = defaultcol;
        }
    }
}
