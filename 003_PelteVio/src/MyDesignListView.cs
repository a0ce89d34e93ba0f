/*
 * Keeps the three tab highlights in step: each ChangeTo method selects one tab's state and clears
 * the other two, so exactly one tab reads as selected. MyDesignListManager calls these when it
 * switches category.
 */
using ElraNix;
using UnityEngine;
using UnityEngine.UI;

public class MyDesignListView : MonoBehaviour 
{	
    /// <summary>
    /// 点击我的设计的选择状态
    /// </summary>
    [SerializeField]
    SelectedButtonState MyDesignButtonState;
	
    /// <summary>
    /// 点击我的上传的选择状态
    /// </summary>
    [SerializeField]
    SelectedButtonState MyUploadButtonState;

    /// <summary>
    /// Shop tab state; only ChangeToMyShop selects it.
    /// </summary>
    [SerializeField]
    SelectedButtonState MyShopButtonState;

    public MyDesignListView()
    {
        
    }
    
    /// <summary>
    /// 切换到我的设计的选择状态
    /// </summary>
    public void ChangeToMyDesign()
    {
        // Setting all three states on every call means a previous selection never stays
        // highlighted.
        MyDesignButtonState.setSelectedState(true);
        MyUploadButtonState.setSelectedState(false);
        MyShopButtonState.setSelectedState(false);
    }

    /// <summary>
    /// 切换到我的上传的选择状态
    /// </summary>
    public void ChangeToMyPublish()
    {
        MyDesignButtonState.setSelectedState(false);
        MyUploadButtonState.setSelectedState(true);
        MyShopButtonState.setSelectedState(false);
    }

    /// <summary>
    /// 切换到我的购买的选择状态
    /// </summary>
    public void ChangeToMyShop()
    {
        MyDesignButtonState.setSelectedState(false);
        MyUploadButtonState.setSelectedState(false);
        MyShopButtonState.setSelectedState(true);
    }
}
