/*
 * Test MonoBehaviour that draws IMGUI buttons to exercise Api's message box, modal box and prompt
 * box, and the furniture control view.
 */
using UnityEngine;
using GalbeZo;

namespace GalbeZo
{
    public class demo : MonoBehaviour
    {

        public RectTransform tarrect;
        public Transform target;

        /// <summary>
        /// Holds the box from whichever of the first two buttons was pressed last; the close button
        /// calls Close on it, so one of them must have been pressed first.
        /// </summary>
        UIView.MessageBoxView mbview;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// OnGUI can run several times a frame, but GUILayout.Button returns true only for the
        /// click event, so each press acts once.
        /// </summary>
        void OnGUI()
        {

            if (GUILayout.Button("你好  MessageBox" ))
            {
                mbview = Api.MessageBox_Show("hello", "提示",    ()=>
                    {
                        print("ok");
                    },    ()=>
                    {
                        print("cancel");
                    },    ()=>
                    {
                        print("close");
                    });     
            }

            if (GUILayout.Button("你好  MessageBoxModal" ))
            {
                mbview = Api.MessageBox_ShowModal("hello", "提示 Modal" , ()=>
                    {
                        print("ok");
                    },    ()=>
                    {
                        print("cancel");
                    },    ()=>
                    {
                        print("close");
                    }) ;
            }
            if ( GUILayout.Button("关闭  MessageBoxModal" ))
            {     
                mbview.Close();
            }


            if ( GUILayout.Button("你好  MessageBoxView_brief_Show" ))
            {     
               UIView.PromptBoxView bv = Api.PromptBoxView_Show("你好  MessageBoxView_brief_Show" ,2);
            }

            if ( GUILayout.Button("你好  MessageBoxView_brief_Show  5秒" ))
            {
                UIView.PromptBoxView bv = Api.PromptBoxView_Show("你好  MessageBoxView_brief_Show   5秒" ,5);
            }

            if ( GUILayout.Button("你好  MessageBoxView_brief_Show  5秒   rect" ))
            {
                // tarrect is forwarded as the rectTransform argument; the two prompt buttons above
                // leave it null.
                UIView.PromptBoxView bv = Api.PromptBoxView_Show("你好  MessageBoxView_brief_Show  5秒   rect" ,5 , tarrect);
            }

            if ( GUILayout.Button("你好  ctrl  transfm  view  " ))
            {
                // Opens the view directly rather than through Api.ControlView_furniturePut_Show,
                // so it is not stored in Api's current-view field and the selection handlers will
                // not close it.
                var cv=UIView.ControlView_furniturePut.Show(target, Camera.main) ;
            }
        }
    }

}
