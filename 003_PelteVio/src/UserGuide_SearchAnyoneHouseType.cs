/*
 * Collects a province from the dropdown and a keyword from the text field. When Next is pressed,
 * it sends both as a two-element string array with the search event.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio;
using System;
public class UserGuide_SearchAnyoneHouseType : MonoBehaviour
{
    public Button nextButon;
    public InputField inputs;
    public Dropdown provinceDropdown;
    // Use this for initialization
    void Start()
    {
        inputs.onEndEdit.AddListener(OnEndEditInput);
        nextButon.onClick.AddListener(OnClickNextButton);
    }

    string[] strArray;
    void OnEndEditInput(string s)
    {
        // The trimmed text is split on '/', so " a/b " gives the two parts "a" and "b". Here the
        // parts are only logged.
        strArray = inputs.text.Trim().Split('/');
        Debug.Log(strArray.Length);
        foreach (string str in strArray)
        {
            Debug.Log(str);
        }
    }

    void OnClickNextButton()
    {
        string[] obj = new string[2];
        obj[0] = provinceDropdown.captionText.text;
        // The raw field text is sent, not its trimmed or split form.
        obj[1] = inputs.text;
        Debug.LogError("Click Next Button : send object : " + obj[0] + " : " + obj[1]);
        PelteVio.PelteVio.SendEvent("UseGuide_SearchHouseByProvinceAndKeyword", obj);
    }


    void Update()
    {

    }
}
