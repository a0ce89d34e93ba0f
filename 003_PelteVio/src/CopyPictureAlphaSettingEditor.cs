/*
 * Drives a small panel that sets how transparent a copied reference picture is, shows or hides it,
 * deletes it, or switches to ruler mode. Changes are passed to
 * GalbevelDrawToolRulerPicture.instance whenever one exists. Start sets the slider range and wires
 * the listeners, then applies the saved MiaoDraw2DConfig.CopyPictureAlpha. Because SetAlpha writes
 * the slider value, the slider listener carries that value on to the picture.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio.DrawBlue;
using PelteVio.DrawBlue.UI;
using PelteVio;

public class CopyPictureAlphaSettingEditor : MonoBehaviour {
    [SerializeField]
    private Button m_pOpenPanelBtn;
    [SerializeField]
    private Toggle m_pDisplayPictureToggle;
    [SerializeField]
    private Slider m_pAlphaSlider;
    [SerializeField]
    private Text m_pDisplayProgressText;
    [SerializeField]
    private Button m_pSetRulerBtn;
    [SerializeField]
    private Button m_pDeletePictureBtn;
    [SerializeField]
    private Button m_pAddBtn;
    [SerializeField]
    private Button m_pDescValue;
    [SerializeField]
    public GameObject m_pDisplayPicturePanel;

    /// <summary>
    /// Amount the plus and minus buttons move the alpha, one percentage point per click.
    /// </summary>
    private float step = 0.01f;
    private void Start()
    {
        m_pAlphaSlider.minValue = 0.01f;
        m_pAlphaSlider.maxValue = 1;
        // Listeners are wired before SetAlpha, so the initial slider and toggle changes reach the
        // picture through them.
        Init();
        SetAlpha(MiaoDraw2DConfig.CopyPictureAlpha);
    }

    private void Init()
    {
        m_pAlphaSlider.onValueChanged.AddListener(OnSliderValueChange);
        m_pDeletePictureBtn.onClick.AddListener(OnDeletePicture);
        m_pOpenPanelBtn.onClick.AddListener(OnOpenPanelPanel);
        m_pDisplayPictureToggle.onValueChanged.AddListener(OnDisplayPictureToggle);
        m_pSetRulerBtn.onClick.AddListener(SetRuler);
        m_pAddBtn.onClick.AddListener(AddValue);
        m_pDescValue.onClick.AddListener(DesValue);
    }

    // 设置透明值
    public void SetAlpha(float a)
    {
        // Keeps the slider's own range of 0.01 to 1; for example, 1.2 becomes 1.
        float va = Mathf.Clamp(a, 0.01f, 1);
        // Below 10% a single digit is shown, so 0.05 reads "5%", while 0.35 takes the "00%" form
        // and reads "35%".
        if (va < 0.1f)
        {
            m_pDisplayProgressText.text = va.ToString("0%");
        }
        else
        {
            m_pDisplayProgressText.text = va.ToString("00%");
        }
        m_pAlphaSlider.value = va;
        // Showing an alpha also makes the picture visible through the toggle listener.
        m_pDisplayPictureToggle.isOn = true;
    }

    private void OnSliderValueChange(float a)
    {
        float va = Mathf.Clamp(a, 0.01f, 1);
        m_pDisplayProgressText.text = va.ToString("00%");
        if (GalbevelDrawToolRulerPicture.instance != null)
        {
            // The slider's own range already keeps a between 0.01 and 1.
            GalbevelDrawToolRulerPicture.instance.SetAlpha(a);
        }
    }

    private void OnDeletePicture()
    {
        if (GalbevelDrawToolRulerPicture.instance != null)
        {
            GalbevelDrawToolRulerPicture.instance.DeleteCopyPicture();
        }

        // Destroy takes effect at the end of the frame, so the mode change below still runs.
        Destroy(gameObject);
        GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
    }

    private void OnDisplayPictureToggle(bool _isOn)
    {
        if (GalbevelDrawToolRulerPicture.instance != null)
        {
            GalbevelDrawToolRulerPicture.instance.gameObject.SetActive(_isOn);
        }
    }

    private void OnOpenPanelPanel()
    {
        // Opens the panel when hidden and closes it when shown.
        m_pDisplayPicturePanel.SetActive(!m_pDisplayPicturePanel.activeInHierarchy);
    }

    //设置比例尺
    private void SetRuler()
    {
        GalbevelDraw2DManage.SetModeSum(ModeSum.reuler);
        // Ruler mode starts in its waiting sub-state.
        GalbevelDraw2DManage.modeRuler = ModeReuler.waiting;
    }

    private void AddValue()
    {
        // At 1.0 this gives 1.01, which SetAlpha clamps back to 1.
        float va = m_pAlphaSlider.value + step;
        SetAlpha(va);
    }

    private void DesValue()
    {
        // At 0.01 this gives 0, which SetAlpha clamps up to 0.01.
        float va = m_pAlphaSlider.value - step;
        SetAlpha(va);
    }
}
