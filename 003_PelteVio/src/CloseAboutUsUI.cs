/*
 * Registers the About screen's name with MiaoUIReturnManager when the base Start calls InitUIName.
 * If a back button is assigned, its clicks go to the base close handler, which goes back through
 * that manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using PelteVio;

//此处是About prefab里面的  导航到我的信息界面的脚本
//将此脚本挂载到导航按钮上   在导航按钮上点击一次 两个脚本会同时工作
public class CloseAboutUsUI : CloseCurrentUI
{
    [SerializeField]
    private Button m_pGoBackButton;                //My情趣界面左上角返回按钮

    public override void InitUIName()
    {
        //此处只是返回上一个界面，同时关闭当前界面
        uiName = "mui_AboutRalvoVikApp_Info";

        MiaoUIReturnManager.AddUIName(uiName);
        if (m_pGoBackButton != null)
        {
            m_pGoBackButton.onClick.AddListener(closeCurrentUI);
        }

    }


}
