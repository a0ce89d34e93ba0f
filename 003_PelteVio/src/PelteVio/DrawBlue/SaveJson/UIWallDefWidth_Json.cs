/*
 * Sets the default wall thickness from a text value, clamps it to 0.01–0.5 m, stores it in the
 * shared config and shows it in a label.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio.DrawBlue;
using PelteVio.DrawBlue.SaveJson;

namespace PelteVio.DrawBlue.SaveJson
{
public class UIWallDefWidth_Json : MonoBehaviour {

    #region Unity回调

    private void Awake()
    {
        m_pTextResult.text = MiaoDraw2DConfig.s_wallDefThickness.ToString()+" m";
    }
    #endregion
    public void ChangeWallDefWidth(string value)
    {
        // float.Parse throws on non-numeric text; "0.8" becomes 0.5.
        MiaoDraw2DConfig.s_wallDefThickness = Mathf.Clamp(float.Parse(value),0.01f, 0.5f);
        Debug.Log("默认墙宽：" + value + "  " + float.Parse(value) + " " + MiaoDraw2DConfig.s_wallDefThickness);
        m_pTextResult.text = MiaoDraw2DConfig.s_wallDefThickness.ToString() + " m";
    }

    #region 数据成员


    [SerializeField]
    private Text m_pTextResult;



    #endregion

}
}
