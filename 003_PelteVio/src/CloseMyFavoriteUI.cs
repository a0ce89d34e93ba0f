/*
 * Registers the favorites screen with MiaoUIReturnManager at Start and wires the close button to
 * the base close-and-return handler. The button must be assigned, because it is not null-checked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using PelteVio;

//此处是About prefab里面的  导航到我的信息界面的脚本
//将此脚本挂载到导航按钮上   在导航按钮上点击一次 两个脚本会同时工作
public class CloseMyFavoriteUI : CloseCurrentUI
{
    [SerializeField]
    private Button m_pCloseButton;                //My情趣界面左上角返回按钮


    public override void InitUIName()
    {
        uiName = "mui_myfavorites";

        //此处只是返回上一个界面，同时关闭当前界面
        MiaoUIReturnManager.AddUIName(uiName);
        m_pCloseButton.onClick.AddListener(closeCurrentUI);
    }

}
