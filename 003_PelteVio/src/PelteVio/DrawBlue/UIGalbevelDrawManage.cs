/*
 * Startup glue for the drawing scene. Start initialises the shared draw state and arranges for
 * editor mode to be set whenever ChangeStateToEditor is sent. While the component is enabled it
 * listens for ruler mode changes and, on setRuler, opens the SetRatioScaleUI popup at the mouse
 * position.
 */
using UnityEngine;
using PelteVio;
namespace PelteVio.DrawBlue
{
    public class UIGalbevelDrawManage : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            // the tool planes off, editor mode, rooms rebuilt when a drawing ends
            GalbevelDraw2DManage.InitState();
            // The handler ignores its argument and only resets the mode to editor.
            PelteVio.RegisterEvent(ConstEventName.ChangeStateToEditor, ChangeEditModeToEditor);
        }

        void ChangeEditModeToEditor(object _time)
        {
            GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
        }
        void OnEnable()
        {
            // Subscription follows the enabled state, so a disabled manager opens no ruler popup.
            GalbevelDraw2DManage.ModeChangeRulerEvent += ShowRulerUI;
        }
        void OnDisable()
        {
            GalbevelDraw2DManage.ModeChangeRulerEvent -= ShowRulerUI;
        }

        /// <summary>
        /// Shows the ruler user interface by change mode
        /// </summary>
        /// <param name="mode">Mode.</param>
        public void ShowRulerUI(ModeReuler mode)
        {
            if (mode != ModeReuler.setRuler) return;

            // The JSON canvas is looked up by the name "UICanvas_Json" only when the manager has
            // none, then cached on the manager.
            if (GalbevelUIManager.Instance.UICanvas_JsonCanvas == null)
            {
                GalbevelUIManager.Instance.UICanvas_JsonCanvas = GameObject.Find("UICanvas_Json");
            }
            Vector2 pos;
            // The call acts only as a gate: it is true when the mouse point can be projected onto
            // the canvas plane through the canvas's world camera. The computed local point is not
            // used, because the popup is placed at the raw mouse position.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(GalbevelUIManager.Instance.UICanvas_JsonCanvas.transform as RectTransform, Input.mousePosition, GalbevelUIManager.Instance.UICanvas_JsonCanvas.GetComponent<Canvas>().worldCamera, out pos))
            {
                GameObject obj = GalbevelUIManager.Instance.LoadUI("SetRatioScaleUI", GalbevelUIManager.Instance.UICanvas_JsonCanvas.transform);
                obj.transform.position = Input.mousePosition;
                BasePopUIForm popUpUI = obj.GetComponent<BasePopUIForm>();
                // AdaptScreen runs only when the loaded popup carries a BasePopUIForm.
                if (popUpUI != null)
                {
                    popUpUI.AdaptScreen();
                }
            }
        }
    }
}
