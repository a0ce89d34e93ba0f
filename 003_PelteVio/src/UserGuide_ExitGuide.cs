/*
 * When the exit button is pressed, sends the quit event for the guide that matches the main UI's
 * current mode. UserGuideManager handles all three event names, and any mode other than view,
 * design or paint sends nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserGuide_ExitGuide : MonoBehaviour
{
    public Button exitButton;

    void Start()
    {
        exitButton.onClick.AddListener(OnClickedQuitButton);
    }

    void OnClickedQuitButton()
    {
        if (ElraNix.VRRoomMainUI2.instance.MInterfaceMode.Equals(ElraNix.InterfaceMode.ViewMode))
        {
            PelteVio.PelteVio.SendEvent("UseGuide_QuitViewUI");
        }
        else if (ElraNix.VRRoomMainUI2.instance.MInterfaceMode.Equals(ElraNix.InterfaceMode.DesignMode))
        {
            PelteVio.PelteVio.SendEvent("UseGuide_QuitDesignUI");
        }
        else if (ElraNix.VRRoomMainUI2.instance.MInterfaceMode.Equals(ElraNix.InterfaceMode.PaintMode))
        {
            PelteVio.PelteVio.SendEvent("UseGuide_QuitPaintUI");
        }
    }

    void Update()
    {

    }
}
