/*
 * Registers the my-info screen with MiaoUIReturnManager once the base Start calls InitUIName.
 * Clicks on the close button, when one is assigned, go to closeCurrentUI, which goes back through
 * that manager because uiName is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using PelteVio;

//此处是About prefab里面的  导航到我的信息界面的脚本
//将此脚本挂载到导航按钮上   在导航按钮上点击一次 两个脚本会同时工作
public class CloseMyInfoUI : CloseCurrentUI
{
    [SerializeField]
    private Button m_pCloseButton;                //My情趣界面左上角返回按钮


    #region	IUISeen Impl

    public override void InitUIName()
    {
        //此处只是返回上一个界面，同时关闭当前界面
        uiName = "mui_myinfo";
        MiaoUIReturnManager.AddUIName(uiName);
        if (m_pCloseButton != null)
        {
            m_pCloseButton.onClick.AddListener(closeCurrentUI);
        }
    }
    #endregion
}
