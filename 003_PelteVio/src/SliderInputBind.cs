/*
 * Keeps a slider and an input field showing one value. Finishing an edit clamps the typed value
 * into the slider's range, and moving the slider writes its value with two decimals. The up and
 * down buttons step the value by 0.01. Owners set the range with SetSliderArea, push values
 * through InputFieldToSlider, and dim and lock the control with SetDisable and SetEnable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI中 单个Slider与IputField的关联
/// </summary>

public class SliderInputBind : MonoBehaviour
{
    private const float m_fStep = 0.01f;

    #region ====== Variable

    /// <summary>
    /// 输入数据
    /// </summary>
    [SerializeField]   public  InputField m_pInputField;

    /// <summary>
    ///  显示数据的Slider
    /// </summary>
    [SerializeField]   public  Slider m_pSlider;

    /// <summary>
    /// 增加数值的按钮
    /// </summary>
    [SerializeField]   private Button m_pUpButton;

    /// <summary>
    /// 减少数值的按钮
    /// </summary>
    [SerializeField]   private Button m_pDownButton;
    #endregion 

    #region =========== Method

    public void Start()
    {
        m_pInputField.onEndEdit.AddListener(InputFieldToSlider);
        m_pSlider.onValueChanged.AddListener(SliderToInputField);
        m_pUpButton.onClick.AddListener(IncreaseValue);
        m_pDownButton.onClick.AddListener(DecreaseValue);

        // An empty field starts at 0.5, clamped into the slider's current range.
        if (m_pInputField.text.Equals(string.Empty))
            InputFieldToSlider(0.5f.ToString());
    }

    public void SetSliderArea(float _min,float _max)
    {
        m_pSlider.minValue = _min;
        m_pSlider.maxValue = _max;
    }

    public void InputFieldToSlider(string _S)
    {
        float TargetData = m_pSlider.value;

        // TryParse overwrites TargetData, so its initial value is never used. Example with range
        // 0.8 to 2.8: typing 5 gives 2.8, and the field ends showing the unformatted 2.8 after the
        // slider handler wrote 2.80. Typing abc restores the field to the slider value with two
        // decimals.
        if (float.TryParse(_S, out TargetData))
        {
            if (TargetData > m_pSlider.maxValue)
            {
                TargetData = m_pSlider.maxValue;
            }
            else if (TargetData < m_pSlider.minValue)
            {
                TargetData = m_pSlider.minValue;
            }

            m_pSlider.value = TargetData;
            // Setting the text fires onValueChanged, not onEndEdit, so this does not re-enter
            // InputFieldToSlider.
            m_pInputField.text = TargetData.ToString();
        }
        else
        {
            m_pInputField.text = m_pSlider.value.ToString("F2");
        }
    }

    private void SliderToInputField(float _value)
    {
        m_pInputField.text = m_pSlider.value.ToString("F2");
    }

    private void IncreaseValue()
    {
        // Example: 2.795 with a maximum of 2.8 becomes 2.805 and is clamped to 2.8.
        float value = m_pSlider.value + m_fStep;

        if (value > m_pSlider.maxValue)
        {
            value = m_pSlider.maxValue;
        }
        else if (value < m_pSlider.minValue)
        {
            value = m_pSlider.minValue;
        }

        m_pSlider.value = value;
        m_pInputField.text = value.ToString("F2");
    }

    private void DecreaseValue()
    {
        float value = m_pSlider.value - m_fStep;

        if (value > m_pSlider.maxValue)
        {
            value = m_pSlider.maxValue;
        }
        else if (value < m_pSlider.minValue)
        {
            value = m_pSlider.minValue;
        }

        m_pSlider.value = value;

        m_pInputField.text = value.ToString("F2");
    }

    public void SetDisable()
    {
        // Dims every active Graphic under this object to half alpha. Only the slider and both
        // buttons become non-interactable; the input field keeps its state.
        Graphic[] graphics = gameObject.GetComponentsInChildren<Graphic>();

        for (int i = 0; i < graphics.Length; i++)
        {
            graphics[i].color = new Color(graphics[i].color.r, graphics[i].color.g, graphics[i].color.b, 0.5f);
        }

        
        m_pSlider.interactable = false;
        m_pDownButton.interactable = false;
        m_pUpButton.interactable = false;
    }

    public void SetEnable()
    {
        Graphic[] graphics = gameObject.GetComponentsInChildren<Graphic>();

        for (int i = 0; i < graphics.Length; i++)
        {
            graphics[i].color = new Color(graphics[i].color.r, graphics[i].color.g, graphics[i].color.b, 1f);
        }


        m_pSlider.interactable = true;
        m_pDownButton.interactable = true;
        m_pUpButton.interactable = true;
    }
    #endregion 
}
