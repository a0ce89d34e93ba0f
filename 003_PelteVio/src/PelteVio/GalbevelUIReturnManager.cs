using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelteVio;

namespace PelteVio
{
    /// <summary>
    /// 实现 2D界面 3D界面返回功能
    /// </summary>
    public class MiaoUIReturnManager
    {
        /// <summary>
        /// Names of opened panels, newest on top; the same name may appear more than once.
        /// </summary>
        private static Stack<string> OpenUIStack = new Stack<string>();

        public static void AddUIName(string _str)
        {
            OpenUIStack.Push(_str);
        }
        public static bool GoBackUI()
        {

            //先判断栈空吧
            if (OpenUIStack.Count == 0)
            {
                return false;
            }
            string _uiname = OpenUIStack.Pop();
            GameObject go = GalbevelUIManager.Instance.GetGameObjectByName(_uiname);
            if (go == null)
            {
                // Names whose object no longer exists are dropped and the next entry is tried.
                return GoBackUI();
            }
            Debug.Log("GoBack: " + go.name);
            if (go.activeInHierarchy == true)
            {
                GalbevelUIManager.Instance.DestoryUI(_uiname, 0f);
                return true;
            }
            else
            {
                // An inactive panel is pushed back, so later calls keep returning false until it
                // is active again.
                OpenUIStack.Push(_uiname);
                return false;
            }
        }
        /// <summary>
        /// Pops the entry without closing the panel; the name is not pushed back.
        /// </summary>
        public static GameObject GetBackUIName()
        {
            //先判断栈空吧
            if (OpenUIStack.Count == 0)
            {
                return null;
            }
            string _uiname = OpenUIStack.Pop();
            GameObject go = GalbevelUIManager.Instance.GetGameObjectByName(_uiname);
            if (go == null)
            {
                return GetBackUIName();
            }
            return go;
        }
    }
}
