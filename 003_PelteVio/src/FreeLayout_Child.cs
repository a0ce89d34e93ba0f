/*
 * Marker component with empty Start and Update; FreeLayout_Grid stacks every active object
 * carrying it.
 */
using UnityEngine;

public class FreeLayout_Child : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }
}
