/*
 * Runs a message screen. SetUIData with an array spawns or reuses one list item per array position
 * under contentGrids. Clicking an item shows its time, content and title in the detail panel found
 * in Awake. Two buttons hide read items or mark all items as read. Start also attaches highlight
 * handlers to the buttons already under managerMessageIsHaveRead and contentGrids. The last
 * clicked button of each group is held in a static field, so every instance of this screen shares
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using TorlaDex.Components;
using System.Collections.Generic;
using MoleMole;

/// <summary>
/// Carries one message. The item click handler uses the index of the UIDataSystemMessage in its
/// event data as the key into dictMess.
/// </summary>
public class UIDataSystemMessage : UIDateBase
{
    public string messageTitle;
    public string messageContent;
    public string messageTime;
    public bool isHaveRead;
    public int messageType;
    public int index;
    public string imageURL;
}

public class Mui_AboutMyMessage : MonoBehaviour
{
    public GameObject contentGrids;        //右边内容列表
    public GameObject _itemPrefab;
    public Transform managerMessageIsHaveRead;      //管理已经有读的状态
    /// <summary>
    /// Holds one spawned list item per array position given to SetUIData. An entry is created and
    /// subscribed only once, and later calls reuse it.
    /// </summary>
    public Dictionary<int, GameObject> itemPrefabDict = new Dictionary<int, GameObject>();

    /// <summary>
    /// Holds the latest message for each array position. It is overwritten on every SetUIData call
    /// and read when an item is clicked.
    /// </summary>
    public Dictionary<int, UIDataSystemMessage> dictMess = new Dictionary<int, UIDataSystemMessage>();


    #region 最右边的信息列表

    //最右边item的单个信息
    public GameObject messageItemPrefabTemp;               //内容Item里面的Text文本
    /// <summary>
    /// The component on messageItemPrefabTemp, fetched in Awake. The detail SetUIData and both
    /// read-color handlers depend on it.
    /// </summary>
    private Mui_AboutMyMessageItemTemp itemTemp;

    public Button deleteAllReadedButton;           //删除所有已读信息
    public Button makeAllReadedButton;             //全部标记为已读

    #endregion


    #region 十条信息   

    /// <summary>
    /// Static, so the selected read-state button is shared by every instance and stays recorded
    /// until another click replaces it.
    /// </summary>
    static GalbevelUIButton lastbutton;      //确定唯一的button对象
    static GalbevelUIButton contentLastButton = null;    //确定最右边信息那一块的按钮选中惟一性
    #endregion

    #region start Method  --before first update 
    void Start()
    {
        //上下两个为button按钮的点击事件
        deleteAllReadedButton.onClick.AddListener(OnClickedDeleteAllReadedButton);
        makeAllReadedButton.onClick.AddListener(OnClickedMakeAllReadedButton);

        //这种查找比较耗费页面   再用字典存储一份备用事件
        managerMessageIsHaveRead.ForEachOnlyRootChildren(item =>
        {
            // Only children visited here that carry a GalbevelUIButton on themselves get the
            // handler. The loop runs once, in Start.
            GalbevelUIButton button = item.GetComponent<GalbevelUIButton>();
            if (button != null)
            {
                button.OnPointerClickEvent += button_OnPointerClickEvent;
            }
        });//设置10条信息中按钮的事件





        //内容item里面的GalbevelUIButton事件  --- 字符串是已读还是未读
        contentGrids.transform.ForEachOnlyRootChildren(item =>
        {
            // Takes the first GalbevelUIButton in each visited child or its descendants. Items
            // that SetUIData spawns after Start are not reached by this loop.
            GalbevelUIButton button = item.GetComponentInChildren<GalbevelUIButton>();
            if (button != null)
            {
                button.OnPointerClickEvent += contentbutton_OnPointerClickEvent;
            }
        });//设置内容部分Item信息的状态

    }
    private void contentbutton_OnPointerClickEvent(object sender, TorlaDex.GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData> e)
    {
        GalbevelUIButton tempContentButton = sender as GalbevelUIButton;
        // A repeat click on the same button changes nothing. Otherwise the previous button, if its
        // item still exists and is not deleted, has its parent reactivated and takes the read
        // color before the new button is recorded.
        if (contentLastButton == tempContentButton)
        {
           Debug.Log("两次点击的按钮一样");
        }
        else
        {
            if (contentLastButton != null)
            {
                //将原先标记为已读
                Mui_AboutMyMessageItem item = contentLastButton.GetComponentInParent<Mui_AboutMyMessageItem>();
                if (item != null&&!item.isHaveDelete)
                {
                    contentLastButton.transform.parent.gameObject.SetActive(true);
                    contentLastButton.GetComponent<Image>().color = itemTemp.isHaveReadColor;
                }
            }


        }
        contentLastButton = tempContentButton;
    }
    #endregion
    private void button_OnPointerClickEvent(object sender, TorlaDex.GalbevelUIEventArgs<UnityEngine.EventSystems.PointerEventData> e)
    {
        GalbevelUIButton button = sender as GalbevelUIButton;
        Color a;
        // Color a marks the selected button and color b the deselected one.
        bool isTrue = ColorUtility.TryParseHtmlString("#75b10c", out a);
        Color b;
        bool isTrues = ColorUtility.TryParseHtmlString("#999999", out b);

        // Three cases. Clicking the same button again sets it to a. Clicking a different button
        // sets it to a and the previous one to b. The very first click, with no previous button,
        // toggles: a button already at a turns b, and anything else turns a.
        if (lastbutton == button)
        {
            button.GetComponent<Image>().color = a;
        }
        else
        {
            if (lastbutton != null)
            {
                button.GetComponent<Image>().color = a;
                lastbutton.GetComponent<Image>().color = b;


            }
            else
            {
                if (button.GetComponent<Image>().color == a)
                {
                    button.GetComponent<Image>().color = b;
                }
                else
                {
                    button.GetComponent<Image>().color = a;
                }
            }
        }
        lastbutton = button;
    }
    //隐藏所有已读信息
    void OnClickedDeleteAllReadedButton()
    {
        Debug.Log("删除所有已经读的信息");
        // Read items are deactivated and unread ones reactivated. Nothing is destroyed, and
        // itemPrefabDict keeps every entry.
        foreach (var _key in itemPrefabDict)
        {
            if (_key.Value.GetComponent<Mui_AboutMyMessageItem>().isHaveRead == true)
            {
                _key.Value.gameObject.SetActive(false);
            }
            else
            {
                _key.Value.gameObject.SetActive(true);
            }
        }
    }
    //全部标记为已读
    void OnClickedMakeAllReadedButton()
    {
        Debug.Log("标记所有的信息已读");

        //左侧Item----按钮状态
        foreach (var _key in itemPrefabDict)
        {
            // Already read items are skipped. Each unread one is flagged read, and its
            // viewInfoButton takes the detail panel's read color.
            if (_key.Value.GetComponent<Mui_AboutMyMessageItem>().isHaveRead == false)
            {
                _key.Value.GetComponent<Mui_AboutMyMessageItem>().isHaveRead = true;
                _key.Value.GetComponent<Mui_AboutMyMessageItem>().viewInfoButton.GetComponent<Image>().color = itemTemp.isHaveReadColor;
            }

        }





    }

    #region AM_AboutMessage数据赋值
    // Use this for initialization

    void Awake()
    {
        // Runs before Start, so itemTemp is set before any handler fires. messageItemPrefabTemp
        // must carry Mui_AboutMyMessageItemTemp.
        itemTemp = messageItemPrefabTemp.transform.GetComponent<Mui_AboutMyMessageItemTemp>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Fills only the detail panel; the list items are left as they are.
    /// </summary>
    public void SetUIData(UIDataSystemMessage systemMessageData)
    {
        itemTemp.timeText.text = systemMessageData.messageTime;
        itemTemp.messageText.text = systemMessageData.messageContent;
        itemTemp.titleText.text = systemMessageData.messageTitle;
    }
    #endregion

    /// <summary>
    ///  换界面设置值
    /// </summary>
    /// <param name="systemMessages"></param>
    ///                        
    public void SetUIData(UIDataSystemMessage[] systemMessages)
    {
        //从字典获取值，利用索引取出
        for (int i = 0; i < systemMessages.Length; i++)
        {

            // Children are named by their array position, such as "0" or "1". Both dictionaries
            // are keyed by that same position, and an existing key is reused with the new data.
            dictMess[i] = systemMessages[i];
            // Creation and subscription happen only for positions missing from itemPrefabDict, so
            // repeated calls update text without adding duplicate handlers. After a shorter array,
            // positions beyond its length keep their old item and data.
            if (!itemPrefabDict.ContainsKey(i))
            {
                Transform instance = TransformExtension.AddChildFromPrefab(contentGrids.transform, _itemPrefab.transform, i + "");
                itemPrefabDict.Add(i, instance.gameObject);           //添加到预制件组
                itemPrefabDict[i].GetComponent<Mui_AboutMyMessageItem>().OnClickItemButtonEvent += _item_OnClickItemButtonEvent;      //点击订阅
            }
            Mui_AboutMyMessageItem itemMessage = itemPrefabDict[i].GetComponent<Mui_AboutMyMessageItem>();
            itemMessage.index = systemMessages[i].index;      //index还没有用
            itemMessage.titleText.text = systemMessages[i].messageTitle;    //title
            itemMessage.timeText.text = systemMessages[i].messageTime;      //time

        }

    }

    /// <summary>
    /// The event's index must already be a key in dictMess, that is, an array position passed to
    /// SetUIData. Otherwise the lookup throws KeyNotFoundException.
    /// </summary>
    private void _item_OnClickItemButtonEvent(object sender, NorreVia.EventSystems.UnityEventArgs<UIDataSystemMessage> e)
    {
        SetUIData(dictMess[e.EventData.index]);
    }
}
