/*
 * Shows a short prompt that survives scene loads and destroys itself after lifetime seconds,
 * optionally centred on a given UI rect.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GalbeZo.UIView
{
    public class PromptBoxView : MonoBehaviour
    {

        public Text txtMessage;
        public Image backPanel;
        public GameObject contentPanel;

        /// <summary>
        /// 显示弹框
        /// </summary>
        /// <param name="message"></param>
        /// <param name="rectTransform"></param> 以该view中心为坐标弹出框
        /// <returns></returns>
        public static PromptBoxView Show(string message,float lifetime=2.0f, RectTransform rectTransform = null)
        {
            var prefab = Resources.Load<PromptBoxView>("UIView/PromptBoxView");
            var view = Instantiate(prefab);
            DontDestroyOnLoad(view.gameObject);

            view.Init();
            view.SetUIData(message);
            if (rectTransform != null)
            {
                var ViewPosition = rectTransform.GetGlobalPosition();
                var View_Pivot = rectTransform.pivot;

                // Moves from the rect's pivot to its centre: pivot (0,0) and size 200x100 give an
                // offset of (100,50); a pivot of (0.5,0.5) gives no offset.
                var UI_MVOER = new Vector2(0.5f, 0.5f) - View_Pivot;

                var off1 = Vector2.Scale(rectTransform.rect.size, UI_MVOER);

                var center = ViewPosition + off1;

                view.SetUIPosition(center);
            }

            view.gameObject.SetActive(true);
            // The coroutine runs on the prompt itself, so closing it earlier also stops the timer.
            view.StartCoroutine(view._Distory(lifetime));
            return view;

        }

        public void Init() {
        }

        public void SetUIData(string message)
        {
            txtMessage.text = message;
        }

        public void Close()
        {
            GameObject.Destroy(gameObject);
        }


        public void SetUIPosition(Vector2 pos)
        {
            contentPanel.GetComponent<RectTransform>().anchoredPosition = pos;
        }

        IEnumerator _Distory(float time) {

            yield return new WaitForSeconds(time);
            GameObject.Destroy(gameObject);
        }

    }
}
