/*
 * Its button sends the event that looks up a sample house by id, then hides itself to end this
 * guide step.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio;
public class UserGuide_SelectHouseType : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OnClickSelectHouseTypeButton);
    }

    void OnClickSelectHouseTypeButton()
    {
        PelteVio.PelteVio.SendEvent("UseGuide_SearchSampleHouseById");
        gameObject.SetActive(false);
    }
}
