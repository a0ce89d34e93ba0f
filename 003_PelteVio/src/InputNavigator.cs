/*
 * Lets the Tab key move through Unity UI selectables. Tab moves down, or right when nothing lies
 * below, and Shift+Tab moves up, or left. When no active Selectable is selected, the first entry
 * of Selectable.allSelectables gets focus. Start caches the current EventSystem, which Update
 * reads each frame, and the select callbacks keep a flag of whether this object holds the
 * selection.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputNavigator : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    #region 属性
    private EventSystem system;
    private bool _isSelect= false;
    private bool isGetOneMessage = false;
    #endregion

    #region Unity回调
    void Start()
    {
        system = EventSystem.current;
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            Selectable next = null;
            Selectable current = null;

            // A missing selection, an inactive one or one without a Selectable all leave current
            // null, so the fallback below picks a starting point instead.
            if (system.currentSelectedGameObject != null &&
                system.currentSelectedGameObject.activeInHierarchy)
            {
                current = system.currentSelectedGameObject.GetComponent<Selectable>();
            }

            if (current != null)
            {
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                {
                    next = current.FindSelectableOnUp();

                    if (next == null)
                    {
                        next = current.FindSelectableOnLeft();
                    }
                }
                else
                {
                    next = current.FindSelectableOnDown();

                    if (next == null)
                    {
                        next = current.FindSelectableOnRight();
                    }
                }
            }
            else
            {
                // The Count check keeps indexing from failing when no selectable is registered.
                if (Selectable.allSelectables.Count > 0)
                {
                    next = Selectable.allSelectables[0];
                }
            }


            if (next != null)
            {
                next.Select();
            }
        }
    }
    #endregion
    #region IUI回调
    public void OnSelect(BaseEventData eventData)
    {
        _isSelect = true;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        _isSelect = false;
    }
    #endregion
}
