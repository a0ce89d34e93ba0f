/*
 * Shows or hides one inspector-assigned object through two public methods, and does nothing when
 * no object is assigned.
 */
using UnityEngine;

public class ActiveOrDisactive : MonoBehaviour
{
    [SerializeField]
    private GameObject obj;

    public void SetActive() {
        if(obj != null)
        {
            obj.SetActive(true);
        }
    }
    public void DisActive()
    {
        if (obj != null)
        {
            obj.SetActive(false);
        }
    }

}
