/*
 * Edits one Color through four 0..255 sliders and shows it as a swatch and a text in a dropdown
 * panel. The Color setter stores the value and calls UpdateUI, which pushes it to the image, the
 * text and all four sliders. Each slider handler scales its value back to 0..1 and writes one
 * channel through the same setter. InitUI resets the colour to white, so a serialized _color value
 * is overwritten on init.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TorlaDex.Components.Complex
{

  [ExecuteInEditMode]
  [AddComponentMenu("GalbevelUI/Complex/GalbevelUIColorInputField")]
  public class GalbevelUIColorInputField : GalbevelUIView
  {
    [SerializeField]
    private Color _color;

    public Color Color
    {
      get => _color;
      set
      {
        _color = value;
        UpdateUI();
      }
    }

    public Text text_rgba;
    public Image image_rgba;
    public GalbevelUIButton button_arrow;
    public GalbevelUIPanel panel_dropdown_view;
    public GalbevelUISlider slider_R;
    public GalbevelUISlider slider_G;
    public GalbevelUISlider slider_B;
    public GalbevelUISlider slider_A;

    /// <summary>
    /// Tracks the dropdown state here, starting closed, rather than reading the panel's display
    /// status, so the first arrow click shows the panel.
    /// </summary>
    bool isdropdowning = false;

    public static GalbevelUIColorInputField CreateByThem (
      Transform parent,
      string    them = null
    )
    {
      return CreateByThem <GalbevelUIColorInputField> (parent, them);
    }

    public override void InitUI ()
    {
      base.InitUI();
      Color = Color.white;
      button_arrow.OnPointerClickEvent += arrow_onclick;
      slider_R.OnValueChangedEvent += Slider_R_OnValueChangedEvent;
      slider_G.OnValueChangedEvent += Slider_G_OnValueChangedEvent;
      slider_B.OnValueChangedEvent += Slider_B_OnValueChangedEvent;
      slider_A.OnValueChangedEvent += Slider_A_OnValueChangedEvent;
      // Called again after the handlers are attached so the sliders match the current colour.
      // Events this raises return early in the handlers whenever the scaled value equals the
      // stored channel.
      UpdateUI();
    }

    /// <summary>
    /// Example: a slider at 128 gives 128 / 255 ≈ 0.502 for alpha. The R, G and B handlers work the
    /// same way.
    /// </summary>
    private void Slider_A_OnValueChangedEvent(object sender, ValueChangedArgs<double> e)
    {
      var c = Color;
      // The slider works in 0..255 and the channel in 0..1, so the value is scaled before the
      // "unchanged" test.
      if (c.a == (float)e.NewValue / 255)
      {
        return;
      }

      c.a = (float)e.NewValue / 255;
      Color = c;
    }

    private void Slider_B_OnValueChangedEvent(object sender, ValueChangedArgs<double> e)
    {
      var c = Color;
      if (c.b== (float)e.NewValue / 255)
      {
        return;
      }

      c.b = (float)e.NewValue / 255;
      Color = c;
    }

    private void Slider_G_OnValueChangedEvent(object sender, ValueChangedArgs<double> e)
    {
      var c = Color;
      if (c.g == (float)e.NewValue / 255)
      {
        return;
      }

      c.g = (float)e.NewValue / 255;
      Color = c;
    }

    private void Slider_R_OnValueChangedEvent(object sender, ValueChangedArgs<double> e)
    {
      var c = Color;
      if (c.r == (float)e.NewValue / 255)
      {
        return;
      }

      c.r = (float)e.NewValue / 255;
      Color = c;
    }

    void arrow_onclick(object sender, EventArgs e)
    {
      isdropdowning = !isdropdowning;
      if (isdropdowning)
      {
        panel_dropdown_view.Show();
      }
      else
      {
        panel_dropdown_view.Hide();
      }
      
    }

    public override void UpdateUI()
    {
      base.UpdateUI();

      if (image_rgba != null)
      {
        image_rgba.color = Color;
      }

      if (text_rgba!=null)
      {
        // Color.ToString prints the channels in the 0..1 range, not the sliders' 0..255 range.
        text_rgba.text = Color.ToString();
        text_rgba.FontTextureChanged();
      }

      if (slider_R!=null)
      {
        // Setting CurrentValue may fire OnValueChangedEvent again; the handler's "unchanged" test
        // then returns early. See the note on the alpha handler.
        slider_R.CurrentValue = Color.r * 255;
      }
      if (slider_G != null)
      {
        slider_G.CurrentValue = Color.g * 255;
      }
      if (slider_B != null)
      {
        slider_B.CurrentValue = Color.b * 255;
      }
      if (slider_A!=null)
      {
        slider_A.CurrentValue = Color.a * 255;
      }
    }

  }
}
