/*
 * Toggles a panel on each openButton click and swaps the button sprite to match: closeSprite while
 * the panel is shown, and the sprite captured in Start while it is hidden.
 */
using ElraNix;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

 

public class MiaoFamilystage : MonoBehaviour {
    public Image familystageImage;
    public Button openButton;
    public Button familystageButton;
    public Sprite closeSprite;
    public GameObject obj;
    bool isalive;
    Sprite openSprite;
    // Use this for initialization
    void Start () {
       openButton.onClick.AddListener( OnClick_OpenButton );
       // Captured once, so the open sprite is whatever the button showed at Start.
       openSprite = openButton.GetComponent<Image>().sprite;
    }

    void OnClick_OpenButton()
    {        
        // A null sprite leaves the button image unchanged, but the panel still toggles.
        isalive = obj.gameObject.activeSelf;
        if (isalive)
        {
            if (openSprite != null)
            {
                openButton.GetComponent<Image>().sprite = openSprite;
            }
        }
        if (!isalive)
        {
            if (closeSprite != null)
            {
                openButton.GetComponent<Image>().sprite = closeSprite;
            }
        }
        obj.gameObject.SetActive(!isalive);
    }
	// Update is called once per frame
	void Update () {
		
	}



}
