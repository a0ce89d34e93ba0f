/*
 * Turns a recent-search label into a clickable entry that splits its text at '/' and passes the
 * parts to the house search UI as the new keywords.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// MonoBehaviour,绑定物体，点击该物体，改变搜索框参数，并且执行搜索功能
/// </summary>
public class RecentSearchKeyWord : MonoBehaviour
{
    /// <summary>
    /// 搜索框ＵＩ
    /// </summary>
    [SerializeField]
    private ElraNix.HouseSearchUIManager mHouseSearchUI;
    /// <summary>
    /// 文本
    /// </summary>
    private Text mText;
    /// <summary>
    /// Button
    /// </summary>
    private Button mButton;

    void Start()
    {
        mText = gameObject.GetComponent<Text>();
        // The Button is added at runtime, so the label needs no button in the prefab.
        mButton = gameObject.AddComponent<Button>();
        mButton.onClick.AddListener(OnClickSearch);
    }

    private void OnClickSearch()
    {
        string textValue = mText.text;
        string[] textValues = textValue.Split('/');
        // "a/b" gives ("a","b") and "a/b/c" also gives ("a","b"); text without '/' gives the whole
        // text and an empty second keyword.
        if (textValues.Length >= 2)
        {
            mHouseSearchUI.ChangeSearchKeyword(textValues[0], textValues[1]);
        }
        else if (textValues.Length == 1)
        {
            mHouseSearchUI.ChangeSearchKeyword(textValues[0], string.Empty);
        }
    }
    
}
