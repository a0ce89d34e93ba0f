using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置Toggle开关变化 含有 开 与 关 两种状态
/// 开 表示当前显示内容， 关 表示点击后显示内容
/// </summary>
public class ToggleColorChanger : MonoBehaviour {

    [SerializeField]
    Image               m_pBGImage;                             //开关背景图
    [SerializeField]
    Color               m_pToggledColor;                        //开启 - 颜色
    [SerializeField]
    Color               m_pUnToggledColor;                      //关闭 - 颜色
    [SerializeField]
    Outline             m_pOutline;
    [SerializeField]
    Image               m_pMarkImage;                       //状态标识符

    [SerializeField]
    Toggle              m_pToggle;                          //控做开关


    /// <summary>
    /// Only changes made after Start are styled; the initial state is not applied here.
    /// </summary>
    public void Start()
    {
        m_pToggle.onValueChanged.AddListener(OnToggled);
    }

    //开 - 关  切换
    private void OnToggled(bool _value)
    {
        if (_value)
        {
            // When on, the background uses the on colour, the outline is hidden and the mark is
            // shown; when off, the reverse.
            m_pBGImage.color = m_pToggledColor;
            m_pOutline.enabled = false;
            m_pMarkImage.gameObject.SetActive(true);
        }
        else
        {
            m_pBGImage.color = m_pUnToggledColor;
            m_pOutline.enabled = true;
            m_pMarkImage.gameObject.SetActive(false);
        }
    }
}
