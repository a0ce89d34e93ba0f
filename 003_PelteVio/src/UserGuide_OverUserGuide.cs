using UnityEngine;
using UnityEngine.UI;
using PelteVio;
public class UserGuide_OverUserGuide : MonoBehaviour
{
    public Button ImmediatelyDecorateButton;

    // Use this for initialization
    void Start()
    {
        ImmediatelyDecorateButton.onClick.AddListener(OnClickedDecorateButton);
    }

    /// <summary>
    /// Sends the design quit event, which saves the design guide as finished for this version.
    /// </summary>
    void OnClickedDecorateButton()
    {
        PelteVio.PelteVio.SendEvent("UseGuide_QuitDesignUI");
    }
    // Update is called once per frame
    void Update()
    {

    }
}
