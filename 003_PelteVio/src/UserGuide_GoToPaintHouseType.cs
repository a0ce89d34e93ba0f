using UnityEngine;
using UnityEngine.UI;

public class UserGuide_GoToPaintHouseType : MonoBehaviour
{

    public Button GotoPaintHouseButton;

    // Use this for initialization
    void Start()
    {

        GotoPaintHouseButton.onClick.AddListener(OnClickGoToPaintHouse);

    }

    /// <summary>
    /// Empty, so the button has a listener but the click has no effect.
    /// </summary>
    void OnClickGoToPaintHouse()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }
}
