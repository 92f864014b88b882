/*
 * Extends the Actipro double editor so that Scale sets the number of decimal places for display
 * and rounding, and mirrors the editor's Value into a DoubleValue property that can be bound. A
 * change to Value is rounded and copied to DoubleValue, then written back. A change to DoubleValue
 * is pushed into Value, which rounds it in turn.
 */
using System;
using System.Windows;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Editors;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Editors.Primitives;

namespace RenmeNia.Windows.Controls
{
    /// <summary>
    /// Class for extended DoubleEditBox
    ///  ,which supports SystemDecimalScale
    /// </summary>
    public class DecimalEditBox : DoubleEditBox
    {
        public DecimalEditBox()
        {
            this.IsNullAllowed = false;
            this.SpinnerVisibility = SpinnerVisibility.Visible;
        }
        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register("Scale", typeof(int), typeof(DecimalEditBox));
        public int Scale
        {
            get { return (int)this.GetValue(ScaleProperty); }
            set { this.SetValue(ScaleProperty, value); }
        }

        public static readonly DependencyProperty DoubleValueProperty =
            DependencyProperty.Register("DoubleValue", typeof(double?), typeof(DecimalEditBox));
        public double? DoubleValue
        {
            get { return (double?)this.GetValue(DoubleValueProperty); }
            set { this.SetValue(DoubleValueProperty, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ScaleProperty)
            {
                if (this.Scale > 0)
                {
                    // Scale 2 gives format "F2"; zero or a negative scale falls back to "F0" and
                    // leaves SmallChange as it was.
                    this.Format = "F" + this.Scale.ToString();
                    this.SmallChange = 1.0;
                } else {
                    this.Format = "F0";
                }
            } else if (e.Property == PartEditBoxBase<double?>.ValueProperty)
            {
                // A null Value becomes 0.0, so the box never stays empty. With Scale 2, a Value of
                // 3.14159 yields 3.14. Writing 3.14 back re-enters this branch only if it differs,
                // and rounding again changes nothing, so the cycle stops.
                this.DoubleValue = this.Value.HasValue ? Math.Round(this.Value.Value, this.Scale) : 0.0;
                this.Value = this.DoubleValue;
            } else if (e.Property == DoubleValueProperty)
            {
                // Setting Value runs the branch above, which rounds the value and may write
                // DoubleValue once more before the values settle.
                this.Value = this.DoubleValue;
            }
        }
    }
}
