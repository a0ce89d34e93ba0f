/*
 * This is a multi-select dropdown. It clones one Toggle-plus-Text row from template under content
 * for each style name, and keeps each row's Text mapped to its Toggle in checkBoxData. Ticked
 * names are mirrored into laberText as tab-terminated entries. The button toggles the scroll view,
 * and leaving the pointer hides it. OnEnable builds the rows at once if StyleDropdownListLoader
 * already holds a list. Otherwise it waits for the HouseStyleListLoaded event and builds them in
 * RefreshUIData. In both paths the rows must exist before SetSeletedDropdownList runs, because
 * ticking only touches existing rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using ElraNix;
using PelteVio;
using UnityEngine.EventSystems;

/// <summary>
/// 下拉多选
/// </summary>
public class DropdownCheckbox : MonoBehaviour, IPointerExitHandler
{
    /// <summary>
    /// 内容容器：用于添加 item
    /// </summary>
    public RectTransform content;

    /// <summary>
    /// CheckBox 条目模板
    /// </summary>
    public RectTransform template;

    /// <summary>
    /// 框体
    /// </summary>
    public RectTransform scrollRectView;

    /// <summary>
    /// checkbox 数据源
    /// </summary>
    public Dictionary<Text, Toggle> checkBoxData = new Dictionary<Text, Toggle>();

    /// <summary>
    /// Entries are run through StyleDropdownListLoader.TryGetStyleName before they are matched
    /// against row labels. Entries that do not resolve are ignored.
    /// </summary>
    public List<string> SelectedStyleList = new List<string>();

    /// <summary>
    /// Rebuilds every row from scratch with all toggles off.
    /// </summary>
    private void SetDropDownList(List<string> _listOfStyle)
    {
        SetUIData(_listOfStyle);
    }

    /// <summary>
    /// 根据风格列表数据刷新
    /// </summary>
    /// <param name="_listOfSelectedStyle"></param>
    public void SetSeletedDropdownList(List<string> _listOfSelectedStyle)
    {
        Debug.Log("设置已经选中的风格状态！！！");
        List<string> selectedStyle = new List<string>();
        // Names that TryGetStyleName cannot resolve are dropped here.
        for (int i = 0, length = _listOfSelectedStyle.Count; i < length; i++)
        {
            string styleName = null;
            if (StyleDropdownListLoader.TryGetStyleName(_listOfSelectedStyle[i], out styleName))
            {
                selectedStyle.Add(styleName);
            }
        }
        // This is a snapshot of the current row labels. A resolved name with no matching row is
        // skipped.
        Dictionary<string, bool> tmpDic = GetUIData();
        foreach (var item in selectedStyle)
        {
            if (tmpDic.ContainsKey(item))
            {
                // Turning a Toggle on fires its onValueChanged, so OnValueChanged appends the name
                // to laberText as each row is ticked.
                SetUIData(item, true);
            }
        }
    }

    public void OnEnable()
    {
        if (StyleDropdownListLoader.mHouseStyleStrList != null && StyleDropdownListLoader.mHouseStyleStrList.Count != 0)
        {
            // The label is cleared before the rebuild. The new rows start unticked, and ticking
            // the selected ones appends their names again, so no name is doubled.
            laberText.text = null;
            SetDropDownList(StyleDropdownListLoader.mHouseStyleStrList);
            SetSeletedDropdownList(SelectedStyleList);
        }
        else
        {
            // OnDisable removes this registration. RefreshUIData also removes it once a non-empty
            // list has been built.
            PelteVio.PelteVio.RegisterEvent(ConstEventName.HouseStyleListLoaded, RefreshUIData);
        }

    }

    public void OnDisable()
    {
        PelteVio.PelteVio.UnregisterEvent(ConstEventName.HouseStyleListLoaded, RefreshUIData);
    }
    public void RefreshUIData(object _obj)
    {
        Debug.Log("刷新风格列表！");
        checkBoxData.Clear();
        int length2 = 0;
        // Unregistration happens only after the rows are built. A null or empty list therefore leaves the
        // handler registered for a later load event.
        if (StyleDropdownListLoader.mHouseStyleStrList != null)
        {
            length2 = StyleDropdownListLoader.mHouseStyleStrList.Count;
            if (length2 > 0)
            {
                SetDropDownList(StyleDropdownListLoader.mHouseStyleStrList);
                SetSeletedDropdownList(SelectedStyleList);
                PelteVio.PelteVio.UnregisterEvent(ConstEventName.HouseStyleListLoaded, RefreshUIData);
            }
        }
    }

    /// <summary>
    /// 根据风格列表设置Text
    /// </summary>
    /// <param name="_stylelist"></param>
    public void SetUIData(List<string> _stylelist)
    {
        // Duplicate names collapse into one row. This keeps labels unique, which GetUIData relies
        // on when it adds them as keys.
        Dictionary<string, bool> tmpDic = new Dictionary<string, bool>();
        foreach (var item in _stylelist)
        {
            if (!tmpDic.ContainsKey(item))
            {
                tmpDic.Add(item, false);
            }
        }
        SetUIData(tmpDic);
    }

    /// <summary>
    /// This overload only reports whether a row labelled str exists. It changes nothing.
    /// </summary>
    public bool SetUIData(string str)
    {
        Dictionary<string, bool> dic = GetUIData();
        if (dic.ContainsKey(str))
        {
            return true;
        }
        return false;
    }

    public void SetUIData(string str, bool flag)
    {
        Dictionary<string, bool> dic = GetUIData();
        if (dic.ContainsKey(str) == false)
        {
            return;
        }
        // Every row whose label equals str is set, not just the first one.
        foreach (var item in checkBoxData)
        {
            if(item.Key.transform.GetComponent<Text>().text == str)
            {
                checkBoxData[item.Key].isOn = flag;
            }
        }
    }

    /// <summary>
    /// 设置checkbox List
    /// </summary>
    /// <param name="data"></param>
    public void SetUIData(Dictionary<string, bool> data)
    {
        // The old rows are destroyed. Unity defers Object.Destroy until the end of the frame, so
        // they may linger briefly.
        checkBoxData.Clear();
        content.ForEachOnlyRootChildren((item) =>
        {
            UnityEngine.Object.Destroy(item.gameObject);
        });

        foreach (var item in data)
        {
            var go = Instantiate(template).gameObject;
            go.transform.SetParent(content);
            // The clone is activated here, so the template object itself can stay inactive.
            go.SetActive(true);
            go.GetComponentInChildren<Text>(true).text = item.Key;
            // The initial state is set before the listener is added. This keeps the starting
            // values from writing into laberText.
            go.GetComponentInChildren<Toggle>(true).isOn = item.Value;

            // The row's Text component is the key. The true argument lets inactive children be
            // found.
            checkBoxData.Add(go.GetComponentInChildren<Text>(true), go.GetComponentInChildren<Toggle>(true));

            checkBoxData[go.GetComponentInChildren<Text>(true)]
                .onValueChanged.AddListener((isOn) =>
            {
                // Each closure captures its own go, so OnValueChanged receives the row that
                // changed.
                OnValueChanged(isOn, go);
            });
        }
    }
    /// <summary>
    /// Ticking appends "name\t" to the label, and unticking removes every "name\t" substring.
    /// Example: with "A\tB\t", unticking A leaves "B\t".
    /// </summary>
    public void OnValueChanged(bool ison, GameObject sender)
    {
        string str = sender.GetComponentInChildren<Text>(true).text;
        Debug.Log(sender.GetComponentInChildren<Text>(true).text);
        if (ison)
            laberText.text = laberText.text + str + "\t";
        else
        {
            string str1 = laberText.text.Replace(sender.GetComponentInChildren<Text>(true).text + "\t", null);
            laberText.text = str1;
        }
    }
    public Dictionary<string, bool> GetUIData()
    {
        Dictionary<string, bool> tmp = new Dictionary<string, bool>();

        foreach (var item in checkBoxData)
        {
            // Two rows with the same label would make Add throw. SetUIData(List) dedupes names, so
            // that cannot happen here.
            tmp.Add(item.Key.text, item.Value.isOn);
        }

        return tmp;
    }

    /// <summary>
    /// 返回已经选中的风格列表
    /// </summary>
    public List<string> GetUIStylesData()
    {
        Dictionary<string, bool> tmp = GetUIData();

        // Keeps only the ticked rows' labels.
        var data = from f in tmp where f.Value == true select f.Key;
        var result = data.ToList();

        return result;
    }

    public Navigation navigation;
    public Text laberText;
    /// <summary>
    /// 开启风格类型选择框
    /// </summary>
    public Button onclickButton;

    void Awake()
    {
        // Starts the label empty before any rows are ticked.
        laberText.text = null;
    }

    void Start()
    {
        onclickButton.onClick.AddListener(OnClick_OpenCheckbox);
    }

    /// <summary>
    /// Flips the scroll view between shown and hidden on each click.
    /// </summary>
    void OnClick_OpenCheckbox()
    {
        if (!scrollRectView.gameObject.activeSelf)
        {
            scrollRectView.gameObject.SetActive(true);
        }
        else
        {
            scrollRectView.gameObject.SetActive(false);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // The list closes as soon as the pointer leaves this object.
        scrollRectView.gameObject.SetActive(false);
    }
}
