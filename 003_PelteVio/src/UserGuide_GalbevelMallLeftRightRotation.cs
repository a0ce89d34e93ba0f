/*
 * Its confirm button activates the guide parent and asks for the closing step. The closing step
 * replaces this one, because the manager first destroys the step it currently shows by name.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio;

public class UserGuide_GalbevelMallLeftRightRotation : MonoBehaviour
{
    public Button knowButton;
    void Start()
    {
        knowButton.onClick.AddListener(OnClickedKnowButton);
    }

    void OnClickedKnowButton()
    {
        GameObject _parent = GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", CanvasType.normalUICanvas);
        _parent.SetActive(true);

        UserGuideManager.instance.DisplayGuideUi("OverUserGuide11", null);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
