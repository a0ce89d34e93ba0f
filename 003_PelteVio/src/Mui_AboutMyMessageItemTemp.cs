/*
 * The expanded view of one message, shown in place of a list row by Mui_AboutMyMessageItem, which
 * stores that row in obj. Its view button collapses it, reactivates the row, tints the row's
 * button with isHaveReadColor and sets the row's isHaveDelete flag. Its delete button hides both
 * the view and the row.
 */
using UnityEngine.UI;
using UnityEngine;

public class Mui_AboutMyMessageItemTemp : MonoBehaviour
{
	public Button viewInfoButton;
	public Button deleteButton;
	public Text timeText;
	public Text messageText;
	public GameObject obj;
	public int Index;
	public Text titleText;
	public Color isHaveReadColor;

	void Start ()
	{
		this.viewInfoButton.onClick.AddListener (OnClickedViewInfoButton);
		this.deleteButton.onClick.AddListener (OnClickedDeleteButton);
	}

	void OnEnable ()
	{
		this.viewInfoButton.onClick.AddListener (OnClickedViewInfoButton);
	}

	void OnDisable ()
	{
		this.viewInfoButton.onClick.RemoveListener (OnClickedViewInfoButton);
	}
		
	void OnClickedDeleteButton ()
	{
		Debug.Log ("点击删除了按钮");
		this.gameObject.SetActive (false);
		// obj is unset if the view is shown without a row click.
		if (this.obj != null) {
			this.obj.gameObject.SetActive (false);
		} 
	}

	void OnClickedViewInfoButton ()
	{
		this.gameObject.SetActive (false);
		if (this.obj != null) {
			this.obj.gameObject.SetActive (true);
			this.obj.transform.GetComponent<Mui_AboutMyMessageItem> ().viewInfoButton.GetComponent<Image> ().color = this.isHaveReadColor;
			this.obj.transform.GetComponent<Mui_AboutMyMessageItem> ().isHaveDelete = true;  
		} else {
			// With no stored row, the view is hidden and nothing is shown in its place.
			Debug.LogError ("空引用");
		}
	}

	void Update ()
	{

	}
}
