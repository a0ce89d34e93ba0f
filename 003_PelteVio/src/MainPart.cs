/*
 * A MonoBehaviour with empty Start and Update methods; it performs no work.
 */
using ElraNix;
using UnityEngine;
using UnityEngine.UI;

public class MainPart : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
