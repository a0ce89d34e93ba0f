using UnityEngine;
using ElraNix;
using TorlaDex.Components;
using UnityEngine.UI;


/// <summary>
/// Holds references to the search field, search button, style dropdown and the sliding list; it
/// adds no behaviour of its own.
/// </summary>
public class Miao_SampleHouse : MonoBehaviour {
    public InputField search_SampleHouseInfo_InputField;
    public Button search_SampleHouseInfo_Button;
    public ControlMove control_SampleHouseInfo_Switch;
    public Dropdown search_SampleHouseInfo_style;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
