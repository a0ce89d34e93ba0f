using UnityEngine;
using UnityEngine.UI;

public class UserGuide_PaintHouseType : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

        gameObject.GetComponent<Button>().onClick.AddListener(OnClickPaintHouseType);
    }

    /// <summary>
    /// Each click sends the event; the button is never disabled.
    /// </summary>
    void OnClickPaintHouseType()
    {
        PelteVio.PelteVio.SendEvent("UseGuide_Search_GotoPaintHouseScene");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
