/*
 * Creates a message dialog with a title, a text and OK, Cancel and Close buttons from a prefab,
 * either the normal one or a modal variant. Init wires each button that is present to destroy the
 * dialog and then call the callback stored by SetUIEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

namespace GalbeZo.UIView
{
    public class MessageBoxView : MonoBehaviour
    {
        public Text txtTitle;
        public Text txtMessage;
        public Button btnOK;
        public Button btnCancel;
        public Button btnClose;
        public Image backPanel;
        public GameObject contentPanel;

        private Action onOK;
        private Action onCancel;
        private Action onClose;

        /// <summary>
        /// Show and ShowModal differ only in the Resources path of the prefab.
        /// </summary>
        public static MessageBoxView Show(string message, string title = "提示", Action onOK = null, Action onCancel = null, Action onClose = null)
        {
            var prefab = Resources.Load<MessageBoxView>("UIView/MessageBoxView");
            var view = Instantiate(prefab);
            view.Init();
            view.SetUIData(title, message);
            view.SetUIEvent(onOK, onCancel, onClose);
            view.gameObject.SetActive(true);
            return view;
        }

        public static MessageBoxView ShowModal(string message, string title = "提示", Action onOK = null, Action onCancel = null, Action onClose = null)
        {
            var prefab = Resources.Load<MessageBoxView>("UIView/MessageBoxViewModal");
            var view = Instantiate(prefab);
            view.Init();
            view.SetUIData( title,message);
            view.SetUIEvent(onOK, onCancel, onClose);
            view.gameObject.SetActive(true);
            return view;
        }



        /// <summary>
        /// Listeners read the callback fields at click time, so SetUIEvent may run after Init; a
        /// button left empty in the prefab is skipped.
        /// </summary>
        public void Init()
        {

            if (btnOK != null)
            {
                btnOK.onClick.AddListener(() =>
                {
                    // Destroy takes effect at the end of the frame, so the callback after Close
                    // still runs.
                    Close();
                    if (onOK != null)
                    {
                        onOK();
                    }
                });
            }


            if (btnCancel != null)
            {
                btnCancel.onClick.AddListener(() =>
                {
                    Close();
                    if (onCancel != null)
                    {
                        onCancel();
                    }
                });
            }


            if (btnClose != null)
            {
                btnClose.onClick.AddListener(() =>
                {
                    Close();
                    if (onClose != null)
                    {
                        onClose();
                    }
                });
            }

        }

        public void SetUIEvent(Action onOK = null, Action onCancel = null, Action onClose = null)
        {
            this.onOK = onOK;
            this.onCancel = onCancel;
            this.onClose = onClose;
        }

        public void SetUIData(string title, string message)
        {
            txtTitle.text = title;
            txtMessage.text = message;
        }

        public void Close()
        {
            GameObject.Destroy(gameObject);
        }


        public void SetUIPosition(Vector2 center)
        {
            // Sets the content panel's local position with z forced to 0.
            contentPanel.transform.localPosition = new Vector3(center.x, center.y);
        }
    }


}
