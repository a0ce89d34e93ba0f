/*
 * Button that calls GalbevelDraw2DManage.UndoBlue on click. The NoPreviousHistory event switches
 * the Button component on or off and recolours the child label and vector icon. Components are
 * fetched in Start, and the event registration follows OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;
using PelteVio;
using PelteVio.DrawBlue;

public class PreviousHistoryButton : MonoBehaviour
{
    [SerializeField]
    private Color enableColor;
    [SerializeField]
    private Color disableColor;

    private Button button;
    private Text text;
    private VectorImage vectorimage;

    private void Start()
    {
        button = GetComponent<Button>();
        text = GetComponentInChildren<Text>();
        vectorimage = GetComponentInChildren<VectorImage>();
        button.onClick.AddListener(GoBackToPrevious);

        // The button starts disabled until a NoPreviousHistory event with false arrives.
        SetButtonEnable(false);
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so the first enable registers the handler before the
        // components are fetched.
        PelteVio.PelteVio.RegisterEvent(ConstEventName.NoPreviousHistory, OnNoHistory);
    }

    private void OnDisable()
    {
        PelteVio.PelteVio.UnregisterEvent(ConstEventName.NoPreviousHistory, OnNoHistory);
    }

    private void SetButtonEnable(bool isEnable)
    {
        // A disabled Button component ignores clicks; the colours show the same state.
        button.enabled = isEnable;
        if (isEnable)
        {
            text.color = enableColor;
            vectorimage.color = enableColor;
        }
        else
        {
            text.color = disableColor;
            vectorimage.color = disableColor;
        }
    }

    /// <summary>
    /// A true payload disables the button and false enables it; the payload must be a boxed bool.
    /// </summary>
    private void OnNoHistory(object _obj)
    {
        //禁用完就退出
        if ((bool)_obj)
        {
            SetButtonEnable(false);
        }
        else//启用后，再次刷新状态
        {
            SetButtonEnable(true);
        }
    }

    private void GoBackToPrevious()
    {
        GalbevelDraw2DManage.UndoBlue();
    }
}
