/*
 * Wraps a Unity Slider and holds its range and value as doubles in serialized fields. A listener
 * added in InitUI routes user drags to CurrentValue. A real change raises OnValueChangedEvent,
 * then UpdateUI writes the range and value back to the Slider. Setting MinValue or MaxValue only
 * redraws and raises no event.
 */
using TorlaDex;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace TorlaDex.Components
{
    [AddComponentMenu("GalbevelUI/GalbevelUISlider")]
    public class GalbevelUISlider : GalbevelUIView
    {
        #region private
        /// <summary>
        /// The default range is 0 to 100, since minvalue starts at zero.
        /// </summary>
        [SerializeField]
        private double maxvalue=100;
        [SerializeField]
        private double minvalue;
        [SerializeField]
        private double currentvalue;

        #endregion
        #region public

        public Slider sliderView;

        #endregion
        public static GalbevelUISlider CreateByThem(Transform parent, String them = null)
        {
            return CreateByThem<GalbevelUISlider>(parent, them);
        }
        public double MaxValue
        {
            get
            {
                return maxvalue;
            }
            set
            {
                maxvalue = value;
                this.UpdateUI();
            }
        }
        public double MinValue
        {
            get
            {
                return minvalue;
            }
            set
            {
                minvalue = value;
                this.UpdateUI();
            }
        }
        public double CurrentValue
        {
            get
            {
                return currentvalue;
            }
            set
            {
                // Equal values are ignored, so the Slider echoing its own value back does not fire
                // the event twice. Handlers run before the redraw, so on a code-side change they
                // see the new value while the Slider still shows the old one.
                if (currentvalue != value)
                {
                    currentvalue = value;
                    OnValueChanged(value);
                    this.UpdateUI();
                }
            }
        }
        /// <summary>
        /// The attribute applies to the field behind the event, so its handlers are not serialized
        /// with the component.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ValueChangedArgs<double>> OnValueChangedEvent;
        public override void InitUI()
        {
            base.InitUI();
            // sliderView must be assigned here; the Slider's float is widened to double on the way
            // in.
            this.sliderView.onValueChanged.AddListener(
                (float value) =>
                {
                    this.CurrentValue = value;
                }
                );
        }
        public override void UpdateUI()
        {
            base.UpdateUI(); if (this.sliderView != null)
            {
                // The bounds are written before the value, so the Slider clamps it against the new
                // range.
                this.sliderView.maxValue = (float)this.maxvalue;
                this.sliderView.minValue = (float)this.minvalue;
                // Writes only when the values differ by more than 0.0001, and without notification,
                // so neither float rounding nor the Slider's clamp comes back through the listener.
                if (0.0001 < Math.Abs(this.currentvalue - this.sliderView.value))
                {
                    this.sliderView.SetValueWithoutNotify((float)this.currentvalue);
                }
            }
        }


        public void OnValueChanged(double value)
        {
            if (this.OnValueChangedEvent != null)
            {
                this.OnValueChangedEvent(this, new ValueChangedArgs<double>(value));
            }
        }
    }

    /// <summary>
    /// Carries the new value to the OnValueChangedEvent handlers; NewValue can also be reassigned.
    /// </summary>
    public class ValueChangedArgs<T> : EventArgs
    {
        private T newvalue;
        public ValueChangedArgs(T newvalue)
        {
            this.NewValue = newvalue;
        }
        public T NewValue { get => newvalue; set => newvalue = value; }
    }
}
