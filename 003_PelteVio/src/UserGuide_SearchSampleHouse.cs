/*
 * Its button sends the second search event and then hides itself, so this step is shown only until
 * it is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio;
public class UserGuide_SearchSampleHouse : MonoBehaviour
{
    public string[] infoArray;
    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OnClickSearchButton);
    }

    void OnClickSearchButton()
    {
        PelteVio.PelteVio.SendEvent("UseGuide_SearchHouseByProvinceAndKeyword2");
        gameObject.SetActive(false);
    }
}
