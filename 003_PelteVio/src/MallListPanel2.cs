/*
 * Controls the mall list panel: it highlights the mall tab while shown, resets both tabs when
 * hidden, and on showing closes related views and reloads the product list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MallListPanel2 : MonoBehaviour
{
    [SerializeField]
    Text mMallText, mYangBanText;
    [SerializeField]
    Image mMallIcon, mYangBanIcon;

    [SerializeField]
    private Color mSelectedColor, mUnSelectedColor;

    public static MallListPanel2 instance = null;

    public ElraNix.ProductDetailsUI2 mProductDetailsUI2;
    public SmallFurnitureInfoView2 mSmallFurnitureInfoViews2;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Each time the panel is enabled, the product details view starts hidden.
    /// </summary>
    public void OnEnable()
    {
        mProductDetailsUI2.gameObject.SetActive(false);
    }

    public void Hide()
    {
        mMallText.color = mUnSelectedColor;
        mYangBanText.color = mUnSelectedColor;
        mMallIcon.color = mUnSelectedColor;
        mYangBanIcon.color = mUnSelectedColor;
        this.gameObject.SetActive(false);
    }

    IEnumerator WaitChangeColor()
    {
        Debuger.LogError("Change Color!");
        yield return new WaitForSeconds(0.1f);
        mMallText.color = mSelectedColor;
        mYangBanText.color = mUnSelectedColor;
        mMallIcon.color = mSelectedColor;
        mYangBanIcon.color = mUnSelectedColor;
    }

    public void Show()
    {
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // object; the tab colours are then set 0.1 s later.
        this.gameObject.SetActive(true);
        StartCoroutine(WaitChangeColor());

        // Showing the mall closes the big-house info view and the design list, clears the search
        // text and search name, and calls loadData with 0.
        PelteVio.GalbevelUIManager.Instance.DestoryUI("BigHouseInfoView",0);
        ElraNix.DesignListUI2.instance.CloseUI();

        SearchView2.instance.m_InputField.text = string.Empty;
        ProductListUI2.instance.SetSearchName(string.Empty);
        ProductListUI2.instance.loadData(0);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
