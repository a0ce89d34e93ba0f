/*
 * On Start, hands LoginUI's static user data to the TitleUIView on the same object when both are
 * present.
 */
using UnityEngine;
using ElraNix;

public class LoadTitleUI : MonoBehaviour {

    private TitleUIView _view;

	// Use this for initialization
	void Start () 
	{
	    _view = this.GetComponent<TitleUIView>();
        if(_view != null && LoginUI.userData != null)
        {
            _view.SetUserData(LoginUI.userData);
        }
    }

}
