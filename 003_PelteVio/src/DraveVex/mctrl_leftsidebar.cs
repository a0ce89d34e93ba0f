/*
 * Switches a left sidebar between a mall panel and a sample-house panel, re-initializing the
 * matching controller each time one is shown. Start wires both buttons and opens the sample-house
 * panel first. While enabled, it also listens for a user-guide event that pins the sidebar and
 * opens the mall, or unpins it. refush forwards to both controllers.
 */
using GalbeZo;
using TorsaNor.UI.sidebar;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TorlaDex;


namespace DraveVex
{
    public class mctrl_leftsidebar : MonoBehaviour
    {
        //侧边栏包含： 样板间， 商城   （按钮）
        public mui_leftsidebar mui_ls;//侧边栏包含： 样板间， 商城   （按钮）
        public mctrl_leftsidebar_mall mctrl_lm;
        public mctrl_leftsidebar_samplehouse mctrl_ls;


        void Start()
        {
            // If the view was not assigned in the Inspector, a component on the same GameObject is
            // used. If there is still none, Start returns with no buttons wired and no panel
            // shown.
            if (null == mui_ls)
            {
                mui_ls = GetComponent<mui_leftsidebar>();
            }
            if (null == mui_ls)
            {
                return;
            }

            mui_ls.galbevel_mallButton.OnPointerClickEvent += Galbevel_mallButton_OnPointerClickEvent;
            mui_ls.galbevel_yangbanjian_Button.OnPointerClickEvent += Galbevel_yangbanjian_Button_OnPointerClickEvent;

            //初始化 样板间为显示状态
            mui_ls.Show_galbevel_yangbanjian();
            mctrl_ls.Init();
        }

        void Galbevel_yangbanjian_Button_OnPointerClickEvent(object sender, EventArgs e)
        {
            mui_ls.Show_galbevel_yangbanjian();
            mctrl_ls.Init();
        }

        void Galbevel_mallButton_OnPointerClickEvent(object sender, EventArgs e)
        {
            mui_ls.Show_galbevel_mall();
            mctrl_lm.InitMall();
        }


        // Update is called once per frame
        void Update()
        {

        }

        public void refush()
        {
            mctrl_lm.refush();
            mctrl_ls.refush();
        }

        public void OnReceiveUserGuideEvent(object _obj)
        {
            // The payload must be a boxed bool; any other type throws InvalidCastException.
            bool _flag = (bool)_obj;
            if (_flag)
            {
                Debug.Log("OnReceiveUserGuideEvent : 打开新手导购模式！");
                mui_ls.FixedPosition = true;
                mui_ls.Show_galbevel_mall();
                mctrl_lm.InitMall();
            }
            else
            {
                Debug.Log("OnReceiveUserGuideEvent : 退出新手导购模式！");
                mui_ls.FixedPosition = false;
                Debug.Log("//退出新手导购模式");
            }
        }

        public void OnEnable()
        {
            // Registering here and removing in OnDisable means a disabled sidebar ignores the
            // guide event.
            PelteVio.PelteVio.RegisterEvent("UserGuide_EnterDesignUI", OnReceiveUserGuideEvent);
        }

        public void OnDisable()
        {
            PelteVio.PelteVio.UnregisterEvent("UserGuide_EnterDesignUI", OnReceiveUserGuideEvent);
        }
    }
}
