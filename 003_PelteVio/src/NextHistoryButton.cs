/*
 * Button that calls GalbevelDraw2DManage.RecoverBlue on click. The NoNextHistory event switches
 * the Button component on or off and recolours the child label and vector icon. Unlike
 * PreviousHistoryButton, it gets its components in Awake and stays registered from Start until
 * OnDestroy, whatever its enabled state.
 */
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;
using PelteVio;
using PelteVio.DrawBlue;

public class NextHistoryButton : MonoBehaviour
{
    [SerializeField]
    private Color enableColor;
    [SerializeField]
    private Color disableColor;

    private Button button;
    private Text text;
    private VectorImage vectorimage;

    private void Awake()
    {
        button = GetComponent<Button>();
        text = GetComponentInChildren<Text>();
        vectorimage = GetComponentInChildren<VectorImage>();
        button.onClick.AddListener(GoBackToNext);
    }

    private void Start()
    {
        PelteVio.PelteVio.RegisterEvent(ConstEventName.NoNextHistory, OnNoHistory);
        // The button starts disabled until a NoNextHistory event with false arrives.
        SetButtonEnable(false);
    }

    private void OnDestroy()
    {
        PelteVio.PelteVio.UnregisterEvent(ConstEventName.NoNextHistory, OnNoHistory);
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

    private void GoBackToNext()
    {
        GalbevelDraw2DManage.RecoverBlue();
    }
}
