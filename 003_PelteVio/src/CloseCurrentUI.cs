/*
 * Base for screen close scripts. Start calls the overridable InitUIName, where a subclass sets and
 * registers uiName. closeCurrentUI then goes back through MiaoUIReturnManager when a name is set,
 * or else just deactivates this object.
 */
using UnityEngine;
using PelteVio;

public class CloseCurrentUI:MonoBehaviour
{
    //此处是一个比较大的类，没有继承监听器，具体的导航界面会分别继承每一个类，只是在按钮的监听器上得到具体的脚本           
    //二级界面初始化函数
    protected string uiName;
    // Use this for initialization
    void Start()
    {
        InitUIName();
    }

    //二级界面初始化函数--在最外层环境中初始化
    public virtual void InitUIName()
    {
        Debug.LogError("Not Implemented InitUIName ");
    }

    public void closeCurrentUI()
    {
        if (!string.IsNullOrEmpty(uiName))
        {
            MiaoUIReturnManager.GoBackUI();
        }
        else
        {
            //说明此界面是没有返回的关闭类
            this.gameObject.SetActive(false);
        }
    }
}
