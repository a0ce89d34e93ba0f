/*
 * Keeps one WindowBase instance per window class, keyed by the class name, which is also the
 * prefab name under Resources/UIPrefab. Open creates the instance on first use and shows it under
 * the canvas. Clos hides the window only if it is already known.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindowManager
{
    //保存所有的窗体的CS
    public static Dictionary<string,WindowBase> winDic=new Dictionary<string, WindowBase>();
    //记录Canvas面板的tran
    static Transform canvas;
    /// <summary>
    /// Runs on first use of WindowManager. It needs an object tagged "Canvas" and destroys every
    /// child already under it.
    /// </summary>
    static WindowManager(){
        winDic = new Dictionary<string, WindowBase>();
        canvas = GameObject.FindGameObjectWithTag("Canvas").transform;
        //完成每次切换，界面删掉之前的窗体预设
        foreach (Transform item in canvas)
        {
            GameObject.Destroy(item.gameObject);
        }
    }
    //打开窗体
    public static void Open<T>()where T:WindowBase,new() { //同时带约束类
        string winName = typeof(T).Name;
        //判断该窗体是否已经存在
        if (winDic.ContainsKey(winName))
        {
            winDic[winName].Show(winName,canvas);
        }
        else
        {
            WindowBase win = new T();
            //预设的名字与脚本的类名一致
            winDic.Add(winName, win);
            win.Show(winName,canvas);

        }

    }
    public static void Clos<T>()
    {
        string winName = typeof(T).Name;
        //判断是否存在
        if (winDic.ContainsKey(winName))
        {
            winDic[winName].Hide();
        }
        
    }
 
}
