/*
 * Shows or hides every object in an inspector-assigned list together, in list order. A null list
 * leaves everything unchanged, so the list can be left unassigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveOrDisactiveList : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> objs;

    public void SetActive()
    {
        if (objs != null)
        {
            int _count = objs.Count;
            for (int i = 0; i < _count; ++i)
            {
                objs[i].SetActive(true);
            }
        }
    }
    public void DisActive()
    {
        if (objs != null)
        {
            int _count = objs.Count;
            for (int i = 0; i < _count; ++i)
            {
                objs[i].SetActive(false);
            }
        }
    }

}
