using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen with one back button, wired on Start.
/// </summary>
public class mui_AboutMiaoZaiMaiApp_Info : MonoBehaviour {

    public Button backButton;

	// Use this for initialization
	void Start () {
        backButton.onClick.AddListener(OnClickBackButton);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void OnClickBackButton()
    {
    }
}
