//窗体基类
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
///提供打开界面，关闭界面，隐藏界面的方法
public class WindowBase
{
    public void Show(string prefabName,Transform parent=null)
    {
        //预设图片文件名与类名一致
        GetObject(prefabName,parent);
        // Init and SetLight run on every Show, not only the first one. SetLight receives a new
        // MiaoLight with intensity 0.
        Init();
        //加载灯光
        MiaoLight light = new MiaoLight();
        SetLight(light);

    }
    private List<string> prefabNameList = new List<string>();
    protected Transform m_trans;
    //自定义光照范围和强度
    public static float lightIntensity = 0.01f;
    public static float lightRange = 0.07f;

   public virtual void GetObject(string prefabName, Transform parent=null)
    {
        if(prefabNameList.Contains(prefabName))
        {
            //存在
            m_trans.transform.GetComponent<CanvasGroup>().alpha = 1;
            m_trans.transform.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        {
            m_trans = GameObject.Instantiate<Transform>(Resources.Load<Transform>("UIPrefab/" + prefabName));//加载窗体预设
            // Instantiate appends "(Clone)", and these 7 characters are cut off, so "Shop(Clone)"
            // becomes "Shop" and matches the stored prefabName.
            string prfabY = m_trans.name.Substring(0, m_trans.name.Length - 7);
            m_trans.name = prfabY;
            m_trans.SetParent(parent);//设置父对象

            m_trans.localPosition = Vector3.zero;
            m_trans.localScale = Vector3.one;
            prefabNameList.Add(m_trans.name);
        }
        
    }
    /// <summary>
    /// Hides without destroying, so GetObject can bring the window back. A Show must come first,
    /// because m_trans is set there.
    /// </summary>
    public void Hide()
    {
      

        m_trans.transform.GetComponent<CanvasGroup>().alpha = 0;
        m_trans.transform.GetComponent<CanvasGroup>().blocksRaycasts = false;

    }
    public virtual void Init()//存一个初始化方法
    {

    }
    public virtual void Reset()//存一个重置方法
    {

    }

    public virtual void SetLight(MiaoLight light)
    {

    }
}
