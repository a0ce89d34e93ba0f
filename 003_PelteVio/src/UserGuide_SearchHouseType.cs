/*
 * On click, loads and places the next guide panel, announces the search click, and hides this
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio;
public class UserGuide_SearchHouseType : MonoBehaviour
{
    public Button searchButton;
    // Use this for initialization
    void Start()
    {
        searchButton.onClick.AddListener(OnClickedSearchButton);
    }

    void OnClickedSearchButton()
    {
        GameObject _House = Instantiate(Resources.Load("Prefabs/SearchAnyoneHouseType2")) as GameObject;
        GameObject _parent = GameObject.Find("UserGuideParents1");
        if (_parent != null)
        {
            // If "UserGuideParents1" is not found, the panel stays without a parent, and the
            // position set below is then in world space.
            _House.transform.parent = _parent.transform;
        }
        _House.transform.localPosition = new Vector2(103, 134);
        PelteVio.PelteVio.SendEvent("UseGuide_ClickSearchHouse");

        gameObject.SetActive(false);
    }
}
