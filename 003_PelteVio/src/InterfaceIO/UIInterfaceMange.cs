/*
 * Keeps a back stack of opened UI GameObjects. playForwardUI shows a panel and moves it to the end
 * of ui_list, and playBackUI hides the given panel and shows the one below the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace InterfaceIO
{
    //用于我在家中 UI界面的管理，恢复的操作
    public class UIInterfaceMange : MonoBehaviour
    {

        public static UIInterfaceMange instance;

        /// <summary>
        /// Ordered from oldest to newest; a panel appears at most once, because playForwardUI
        /// removes it before adding it again.
        /// </summary>
        public List<GameObject> ui_list = new List<GameObject>();  //存储已打开界面 GameObject 的列表

        /// <summary>
        /// 界面的名称
        /// </summary>
        public enum UI
        { 
         Login_UI = 1,//选择登录或者注册界面
        house_type_UI,
        VR_room_UI,
        Decoration_UI
        }

        /// <summary>
        /// 初始化实例，并清空已打开界面的列表。
        /// </summary>
        void Start()
        {
            // The instance is set in Start, so it is null for calls made before this object
            // starts.
            instance = this;
            ui_list.Clear();
        }

        /// <summary>
        /// 正向打开的界面传入参数，打开界面
        /// </summary>
        /// <param name="target_ui"></param>
        public void playForwardUI(GameObject target_ui)
        {
            if (target_ui == null)
            {
                return;
            }

            target_ui.SetActive(true);

            // Reopening moves the panel to the top; for example, opening A on [A, B] gives [B, A].
            if (ui_list.Contains(target_ui))
            {
                ui_list.Remove(target_ui);
            }
            ui_list.Add(target_ui);
        }

        /// <summary>
        /// 反向打开界面，传入已打开的界面，。
        /// </summary>
        public void playBackUI(GameObject current_ui)
        {
            int _ui_count = ui_list.Count;

            if (_ui_count == 0)//当打开的界面为0时，不做任何操作
            {
                return;
            }

            else if (_ui_count == 1)//当打开的界面为1时，从打开的界面数量中移除当前的界面
            {
                current_ui.SetActive(false);
                ui_list.Remove(current_ui);

            }
            else
            {
                current_ui.SetActive(false);//当打开的界面不止为1时，设置当前的界面为false，设置前一个界面为true，然后从打开的界面数量中移除当前的界面
                // Index count minus 2 is the panel below the top, assuming current_ui is the top:
                // with [A, B, C] and C passed, B is shown and the list becomes [A, B].
                ui_list[_ui_count - 2].gameObject.SetActive(true);
                ui_list.Remove(current_ui);
            }
        }

        

        public void LoadingTimeOut(DateTime deltatime)
        {

        }
    }
}
