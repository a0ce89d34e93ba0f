/*
 * First mall guide step: its confirm button activates the guide parent and asks UserGuideManager
 * for the drag-goods step, which appears after the manager's short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio;
public class UserGuide_GalbevelMallGuide : MonoBehaviour
{
    public Button knowButton;
    // Use this for initialization
    void Start()
    {
        knowButton.onClick.AddListener(OnClickedKnowButton);
    }

    void OnClickedKnowButton()
    {
        GameObject _parent = GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", CanvasType.normalUICanvas);
        _parent.SetActive(true);

        UserGuideManager.instance.DisplayGuideUi("GalbevelMallDragGoodsGuide9", null);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
