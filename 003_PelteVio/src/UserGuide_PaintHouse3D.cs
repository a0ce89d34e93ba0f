/*
 * Its button sends the event that moves the guide to the design scene, then hides itself so it
 * cannot be pressed again while hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio;
public class UserGuide_PaintHouse3D : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OnClickedDecorationButton);
    }

    void OnClickedDecorationButton()
    {
        PelteVio.PelteVio.SendEvent("UseGuide_GotoDesignSceneBySearchSampleHouse");

        gameObject.SetActive(false);
    }
}
