/*
 * Declares a Button field and empty Start and Update methods; the component performs no work at
 * runtime.
 */
using UnityEngine;
using ElraNix;
using UnityEngine.UI;
using BestHTTP;
using ElraNix.DataNotConfuser;

public class AutoLoginButton : MonoBehaviour
{
    Button mbutton;
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
