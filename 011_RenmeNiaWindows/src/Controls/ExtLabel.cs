/*
 * Read-only, borderless, unfocusable and transparent text box used as a label, with the theme's
 * control foreground brush or black. Any text set on it is normalized to end in exactly one colon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RenmeNia.Theme;

namespace RenmeNia.Windows.Controls
{
    /// <summary>
    /// Custom Label class to avoid mouse hovering and default color, width, vertical alignment, e.g.
    /// </summary>
    public class ExtLabel : TextBox
    {
        public ExtLabel()
        {
            this.IsReadOnly = true;
            this.IsTabStop = false;
            this.Focusable = false;
            this.BorderThickness = new Thickness(0.0);
            this.Background = Brushes.Transparent;
            this.Foreground = DynamicBrushes.Instance.ControlForegroundNormalBrush ?? Brushes.Black;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property != TextBox.TextProperty) return;

            // "Name::" becomes "Name:", "Name" becomes "Name:" and "" becomes ":". Setting Text
            // re-enters here, but the new text already matches, so it stops.
            string name = string.Format("{0}:", ((string)e.NewValue).TrimEnd(':'));
            if (!name.Equals(e.NewValue)) this.Text = name; 
        }
    }
}
