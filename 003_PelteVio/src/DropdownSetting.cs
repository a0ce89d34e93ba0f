/*
 * Room-name picker for one RoomInfoEditor. A control button toggles a panel of preset-name
 * buttons, and a custom button toggles a text field whose confirm button applies the typed text.
 * Either choice writes the name to the label and to the editor, then hides the preset panel. Awake
 * hides both panels before Start adds the listeners.
 */
using PelteVio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using PelteVio.DrawBlue;
using PelteVio.UI;
using GalbeZo;

public class DropdownSetting : MonoBehaviour
{
    [SerializeField]
    public Text m_textName;

    [SerializeField]
    public InputField m_rInputFiled;

    [SerializeField]
    private Button[] m_nameButtons; //中间右下选项 四个按钮
    [SerializeField]
    private Button m_CtrPanel;  //中间右下角控件按钮

    [SerializeField]
    private Button m_customPanel; //房间名称自定义按钮

    [SerializeField]
    private Button m_affirmCus;  //房间未知选项的自定义面板确认按钮

    private bool isRoomPanel = false;
    private bool iscusFiled = false;

    public  GameObject roomPanel;

    public GameObject cusInputFiled;

    [SerializeField]
    private RoomInfoEditor roomInfoEditor; //当前编辑的编辑器 


    void Awake()
    {
        // Both flags and panels start off so the custom-field toggle, which reads its flag, stays
        // in step with the object.
        isRoomPanel = false;
        iscusFiled = false;
        roomPanel.SetActive(isRoomPanel);
        cusInputFiled.SetActive(iscusFiled);
    }
    void Start()
    {
       m_CtrPanel.onClick.AddListener(ShowPanel);
        for(int i=0;i< m_nameButtons.Length;i++)
        {
            // Every preset button shares one handler, which finds the clicked one from the
            // EventSystem selection.
            m_nameButtons[i].onClick.AddListener(RoomNameChange);
        }
        m_customPanel.onClick.AddListener(ShowCusPanel);
        m_affirmCus.onClick.AddListener(SetCusName);
    }





    public void SetRoomName(string _name) //image上的文字显示
    {
        m_textName.text = _name ;
    }
    /// <summary>
    /// Updates both the visible label and the name stored on the given editor.
    /// </summary>
    public void SetRoomName(string _name, RoomInfoEditor _room) //房间选项初始化
    {
        m_textName.text = _name;
        _room.SetRoomName(_name);
    }

    private void RoomNameChange() //房间名称事件
    {
        // The clicked button is taken to be the currently selected object, then matched against
        // the preset array; a click on no preset does nothing.
        Button button = EventSystem.current.currentSelectedGameObject.GetComponent<Button>();
        for (int i = 0; i < m_nameButtons.Length; i++)
        {
            if (m_nameButtons[i] == button)
            {
                if (!m_textName) { return; }
                if (!roomInfoEditor) { return; }
                // The preset's name is the text of the Text component in that button's children.
                SetRoomName(m_nameButtons[i].GetComponentInChildren<Text>().text, roomInfoEditor);
                HidePanel();
            }
           
        }
    }

    private void ShowPanel()
    {
        // Visibility is read from activeInHierarchy, so a panel under an inactive parent counts as
        // hidden and this call activates it.
        if (roomPanel.activeInHierarchy)
        {
            isRoomPanel = true;
            roomPanel.SetActive(false);
        }
        else
        { 
            roomPanel.SetActive(true);
            isRoomPanel = false;
        }
            
    }

    private void ShowCusPanel()
    {
        // This toggle follows the iscusFiled flag, not the object's active state.
        if(iscusFiled)
        {
            cusInputFiled.SetActive(false);
            iscusFiled = false;
        }
        else
        {
            cusInputFiled.SetActive(true);
            iscusFiled = true;
        }
    }
    private void SetCusName() 
    {
        string m_name=null;
        m_name = m_rInputFiled.text;
        // An InputField returns an empty string rather than null when nothing is typed, so an
        // empty name is still applied.
        if (m_name != null)
        {
            SetRoomName(m_name, roomInfoEditor);
            HidePanel();
        }
    }

    private  void HidePanel()
    {
        // Only the preset panel is hidden; the custom text field keeps its state.
        roomPanel.SetActive(false);
        isRoomPanel = true;
    }
}
