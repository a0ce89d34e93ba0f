/*
 * Drives the clear-canvas button. The CanClearCanvas event switches the Button component on or off
 * and tints the child label and vector icon to match. A click opens a confirmation box whose OK
 * clears every drawn component and then saves a history snapshot. Start returns early, without
 * adding the click listener, if the Button, VectorImage or Text cannot be found.
 */
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;
using PelteVio;
using PelteVio.DrawBlue;
using PelteVio.UI;

public class CleanCanvasButton : MonoBehaviour
{
    [SerializeField]
    private Color enableColor;
    [SerializeField]
    private Color disableColor;

    private Text m_pText;
    private VectorImage m_pVectorimage;
    private Button m_pButton;

    /// <summary>
    /// Each lookup runs only when the field is still empty.
    /// </summary>
    private void Start()
    {
        if (m_pButton == null)
        {
            m_pButton = gameObject.GetComponent<Button>();
        }
        if (m_pButton == null)
        {
            return;
        }
        if (m_pVectorimage == null)
        {
            m_pVectorimage = GetComponentInChildren<VectorImage>();
        }
        if (m_pVectorimage == null)
        {
            return;
        }
        if (m_pText == null)
        {
            m_pText = GetComponentInChildren<Text>();
        }
        if (m_pText == null)
        {
            return;
        }
        m_pButton.onClick.AddListener(ClearCanvas);
        // The button starts disabled until a CanClearCanvas event enables it.
        OnStateChange(false);
    }

    private void OnEnable()
    {
        // Paired with the unregister in OnDisable, so state events reach the button only while it
        // is enabled.
        PelteVio.PelteVio.RegisterEvent(ConstEventName.CanClearCanvas, OnStateChange);
    }

    private void OnDisable()
    {
        PelteVio.PelteVio.UnregisterEvent(ConstEventName.CanClearCanvas, OnStateChange);
    }

    private void OnStateChange(object obj)
    {
        // OnEnable runs before Start, so an event can arrive before the components are found; such
        // events are ignored.
        if (m_pButton == null || m_pText == null || m_pVectorimage == null)
        {
            return;
        }
        // The payload must be a boxed bool.
        bool b = (bool)obj;
        // A disabled Button component stops reacting to clicks; the colours give the matching
        // visual cue.
        m_pButton.enabled = b;
        if (b)
        {
            m_pText.color = enableColor;
            m_pVectorimage.color = enableColor;
        }
        else
        {
            m_pText.color = disableColor;
            m_pVectorimage.color = disableColor;
        }
    }

    public void ClearCanvas()
    {
        UIOKCancelBox.Instance.ShowUI(new UIOKCancelBox.UIDataInput
        {
            title = "提示",
            message = "清空画布会删除全部组件，确认清空吗？",
            OnClickOKButton = Clear,
        });
    }
    private void Clear()
    {
        GalbevelDraw2DManage.ClearAll();
        // The snapshot is taken after ClearAll, so the recorded state is the emptied canvas.
        HistoryManager.Instance.SaveCurrent();
    }
}
