using System;

namespace PelteVio.UI
{
    /// <summary>
    /// The confirm box with OK and cancel (missing from the tree; written from its callers): ShowUI shows the
    /// title and message in the app's modal message box, and runs the action of the button the user presses
    /// (OK, cancel, or the close button); an action left null does nothing.
    /// </summary>
    public class UIOKCancelBox
    {
        private static UIOKCancelBox s_instance;

        public static UIOKCancelBox Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new UIOKCancelBox();
                }
                return s_instance;
            }
        }

        /// <summary>What the box shows and does.</summary>
        public class UIDataInput
        {
            public string title = "提示";
            public string message;
            public Action OnClickOKButton;
            public Action OnClickCancelButton;
            public Action OnClickCloseButton;
        }

        public void ShowUI(UIDataInput _data)
        {
            GalbeZo.Api.MessageBox_ShowModal(_data.message, _data.title, _data.OnClickOKButton, _data.OnClickCancelButton, _data.OnClickCloseButton);
        }
    }
}
