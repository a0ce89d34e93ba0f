/*
 * Its confirm button activates the guide parent and asks UserGuideManager for the rotation step.
 * Because the target is null, that step keeps its prefab position and appears after the manager's
 * short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio;

public class UserGuide_GalbevelMallDragGoodsGuide : MonoBehaviour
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

        UserGuideManager.instance.DisplayGuideUi("GalbevelMallLeftRightRotation10", null);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
