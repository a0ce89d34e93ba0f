/*
 * A message list row and its expanded view. Clicking the row's view button hides the row and shows
 * a shared template in the row's place, storing the row on the template so it can be restored. The
 * template comes from the parent Mui_AboutMyMessage when not assigned. The click also marks the
 * row read, raises OnClickItemButtonEvent with the index and read flag, and swaps the button
 * sprite to the read image.
 */
using UnityEngine.UI;
using UnityEngine;
using NorreVia.EventSystems;
using System;

public class Mui_AboutMyMessageItem : MonoBehaviour
{
	public Button viewInfoButton;
	public Text timeText;
	public GameObject messageItemPrefabTemp;
	public Image isHaveReadImage;
	public bool isHaveRead;

	public int index;
	public Text titleText;

    /// <summary>
    /// 点击了查看内容按钮的附加值
    /// </summary>
    public event EventHandler<UnityEventArgs<UIDataSystemMessage>> OnClickItemButtonEvent; 


	Mui_AboutMyMessageItemTemp itemTemp;

	public bool isHaveDelete;

	GameObject lastObj;

	void Start ()
	{
		if (this.messageItemPrefabTemp == null) {
			// Fallback lookup, because the click handler uses messageItemPrefabTemp directly.
			this.messageItemPrefabTemp = this.transform.GetComponentInParent<Mui_AboutMyMessage> ().messageItemPrefabTemp;
		}
		if (this.itemTemp == null) {
			this.itemTemp = this.messageItemPrefabTemp.GetComponent<Mui_AboutMyMessageItemTemp> ();
		}
	}

	void OnEnable ()
	{
		// Paired with the removal in OnDisable, so the row holds one listener each time it is
		// enabled, even though clicks deactivate it.
		this.viewInfoButton.onClick.AddListener (OnClickedViewInfoButton);
	}

    void Awake()
    {
    }

	void OnDisable ()
	{
		this.viewInfoButton.onClick.RemoveListener (OnClickedViewInfoButton);
	}

	void OnClickedViewInfoButton ()
	{
		this.gameObject.SetActive (false);
		// Giving the template the row's sibling index and position puts it in the row's slot in
		// the list.
		this.messageItemPrefabTemp.transform.SetSiblingIndex (this.gameObject.transform.GetSiblingIndex ());
		this.messageItemPrefabTemp.transform.localPosition = this.gameObject.transform.localPosition;
		this.messageItemPrefabTemp.gameObject.SetActive (true);
		// Lets the template's buttons reactivate or hide this row later.
		this.messageItemPrefabTemp.transform.GetComponent<Mui_AboutMyMessageItemTemp> ().obj = this.gameObject;
		// Set before the event data is built, so the event always reports the message as read.
		isHaveRead = true;

        ///我保存的点击附加数据
        UIDataSystemMessage data = new UIDataSystemMessage()
        {
            isHaveRead = this.isHaveRead,
            index = index,
        };
        // The event is null when nothing has subscribed.
        if(OnClickItemButtonEvent!=null){
           OnClickItemButtonEvent(this, new UnityEventArgs<UIDataSystemMessage>(data));
        }
	    viewInfoButton.GetComponent<Image> ().sprite = isHaveReadImage.sprite;
	}

	void Update ()
	{
	}

	void OnReceiveClickEvent (object _obj)
	{
		try {
			UIDataSystemMessage data = (UIDataSystemMessage)_obj;
			// Only the row whose index matches the data opens.
			if (data.index.Equals (this.index)) {
				this.OnClickedViewInfoButton ();
			}
		} catch (System.Exception ex) {
			Debug.LogError (ex.ToString ());
		}
	}
}
